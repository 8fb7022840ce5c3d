/*
 * Json.NET converter for List<T> that accepts either a JSON array or a single value when reading,
 * and writes a one-item list as that bare item. Reading and writing mirror each other, so a list
 * round-trips in both shapes.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace MiroLin.Tools.JSON
{
    public class ListConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(List<T>));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JToken token = JToken.Load(reader);
            // A non-array token such as 5 becomes a one-item list [5]; an array is deserialized as
            // the whole list.
            if (token.Type == JTokenType.Array)
                return token.ToObject<List<T>>();
            else
                return new List<T> { token.ToObject<T>() };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            if (serializer == null)
                throw new ArgumentNullException(nameof(serializer));

            List<T> list = (List<T>)value;
            // A single-item list [7] is written as plain 7. Empty lists are written as [] and
            // longer lists as arrays, with each item serialized through the serializer so its
            // settings and converters apply.
            if (list.Count == 1)
                value = list[0];
            else
            {
                writer.WriteStartArray();
                foreach (T item in list)
                    serializer.Serialize(writer, item);
                writer.WriteEndArray();
                return;
            }

            // Only the single-item case reaches this line, with value replaced by that item.
            serializer.Serialize(writer, value);
        }

        public override bool CanWrite => true;
    }
}
