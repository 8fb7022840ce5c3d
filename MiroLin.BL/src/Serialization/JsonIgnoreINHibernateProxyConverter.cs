using System;
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Proxy;

namespace MiroLin.BL.Serialization
{
    /// <summary>Writes an NHibernate proxy as its loaded entity, or null when not yet loaded (no lazy load while writing).</summary>
    public class JsonIgnoreINHibernateProxyConverter : JsonConverter
    {
        public override bool CanRead => false;

        public override bool CanConvert(Type objectType) => typeof(INHibernateProxy).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (NHibernateUtil.IsInitialized(value))
                serializer.Serialize(writer, ((INHibernateProxy)value).HibernateLazyInitializer.GetImplementation());
            else
                writer.WriteNull();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => throw new NotSupportedException();
    }
}
