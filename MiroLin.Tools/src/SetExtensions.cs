using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Tools
{
	public static class SetExtensions
	{
        public static IReadOnlyCollection<T> AsReadOnlyCollection<T>(this ISet<T> set)
        {
            return (set as IReadOnlyCollection<T>) ?? new List<T>(set);
        }

        /// <summary>Removes the items that match, from any set (HashSet's RemoveWhere for an ISet); returns how many.</summary>
        public static int RemoveWhere<T>(this ISet<T> set, Func<T, bool> match)
        {
            var matched = set.Where(match).ToList();
            matched.ForEach(t => set.Remove(t));
            return matched.Count;
        }
	}
}
