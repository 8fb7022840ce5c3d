using System.Globalization;
using System.Threading;

namespace System.Linq.Dynamic
{
    public static class DynamicQueryableWithInvariantCulture
    {
        public static IQueryable<T> WhereWithInvariantCulture<T>(this IQueryable<T> source, string predicate, params object[] values)
        {
            // Sets the invariant culture on the calling thread while the predicate is parsed, so
            // numbers and dates in the predicate parse the same everywhere; the previous culture
            // is restored afterwards.
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { return DynamicQueryable.Where<T>(source, predicate, values); }
            finally { Thread.CurrentThread.CurrentCulture = previousCulture; }
        }

        public static IQueryable<T> OrderByWithInvariantCulture<T>(this IQueryable<T> source, string ordering, params object[] values)
        {
            // Same as Where: the thread's culture is restored after this call returns.
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try { return DynamicQueryable.OrderBy<T>(source, ordering, values); }
            finally { Thread.CurrentThread.CurrentCulture = previousCulture; }
        }
    }
}
