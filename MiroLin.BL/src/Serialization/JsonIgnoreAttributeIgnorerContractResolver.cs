using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace MiroLin.BL.Serialization
{
    /// <summary>Writes properties marked [JsonIgnore] too (full dumps for logs), but not those marked [CustomJsonIgnore].</summary>
    public class JsonIgnoreAttributeIgnorerContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            property.Ignored = member.IsDefined(typeof(CustomJsonIgnoreAttribute), true);
            return property;
        }
    }
}
