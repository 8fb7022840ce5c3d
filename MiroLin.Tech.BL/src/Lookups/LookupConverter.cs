using System;
using MiroLin.BL;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiroLin.Tech.BL.Lookups
{
    /// <summary>
    /// A looked-up entity in JSON as its id; read from the id, or from an object holding its Id, as the stored entity.
    /// </summary>
    public class LookupConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => typeof(IEntity).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            var id = token.Type == JTokenType.Object ? token["Id"] : token;
            if (id == null || id.Type == JTokenType.Null)
                return null;
            var session = ((INHibSessionHelper)IocContainer.Get<ISessionHelper>()).NhibSession;
            var idType = session.SessionFactory.GetClassMetadata(objectType).IdentifierType.ReturnedClass;
            return session.Get(objectType, id.ToObject(idType));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => serializer.Serialize(writer, ((IEntity)value).Id);
    }
}
