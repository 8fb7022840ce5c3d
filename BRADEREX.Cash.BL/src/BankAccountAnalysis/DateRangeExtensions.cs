/*
 * Filters date-keyed data and date-range entities against a period, leaving the date test itself
 * to DateRange. GetForDateRange copies into a new dictionary the entries whose key
 * DateRange.IsInclude accepts. GetIntersectedWithEntities keeps the entities whose start and end
 * intersect the given entity's range.
 */
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public static class DateRangeExtensions
    {
        public static IDictionary<DateTime, T> GetForDateRange<T>(this IDictionary<DateTime, T> dataWithDate, DateRange dateRange)
        {
            var filtered = new Dictionary<DateTime, T>();
            foreach (KeyValuePair<DateTime, T> dat in dataWithDate)
            {
                if (dateRange.IsInclude(dat.Key))
                {
                    filtered.Add(dat.Key, dat.Value);
                }
            }
            return filtered;
        }

        public static IReadOnlyCollection<T> GetIntersectedWithEntities<T>(this T entity, IReadOnlyCollection<T> entities) where T : IDateRangeEntity
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }
            // A HashSet is used, so an entity listed twice in entities appears once in the result,
            // judged by T's equality.
            var res = new HashSet<T>();
            var range = new DateRange(entity.StartDate, entity.DateEnd);
            foreach (var e in entities)
            {
                if (range.IsIntersect(e.StartDate, e.DateEnd))
                {
                    res.Add(e);
                }
            }

            return res;
        }
    }
}
