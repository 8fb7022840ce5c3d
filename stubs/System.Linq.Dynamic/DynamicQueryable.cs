// Stand-in for the classic Dynamic LINQ library: string-expression query operators in the
// System.Linq.Dynamic namespace, handed on to System.Linq.Dynamic.Core.
using System.Linq.Dynamic.Core;

namespace System.Linq.Dynamic
{
    /// <summary>
    /// Only four operators here; the classic class also offers Take, Skip, Any, Count and
    /// non-generic Where.
    /// </summary>
    public static class DynamicQueryable
    {
        public static IQueryable<T> Where<T>(this IQueryable<T> source, string predicate, params object[] values)
            => DynamicQueryableExtensions.Where(source, predicate, values);

        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string ordering, params object[] values)
            => DynamicQueryableExtensions.OrderBy(source, ordering, values);

        public static IQueryable GroupBy(this IQueryable source, string keySelector, string elementSelector, params object[] values)
            => DynamicQueryableExtensions.GroupBy(source, keySelector, elementSelector, values);

        public static IQueryable Select(this IQueryable source, string selector, params object[] values)
            => DynamicQueryableExtensions.Select(source, selector, values);
    }
}
