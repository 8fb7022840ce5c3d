using System.Collections.Generic;

namespace MiroLin.Tools
{
    public static class DictionaryExtensions
    {
        /// <summary>The map turned round: each value with the keys that map to it.</summary>
        public static IReadOnlyDictionary<TValue, HashSet<TKey>> ReverseWithSameKeys<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary)
        {
            var res = new Dictionary<TValue, HashSet<TKey>>();
            foreach (var p in dictionary)
            {
                if (!res.TryGetValue(p.Value, out var keys)) res.Add(p.Value, keys = new HashSet<TKey>());
                keys.Add(p.Key);
            }
            return res;
        }

        /// <summary>The dictionary with the other's entries put in (an entry of the other replaces one with the same key).</summary>
        public static IDictionary<TKey, TValue> Merge<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
        {
            foreach (var p in other)
                dictionary[p.Key] = p.Value;
            return dictionary;
        }
    }
}
