using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    /// <summary>
    /// A period of whole days, both ends included; an open start or end reaches the earliest or latest date.
    /// </summary>
    public struct DateRange
    {
        public DateRange(DateTime? start, DateTime? end)
        {
            Start = (start ?? DateTime.MinValue).Date;
            End = (end ?? DateTime.MaxValue).Date;
        }

        /// <summary>A range of the given number of days from start.</summary>
        public DateRange(DateTime start, int days) : this(start, start.AddDays(days - 1)) { }

        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }

        public IEnumerable<DateTime> Days
        {
            get
            {
                for (var d = Start; d <= End; d = d.AddDays(1))
                    yield return d;
            }
        }

        public bool IsInclude(DateTime date) => date.Date >= Start && date.Date <= End;

        /// <summary>"start - end" in the culture's short date format.</summary>
        public string ToShortDateString(IFormatProvider culture) => Start.ToString("d", culture) + " - " + End.ToString("d", culture);

        /// <summary>Number of days, both ends included.</summary>
        public int TotalDays => (End - Start).Days + 1;

        /// <summary>Consecutive periods of the given number of months from Start, the last one ending at End.</summary>
        public IList<DateRange> SplitByPeriod(int months)
        {
            var result = new List<DateRange>();
            for (var start = Start; start <= End; start = start.AddMonths(months))
            {
                var end = start.AddMonths(months).AddDays(-1);
                result.Add(new DateRange(start, end < End ? end : End));
            }
            return result;
        }

        public bool IsIntersect(DateTime? start, DateTime? end) =>
            (start ?? DateTime.MinValue).Date <= End && (end ?? DateTime.MaxValue).Date >= Start;

        /// <summary>Narrows this range to its common part with the given period; false (and unchanged) when they do not meet.</summary>
        public bool TryIntersectWith(DateTime? start, DateTime? end)
        {
            if (!IsIntersect(start, end))
                return false;
            if (start.HasValue && start.Value.Date > Start) Start = start.Value.Date;
            if (end.HasValue && end.Value.Date < End) End = end.Value.Date;
            return true;
        }

        /// <summary>Records whose own period includes the date (as a query condition).</summary>
        public static Expression<Func<T, bool>> GetIntersectPredicate<T>(DateTime date) where T : IDateRangeEntity =>
            e => (e.StartDate == null || e.StartDate <= date.Date) && (e.DateEnd == null || e.DateEnd >= date.Date);

        /// <summary>Records whose own period meets the range (as a query condition).</summary>
        public static Expression<Func<T, bool>> GetIntersectPredicate<T>(DateRange range) where T : IDateRangeEntity
        {
            var start = range.Start;
            var end = range.End;
            return e => (e.StartDate == null || e.StartDate <= end) && (e.DateEnd == null || e.DateEnd >= start);
        }

        /// <summary>Records whose own period meets the entity's period (as a query condition).</summary>
        public static Expression<Func<T, bool>> GetIntersectPredicate<T>(IDateRangeEntity entity) where T : IDateRangeEntity =>
            GetIntersectPredicate<T>(new DateRange(entity.StartDate, entity.DateEnd));

        /// <summary>Records whose own period includes the date.</summary>
        public static Func<T, bool> GetIncludePredicate<T>(DateTime date) where T : IDateRangeEntity =>
            e => (e.StartDate == null || e.StartDate.Value.Date <= date.Date) && (e.DateEnd == null || e.DateEnd.Value.Date >= date.Date);
    }
}
