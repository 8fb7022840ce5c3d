using System;
using System.Globalization;
using Newtonsoft.Json;

namespace MiroLin.BL.Serialization
{
    /// <summary>
    /// Writes long ids as JSON strings, which a browser reads without losing digits; reads them back from a
    /// string or a number.
    /// </summary>
    public class JsonLongIdAsStringConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(long) || objectType == typeof(long?);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => writer.WriteValue(((long)value).ToString(CultureInfo.InvariantCulture));

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            return Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture);
        }
    }
}
