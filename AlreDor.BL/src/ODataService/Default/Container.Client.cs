namespace AlreDor.BL.ODataService.Default
{
    using global::System;
    using global::System.Linq;
    using global::System.Reflection;
    using Microsoft.OData.Client;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    // Members the Container's other parts call: the type-name mapping helper, the schema text the
    // generated model parses, and the JSON converter SaveWithChildren posts entities with.
    public partial class Container
    {
        protected Type DefaultResolveType(string typeName, string fullNamespace, string languageDependentNamespace) =>
            typeName.StartsWith(fullNamespace + ".", StringComparison.Ordinal)
                ? GetType().Assembly.GetType(languageDependentNamespace + typeName.Substring(fullNamespace.Length), false)
                : null;

        private abstract partial class GeneratedEdmModel
        {
            // The service's schema is not among the sources: an empty container of the "Default" namespace.
            private const string Edmx = "<edmx:Edmx Version=\"4.0\" xmlns:edmx=\"http://docs.oasis-open.org/odata/ns/edmx\"><edmx:DataServices>"
                                        + "<Schema Namespace=\"Default\" xmlns=\"http://docs.oasis-open.org/odata/ns/edm\"><EntityContainer Name=\"Container\" /></Schema>"
                                        + "</edmx:DataServices></edmx:Edmx>";
        }
    }

    /// <summary>Writes an entity with its nested entities (deep insert) and each one's "@odata.type".</summary>
    public class ODataEntitySerializer : JsonConverter
    {
        private readonly Container _container;
        public ODataEntitySerializer(Container container) { _container = container; }

        public override bool CanRead => false;
        public override bool CanConvert(Type objectType) => typeof(BaseEntityType).IsAssignableFrom(objectType);
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) => throw new NotSupportedException();

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            var typeName = _container.ResolveName(value.GetType());
            if (typeName != null)
            {
                writer.WritePropertyName("@odata.type");
                writer.WriteValue("#" + typeName);
            }
            foreach (var p in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var v = p.GetValue(value);
                if (v == null) continue;
                writer.WritePropertyName(p.GetCustomAttribute<OriginalNameAttribute>()?.OriginalName ?? p.Name);
                if (v is Enum)
                    writer.WriteValue(v.ToString()); // the service reads an enum member by its name, not its number
                else
                    serializer.Serialize(writer, v);
            }
            writer.WriteEndObject();
        }
    }
}
