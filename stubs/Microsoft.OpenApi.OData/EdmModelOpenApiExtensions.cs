// Stand-in for Microsoft.OpenApi.OData: each entity set of the model gets a path for the collection and one for
// a single entity by key (GET), and each structured type a component schema of its properties.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Edm;
using Microsoft.OpenApi.Models;

namespace Microsoft.OpenApi.OData
{
    public class OpenApiConvertSettings
    {
        public Uri ServiceRoot { get; set; } = new Uri("http://localhost");
        public string PathPrefix { get; set; }
    }

    public static class EdmModelOpenApiExtensions
    {
        public static OpenApiDocument ConvertToOpenApi(this IEdmModel model, OpenApiConvertSettings settings)
        {
            // Only GET paths come out of this stub. The public converter also emits other
            // operations, such as POST, PATCH and DELETE, and paths for singletons and navigation
            // properties.
            var prefix = string.IsNullOrEmpty(settings.PathPrefix) ? "" : "/" + settings.PathPrefix.Trim('/');
            var doc = new OpenApiDocument
            {
                Info = new OpenApiInfo { Title = "OData Service", Version = "1.0" },
                Servers = new List<OpenApiServer> { new OpenApiServer { Url = settings.ServiceRoot.ToString() } },
                Paths = new OpenApiPaths(),
                Components = new OpenApiComponents(),
            };
            foreach (var type in model.SchemaElements.OfType<IEdmStructuredType>())
                doc.Components.Schemas[((IEdmSchemaElement)type).FullName()] = new OpenApiSchema
                {
                    Type = "object",
                    Properties = type.Properties().ToDictionary(p => p.Name, p => Schema(p.Type)),
                };
            foreach (var set in model.EntityContainer?.EntitySets() ?? Enumerable.Empty<IEdmEntitySet>())
            {
                var entity = Schema(new EdmEntityTypeReference(set.EntityType(), false));
                // The collection response here is a bare array. The public converter instead wraps
                // the array in an object under a value property.
                doc.Paths[prefix + "/" + set.Name] = Get(set.Name, new OpenApiSchema { Type = "array", Items = entity });
                // Only the first key property is used, so a composite key yields a path with one
                // parameter. The public converter puts every key property into the key segment.
                var key = set.EntityType().Key().FirstOrDefault();
                if (key == null)
                    continue;
                var byKey = Get(set.Name, entity);
                byKey.Operations[OperationType.Get].Parameters.Add(new OpenApiParameter { Name = key.Name, In = ParameterLocation.Path, Required = true, Schema = Schema(key.Type) });
                doc.Paths[prefix + "/" + set.Name + "({" + key.Name + "})"] = byKey;
            }
            return doc;
        }

        private static OpenApiPathItem Get(string tag, OpenApiSchema result) => new OpenApiPathItem
        {
            Operations =
            {
                [OperationType.Get] = new OpenApiOperation
                {
                    Tags = { new OpenApiTag { Name = tag } },
                    Responses = new OpenApiResponses
                    {
                        ["200"] = new OpenApiResponse
                        {
                            Description = "Retrieved",
                            Content = { ["application/json"] = new OpenApiMediaType { Schema = result } },
                        },
                    },
                },
            },
        };

        private static OpenApiSchema Schema(IEdmTypeReference type)
        {
            if (type.IsCollection())
                return new OpenApiSchema { Type = "array", Items = Schema(type.AsCollection().ElementType()) };
            if (type.Definition is IEdmStructuredType || type.IsEnum())
                return new OpenApiSchema { Reference = new OpenApiReference { Type = ReferenceType.Schema, Id = type.FullName() } };
            switch (type.PrimitiveKind())
            {
                case EdmPrimitiveTypeKind.Boolean: return new OpenApiSchema { Type = "boolean", Nullable = type.IsNullable };
                case EdmPrimitiveTypeKind.Byte:
                case EdmPrimitiveTypeKind.SByte:
                case EdmPrimitiveTypeKind.Int16:
                case EdmPrimitiveTypeKind.Int32: return new OpenApiSchema { Type = "integer", Format = "int32", Nullable = type.IsNullable };
                case EdmPrimitiveTypeKind.Int64: return new OpenApiSchema { Type = "integer", Format = "int64", Nullable = type.IsNullable };
                case EdmPrimitiveTypeKind.Single:
                case EdmPrimitiveTypeKind.Double: return new OpenApiSchema { Type = "number", Format = "double", Nullable = type.IsNullable };
                case EdmPrimitiveTypeKind.Decimal: return new OpenApiSchema { Type = "number", Format = "decimal", Nullable = type.IsNullable };
                case EdmPrimitiveTypeKind.Date: return new OpenApiSchema { Type = "string", Format = "date", Nullable = type.IsNullable };
                case EdmPrimitiveTypeKind.DateTimeOffset: return new OpenApiSchema { Type = "string", Format = "date-time", Nullable = type.IsNullable };
                case EdmPrimitiveTypeKind.Guid: return new OpenApiSchema { Type = "string", Format = "uuid", Nullable = type.IsNullable };
                default: return new OpenApiSchema { Type = "string", Nullable = type.IsNullable };
            }
        }
    }
}
