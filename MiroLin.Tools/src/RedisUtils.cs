/*
 * Turns a cache value written as text with backslash escapes back into bytes, then deserializes
 * those bytes with BinaryFormatter into the stored object. DecodeCacheValue first rewrites short
 * hex escapes as decimal text and then rebuilds the byte array piece by piece. The formatter's
 * CacheValueBinder resolves each serialized type name and throws for any type outside its admitted
 * set, which ends the deserialization.
 */
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MiroLin.Tools
{
    public static class RedisUtils
    {
        public static object DecodeCacheValue(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Splitting on backslash leaves one piece per escape. A piece that is exactly "x" plus
            // two hex digits, e.g. "x0a", is rewritten as its decimal text "10" so the next loop
            // treats it as a plain number; longer pieces such as "x41BC" stay as they are.
            var wordList = value.Split('\\')
                .Select(x =>
                {
                    if (x.StartsWith("x", StringComparison.Ordinal) && (x.Length == 3))
                    {
                        var number = 0;
                        return int.TryParse(x.Substring(1), NumberStyles.HexNumber, null, out number) ? number.ToStringInvariant() : x;
                    }

                    return x;
                })
                .ToList();

            var byteList = new System.Collections.Generic.List<byte>();
            foreach (var word in wordList)
            {
                int number;
                if (int.TryParse(word, out number))
                {
                    byteList.Add((byte)number);
                }
                else
                {
                    var realString = word;
                    // A longer hex piece is a byte followed by literal text: for "x41BC" the
                    // escape gives byte 65, and "BC" then adds bytes 66 and 67.
                    if (word.StartsWith("x", StringComparison.Ordinal))
                    {
                        if (int.TryParse(word.Substring(1, 2), NumberStyles.HexNumber, null, out number))
                        {
                            byteList.Add((byte)number);
                        }

                        realString = word.Substring(3);
                    }

                    // Each literal character becomes one byte holding its low 8 bits. An empty
                    // piece, such as the one before a leading backslash, adds nothing.
                    byteList.AddRange(realString.ToCharArray().Select(x => (byte)x).ToArray());
                }
            }

            var bformatter = new BinaryFormatter { Binder = new CacheValueBinder() };
            using (var ms = new MemoryStream(byteList.ToArray()))
            {
                ms.Position = 0;
                return bformatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Admits only what the NHibernate second-level cache writes (the Redis cache stores its values
        /// binary-serialized): NHibernate's own entries and markers, and what they hold - primitives, enums,
        /// the plain values entity state is disassembled to and the lists the query cache keeps.
        /// </summary>
        private sealed class CacheValueBinder : SerializationBinder
        {
            private static readonly Type[] _plainTypes = { typeof(string), typeof(decimal), typeof(DateTime), typeof(DateTimeOffset), typeof(TimeSpan), typeof(Guid), typeof(List<object>) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                // Type.GetType with false returns null for a name it cannot resolve, and that null
                // falls through to the exception just as a disallowed type does.
                if (type != null && (type.IsPrimitive || type.IsEnum || _plainTypes.Contains(type) || type.Assembly.GetName().Name == "NHibernate"))
                {
                    return type;
                }

                throw new SerializationException("A cache value may not hold " + typeName);
            }
        }
    }
}
