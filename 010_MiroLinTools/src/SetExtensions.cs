using System.Collections.Generic;

namespace MiroLin.Tools
{
	public static class SetExtensions
	{
        public static IReadOnlyCollection<T> AsReadOnlyCollection<T>(this ISet<T> set)
        {
            return (set as IReadOnlyCollection<T>) ?? new List<T>(set);
        }
	}
}
