/*
 * Turns any object into JSON text: SerializeJson hands it straight to JSON.ToJson, while ToJson
 * builds a JToken tree with a serializer made from JSON.GetSettings(null), lets Prune walk it
 * replacing too-deep objects and arrays with null, and writes the tree on one line.
 */
using System.Linq;
using MiroLin.BL.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiroLin.BL
{
    /// <summary>JSON of any object through <see cref="JSON"/> settings (loops skipped, errors swallowed).</summary>
    public static class JsonExtensions
    {
        public static string SerializeJson(this object obj) => JSON.ToJson(obj);

        /// <summary>Objects and arrays nested deeper than <paramref name="maxDepth"/> are written as null.</summary>
        public static string ToJson(this object obj, int maxDepth = 64)
        {
            if (obj == null)
                return JSON.ToJson(null);
            var token = JToken.FromObject(obj, JsonSerializer.Create(JSON.GetSettings(null)));
            Prune(token, 1, maxDepth);
            return token.ToString(Formatting.None);
        }

        private static void Prune(JToken container, int depth, int maxDepth)
        {
            // The children are copied first because Replace changes the collection being walked.
            foreach (var child in container.Children().ToList())
            {
                var value = child is JProperty p ? p.Value : child;
                if (!(value is JObject || value is JArray))
                    continue;
                // With maxDepth 1, {"a":{"b":1}} becomes {"a":null}, and the root itself is never
                // replaced.
                if (depth >= maxDepth)
                    value.Replace(JValue.CreateNull());
                else
                    Prune(value, depth + 1, maxDepth);
            }
        }
    }
}
