/*
 * Adds a GetValueOrDefault extension for read-only dictionaries, declared in
 * System.Collections.Generic so that importing that namespace brings it in.
 */
namespace System.Collections.Generic
{
    /// <summary>GetValueOrDefault of newer frameworks, which .NET Framework 4.8 lacks.</summary>
    public static class CollectionExtensions
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            // A missing key returns defaultValue, which is default(TValue) unless given, for
            // example 0 for int.
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
