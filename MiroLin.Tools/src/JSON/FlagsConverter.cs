using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiroLin.Extensions.Enums
{
    /// <summary>
    /// A [Flags] enum in JSON as the names of its set members (["A","B"]); read also from a number or a "A, B" string.
    /// </summary>
    public class FlagsConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            var type = Nullable.GetUnderlyingType(objectType) ?? objectType;
            return type.IsEnum && type.IsDefined(typeof(FlagsAttribute), false);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            if (token.Type == JTokenType.Null)
                return null;
            var names = token.Type == JTokenType.Array ? string.Join(",", token.Values<string>()) : token.ToString();
            return Enum.Parse(Nullable.GetUnderlyingType(objectType) ?? objectType, names.Length == 0 ? "0" : names, true);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            serializer.Serialize(writer, value.ToString().Split(',').Select(n => n.Trim()).ToArray());
    }
}
