using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
    /// <summary>
    ///     Non-generic methods which internally call into the generic logic in this class for manipulating generic
    ///     collections. These methods are intended to enable clients to call reflected setters, adders, and constructors on
    ///     generic collections without resorting to calling MakeGenericMethod on its own helpers.
    /// </summary>
    public static class CollectionHelpers
    {
        /// <summary>
        /// Generic implementations are found by name once; renaming an Impl method must keep nameof
        /// in step.
        /// </summary>
        private static readonly MethodInfo _replaceCollectionMethod = typeof (CollectionHelpers).GetMethod(
            nameof(ReplaceCollectionImpl), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

        private static readonly MethodInfo _replaceDictionaryMethod = typeof (CollectionHelpers).GetMethod(
            nameof(ReplaceDictionaryImpl), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

        private static readonly MethodInfo _isEmptyMethod = typeof (CollectionHelpers).GetMethod(
            nameof(IsEmptyImpl), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

        private static readonly MethodInfo _isExistedMethod = typeof (CollectionHelpers).GetMethod(
            nameof(IsExistedImpl), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

        /// <summary>
        ///     Returns true if the <see cref="System.Collections.Generic.ICollection{T}" /> is empty.
        /// </summary>
        /// <param name="collectionType">Type of <paramref name="collection" />.</param>
        /// <param name="collection">The <see cref="System.Collections.Generic.ICollection{T}" />.</param>
        /// <returns>True if <paramref name="collection" /> is empty.</returns>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static bool IsEmptyCollection(Type collectionType, object collection)
        {
            // collectionType is the element type T, not the collection type; the object must
            // implement ICollection of it or Invoke throws.
            return (bool) _isEmptyMethod.MakeGenericMethod(collectionType).Invoke(null, new[] {collection});
        }


        private static bool IsEmptyImpl<T>(ICollection<T> collection)
        {
            // A null collection throws NullReferenceException, wrapped by Invoke in
            // TargetInvocationException.
            return collection.Count == 0;
        }

        /// <summary>
        ///     Returns true if the <see cref="System.Collections.Generic.ICollection{T}" /> contains <paramref name="element" />.
        /// </summary>
        /// <param name="collectionType">Type of <paramref name="collection" />.</param>
        /// <param name="collection">The <see cref="System.Collections.Generic.ICollection{T}" />.</param>
        /// <param name="element">The element.</param>
        /// <returns>True if <paramref name="collection" /> contains <paramref name="element" />.</returns>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static bool IsExistedInCollection(Type collectionType, object collection, object element)
        {
            // Again collectionType is the element type; element must convert to it or Invoke
            // fails.
            return
                (bool)
                    _isExistedMethod.MakeGenericMethod(collectionType)
                        .Invoke(null, new[] {collection, element});
        }


        private static bool IsExistedImpl<T>(IEnumerable<T> collection, T element)
        {
            // Compares each item with static object.Equals, so null items are handled.
            return collection.Any(e => object.Equals(e, element));
        }

        /// <summary>
        ///     Replaces the contents of the <see cref="System.Collections.Generic.ICollection{T}" /> with the provided
        ///     <paramref name="newContents" />.
        /// </summary>
        /// <param name="collectionType">Type of <paramref name="collection" />.</param>
        /// <param name="collection">The <see cref="System.Collections.Generic.ICollection{T}" />.</param>
        /// <param name="newContents">
        ///     The new contents of the <see cref="System.Collections.Generic.ICollection{T}" />. Any previous
        ///     contents are removed. If <c>null</c>, then the <paramref name="collection" /> is cleared.
        /// </param>
        /// <remarks>Copes if <paramref name="newContents" /> is a LINQ to Entities query that returns 0 items.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static void ReplaceCollection(Type collectionType, object collection, object newContents)
        {
            _replaceCollectionMethod.MakeGenericMethod(collectionType).Invoke(null, new[] {collection, newContents});
        }

        /// <summary>
        /// Clearing happens first, so a null newContents leaves an empty collection.
        /// </summary>
        private static void ReplaceCollectionImpl<T>(ICollection<T> collection, IEnumerable newContents)
        {
            collection.Clear();

            if (newContents == null)
            {
                return;
            }

            foreach (var item in newContents)
            {
                // Items of a different type are stored as default(T) rather than skipped, keeping
                // the count; for example, a string in an int list becomes 0.
                collection.Add(item is T ? (T) item : default(T));
            }
        }

        /// <summary>
        ///     Replaces the contents of the <see cref="System.Collections.Generic.IDictionary{TKey,TValue}" /> with the provided
        ///     <paramref name="newContents" />.
        /// </summary>
        /// <param name="keyType">Key type of <paramref name="dictionary" />.</param>
        /// <param name="valueType">Value type of <paramref name="dictionary" />.</param>
        /// <param name="dictionary">The <see cref="System.Collections.Generic.IDictionary{Object,Object}" />.</param>
        /// <param name="newContents">
        ///     The new contents of the <see cref="System.Collections.Generic.IDictionary{Object,Object}" />
        ///     . Any previous contents are removed. If <c>null</c>, then the <paramref name="dictionary" /> is cleared.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static void ReplaceDictionary(Type keyType, Type valueType, object dictionary, object newContents)
        {
            _replaceDictionaryMethod.MakeGenericMethod(keyType, valueType)
                .Invoke(null, new[] {dictionary, newContents});
        }

        /// <summary>
        /// newContents must be a sequence of KeyValuePair of object and object; a typed dictionary
        /// such as one with string keys fails the argument conversion.
        /// </summary>
        private static void ReplaceDictionaryImpl<TKey, TValue>(IDictionary<TKey, TValue> dictionary,
            IEnumerable<KeyValuePair<object, object>> newContents)
        {
            dictionary.Clear();

            if (newContents == null)
            {
                return;
            }

            foreach (var item in newContents)
            {
                // Keys are cast directly, so a key of the wrong type throws InvalidCastException,
                // unlike values.
                var key = (TKey) item.Key;
                // Values of the wrong type become default(TValue).
                var value = (TValue) (item.Value is TValue ? item.Value : default(TValue));

                // The indexer is used, so duplicate keys keep the last value instead of throwing.
                dictionary[key] = value;
            }
        }
    }
}
