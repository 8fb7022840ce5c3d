using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL
{
    /// <summary>Sequences the module's reports walk: runs of equal keys and the days of a period.</summary>
    internal static class SequenceExtensions
    {
        /// <summary>Groups consecutive items with the same key; a key met again later starts a new group.</summary>
        public static IEnumerable<IGrouping<TKey, T>> ChunkBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var comparer = EqualityComparer<TKey>.Default;
            List<T> run = null;
            var key = default(TKey);
            foreach (var item in source)
            {
                var k = keySelector(item);
                if (run != null && comparer.Equals(k, key))
                {
                    run.Add(item);
                    continue;
                }
                if (run != null)
                    yield return run.GroupBy(_ => key).First();
                run = new List<T> { item };
                key = k;
            }
            if (run != null)
                yield return run.GroupBy(_ => key).First();
        }

        /// <summary>Every day from <paramref name="from"/> to <paramref name="to"/>, both included.</summary>
        public static IEnumerable<DateTime> Range(this DateTime from, DateTime to)
        {
            for (var d = from.Date; d <= to.Date; d = d.AddDays(1))
                yield return d;
        }
    }
}
