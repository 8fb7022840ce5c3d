/*
 * Builds one OData EDM model on first access and caches it. For each injected INextODataBuilder,
 * the public entity classes of that builder's own assembly that pass the type filter are
 * registered as entity sets, with unmapped properties removed, and then the builder applies its
 * own configuration. While the model is generated, an OnModelCreating handler turns every
 * primitive property named Ver into a concurrency token.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.AspNet.OData.Builder;
using Microsoft.OData.Edm;

using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Security;
using MiroLin.OData.Extensions;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace MiroLin.OData.Edm
{
    public class EdmModelBuilder : IEdmModelBuilder
    {
        private readonly INextODataBuilder[] _builders;

        private IEdmModel _model;

        public EdmModelBuilder(INextODataBuilder[] builders)
        {
            _builders = builders;
        }

        /// <summary>
        /// The first read runs GetModel and stores the result, and later reads return that
        /// instance. The builders are released during the first build, so the model is never
        /// rebuilt.
        /// </summary>
        public IEdmModel Model => _model ?? (_model = GetModel());

        private IEdmModel GetModel()
        {
            var builder = new ODataConventionModelBuilder();
            builder.OnModelCreating += OnModelCreating;

            foreach (var nextBuilder in _builders)
            {
                try
                {
                    Assembly odataBuilderAssembly = nextBuilder.GetType().Assembly;
                    // Keeps only exported classes that implement IEntity and are not generic
                    // definitions, excluding IEntityUDF, Cmp, ISByDef, CmpPsevdo<> and
                    // SByActual<,> types, and whose entity category carries the OData usage flag.
                    // A type with no category is skipped.
                    foreach (var type in AppDomain.CurrentDomain.GetAssemblies()
                                                 .Single(e => e == odataBuilderAssembly)
                                                 .GetExportedTypes()
                                                 .Where(e => e.IsClass &&
                                                             typeof(IEntity).IsAssignableFrom(e) &&
                                                             !typeof(IEntityUDF).IsAssignableFrom(e) &&
                                                             !typeof(Cmp).IsAssignableFrom(e) &&
                                                             !typeof(ISByDef).IsAssignableFrom(e) &&
                                                             !e.IsAssignableToGenericType(typeof(CmpPsevdo<>)) &&
                                                             !e.IsAssignableToGenericType(typeof(SByActual<,>)) &&
                                                             !e.IsGenericTypeDefinition &&
                                                             EntityCategoryHelper.GetEntityCategory(e) is IEntityCategory category &&
                                                             category.HasUsageFlag(EntityUsage.OData)))
                    {
                        builder.EntitySet(type, GetConventionEntitySetName(type));
                        foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                        {
                            // Properties that MappingConvention marks as not mapped are dropped
                            // from the entity type, so they never reach the model.
                            if (MappingConvention.IsMemberNotMapped(property))
                            {
                                builder.AddEntityType(type).RemoveProperty(property);
                            }
                        }
                    }

                    // Runs after the automatic registration, so a builder can adjust or extend the
                    // sets found in its assembly.
                    nextBuilder.ConfigureBuilder(builder);
                }
                finally
                {
                    // This sits in finally, so each builder goes back to the container even when
                    // scanning or configuration throws.
                    IocContainer.Release(nextBuilder);
                }
            }

            IEdmModel model = builder.GetEdmModel();
            // The handler is detached once the model exists, so it fires only for this build.
            builder.OnModelCreating -= OnModelCreating;

            return model;
        }

        private void OnModelCreating(ODataConventionModelBuilder obj)
        {
            foreach (var prop in obj.StructuralTypes.SelectMany(e => e.Properties).OfType<PrimitivePropertyConfiguration>())
            {
                // The match on the name is exact and case-sensitive, and it applies across every
                // structural type.
                if (prop.Name == "Ver")
                    prop.ConcurrencyToken = true;
            }
        }

        /// <summary>
        /// Возвращает Convention имя для имени EntitySet по типу сущности
        /// </summary>
        public static string GetConventionEntitySetName(Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));

            // Uses the short type name without its namespace, so type Order gives "OrderSet".
            return $"{type.Name}Set";
        }
    }
}
