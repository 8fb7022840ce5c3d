using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MiroLin.Tools
{

    /// <summary>
    /// Dump LINQ query output.
    /// </summary>
    public static class EnumerableDebugger
    {
        public static bool ShowWhiteSpace { get; set; } = false;

        /// <summary>
        /// Dump the output of a LINQ query.
        /// </summary>
        /// <typeparam name="T">Type of elements in query.</typeparam>
        /// <param name="input">The query to dump.</param>
        /// <returns>Original input values.</returns>
        public static IEnumerable<T> Dump<T>(this IEnumerable<T> input) => Dump(input, (item) => item != null ? item.ToString() : "(null)");

        /// <summary>
        /// Dump the output of a LINQ query.
        /// </summary>
        /// <typeparam name="T">Type of elements in query.</typeparam>
        /// <param name="input">The query to dump.</param>
        /// <param name="toString">Function that translates an element to string.</param>
        /// <returns>Original input values.</returns>
        public static IEnumerable<T> Dump<T>(this IEnumerable<T> input, Func<T, string> toString)
        {
            if (input is null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (toString is null)
            {
                throw new ArgumentNullException(nameof(toString));
            }

            return DumpIterator();

            IEnumerable<T> DumpIterator()
            {
                // We don't know anything about count or items in query... need to use iterator and dump each value one by one.
                foreach (var item in input)
                {
#if DEBUG
                    var dbgStr = toString(item);
                    var dbgChars = ShowWhiteSpace ? dbgStr.Select(c =>
                    {
                        return char.IsWhiteSpace(c) ? $"[{(int)c}]" : c.ToString();
                    }).ToArray() : dbgStr.Select(c => c.ToString()).ToArray();
                    Debug.Print("[Dump] " + string.Join(string.Empty, dbgChars));
#endif
                    yield return item;
                }
            }
        }


        /// <summary>
        /// Prevents continuous enumeration of results by 
        /// returns a read-only collection (if possible without copy). If
        /// not possible, copies to a new read-only collection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns>A default ReadOnlyCollection if no items, else a ReadOnlyCollection.</returns>
        public static IReadOnlyCollection<T> AsReadOnlyCollection<T>(this IEnumerable<T> input)
        {
            if (input == null)
            {
                return null;
            }

            if (input is IReadOnlyCollection<T> ro)
            {
                return ro;
            }

            if (input is ISet<T> set)
            {
                return set.AsReadOnlyCollection();
            }

            return input.ToList();
        }

        /// <summary>
        /// Prevents continuous enumeration of results by
        /// optionally first creating an in-memory list.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public static T[] AsArray<T>(this IEnumerable<T> input)
        {
            if (input == null)
            {
                return null;
            }

            if (input is T[] arr)
            {
                return arr;
            }

            return input.ToArray();
        }

        /// <summary>
        /// Prevents continuous enumeration of results by
        /// optionally first creating an in-memory list.
        /// </summary>
        /// <remarks>
        /// Use sparingly! Being able to use "deferred execution"
        /// of queries can have a huge affect on performance!
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="input"></param>
        /// <returns></returns>
        public static List<T> AsList<T>(this IEnumerable<T> input)
        {
            if (input == null)
            {
                return null;
            }

            if (input is List<T> lst)
            {
                return lst;
            }

            return input.ToList();
        }

        public static void AddRange<T>(this IList<T> lst, IEnumerable<T> toAdd)
        {
            if (lst is List<T> aslist)
            {
                aslist.AddRange(toAdd);
                return;
            }

            toAdd?.ForEach(lst.Add);
        }

        /// <summary>
        /// Returns the index of the first element in <paramref name="source"/> found to satisfy the specified
        /// <paramref name="match"/> predicate or <c>-1</c> if no match is found.
        /// </summary>
        /// <remarks>
        /// Include here due to .Net Standard lacking in this regard.
        /// See: https://github.com/dotnet/corefx/issues/25403
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">Source <see cref="IList{T}"/></param>
        /// <param name="match">Predicate test.</param>
        /// <returns><c>-1</c> if no matchs found.</returns>
        public static int FindIndex<T>(this IList<T> source, Predicate<T> match) => source.FindIndex(0, match);

        /// <summary>
        /// Returns the index of the first element in <paramref name="source"/> found to satisfy the specified
        /// <paramref name="match"/> predicate or <c>-1</c> if no match is found.
        /// </summary>
        /// <remarks>
        /// Include here due to .Net Standard lacking in this regard.
        /// See: https://github.com/dotnet/corefx/issues/25403
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">Source <see cref="IList{T}"/></param>
        /// <param name="startIndex">The zero-based starting index of the search.</param>
        /// <param name="match">Predicate test.</param>
        /// <returns><c>-1</c> if no matchs found.</returns>
        public static int FindIndex<T>(this IList<T> source, int startIndex, Predicate<T> match)
        {
            if (match == null)
            {
                throw new ArgumentNullException(nameof(match));
            }

            if (source is List<T> aslist)
            {
                // use optimized routine. 
                return aslist.FindIndex(startIndex, match);
            }

            for (var i = startIndex; i < source.Count; i++)
            {
                if (match(source[i]))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the first index of <paramref name="item"/> in the <paramref name="source"/> list or <c>-1</c> if not found.
        /// </summary>
        /// <remarks>
        /// Include here due to .Net Standard lacking in this regard.
        /// See: https://github.com/dotnet/corefx/issues/25403
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">Source list.</param>
        /// <param name="item">Item to search for.</param>
        /// <returns><c>-1</c> if <paramref name="item"/> not found.</returns>
        public static int IndexOf<T>(this IReadOnlyList<T> source, T item)
        {
            if (source is IList<T> aslist)
            {
                return aslist.IndexOf(item);
            }

            for (var i = 0; i < source.Count; i++)
            {
                // comparer can allow for extension of behavior...
                if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(source[i], item))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
