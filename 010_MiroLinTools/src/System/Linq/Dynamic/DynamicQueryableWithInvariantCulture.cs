/*
 * Runs Dynamic LINQ Where and OrderBy after switching the current thread's culture to the
 * invariant culture. The switch is not undone, so the thread keeps the invariant culture after the
 * call returns.
 */
using System.Globalization;
using System.Threading;

namespace System.Linq.Dynamic
{
    public static class DynamicQueryableWithInvariantCulture
    {
        public static IQueryable<T> WhereWithInvariantCulture<T>(this IQueryable<T> source, string predicate, params object[] values)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            return DynamicQueryable.Where<T>(source, predicate, values);
        }

        public static IQueryable<T> OrderByWithInvariantCulture<T>(this IQueryable<T> source, string ordering, params object[] values)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            return DynamicQueryable.OrderBy<T>(source, ordering, values);
        }
    }
}
