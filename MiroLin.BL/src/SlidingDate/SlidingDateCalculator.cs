using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL.Localization;

namespace MiroLin.BL.SlidingDate
{
    /// <summary>Which period the date is taken from, relative to the base date.</summary>
    public enum CalculatedDateShift { Addition, Subtraction, After, Previous, Forward, Total }

    public enum CalculatedDateUnit { Day, Week, Weeks, Month, Months, Quarter, Quarters, HalfYear, Year, Years }

    public enum CalculatedDateNumber { First, Second, Third, Fourth, Fifth, End }

    /// <summary>What is counted in the period: a weekday, plain days, working or non-working days, or the base date's own day.</summary>
    public enum CalculatedDateDay { Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday, DaysInterval, Working, NonWorking, Today }

    public enum TimeLagUnit { Day, Days, Months, Years }

    /// <summary>
    /// A sliding date: the DateNumber-th DateDay of the period DateUnit chosen by DateShift around the base date, then
    /// moved by TimeLag TimeLagUnit; working days follow the calendar CalendarId (Monday to Friday without one).
    /// </summary>
    public class SlidingDateModel
    {
        internal const string PREFIX = "SD:";

        public CalculatedDateShift DateShift { get; set; }
        public CalculatedDateUnit DateUnit { get; set; }
        public CalculatedDateNumber DateNumber { get; set; }
        public CalculatedDateDay DateDay { get; set; } = CalculatedDateDay.DaysInterval;
        public int TimeLag { get; set; }
        public TimeLagUnit TimeLagUnit { get; set; } = TimeLagUnit.Days;
        public int? CalendarId { get; set; }

        /// <summary>The formula text, e.g. "SD:Subtraction;Day;First;Working;0;Days;1".</summary>
        public string ToFormula() => PREFIX + string.Join(";", DateShift, DateUnit, DateNumber, DateDay,
            TimeLag.ToString(CultureInfo.InvariantCulture), TimeLagUnit, CalendarId?.ToString(CultureInfo.InvariantCulture));

        internal static SlidingDateModel Parse(string formula)
        {
            var p = formula.Substring(PREFIX.Length).Split(';');
            if (p.Length != 7)
                return null;
            try
            {
                return new SlidingDateModel
                {
                    DateShift = (CalculatedDateShift)Enum.Parse(typeof(CalculatedDateShift), p[0]),
                    DateUnit = (CalculatedDateUnit)Enum.Parse(typeof(CalculatedDateUnit), p[1]),
                    DateNumber = (CalculatedDateNumber)Enum.Parse(typeof(CalculatedDateNumber), p[2]),
                    DateDay = (CalculatedDateDay)Enum.Parse(typeof(CalculatedDateDay), p[3]),
                    TimeLag = int.Parse(p[4], CultureInfo.InvariantCulture),
                    TimeLagUnit = (TimeLagUnit)Enum.Parse(typeof(TimeLagUnit), p[5]),
                    CalendarId = p[6].Length == 0 ? null : int.Parse(p[6], CultureInfo.InvariantCulture)
                };
            }
            catch (ArgumentException) { return null; }
            catch (FormatException) { return null; }
        }
    }

    /// <summary>Dates given either fixed or as a sliding-date formula (SlidingDateModel.ToFormula) relative to today.</summary>
    public static class SlidingDateCalculator
    {
        /// <summary>Smallest date SQL Server's datetime holds; stands for "no date".</summary>
        public static readonly DateTime MIN_SQL_DATE = new DateTime(1753, 1, 1);

        private const string FIXED_DATE_FORMAT = "yyyy-MM-dd";

        public static bool IsFormula(string value) => value != null && value.StartsWith(SlidingDateModel.PREFIX, StringComparison.Ordinal);

        /// <summary>The model of a formula; null for anything else.</summary>
        public static SlidingDateModel GetFormulaModel(string formula) => IsFormula(formula) ? SlidingDateModel.Parse(formula) : null;

        public static SlidingDateModel CurrentDate() => new SlidingDateModel();

        public static SlidingDateModel CurrentDateWithDayTimeLag(int days) => new SlidingDateModel { TimeLag = days };

        public static SlidingDateModel FirstDateOfCurrentMonth() => new SlidingDateModel { DateUnit = CalculatedDateUnit.Month };

        /// <summary>A fixed date as value text that CalculateDate reads back.</summary>
        public static string ToFixedDate(DateTime date) => date.ToString(FIXED_DATE_FORMAT, CultureInfo.InvariantCulture);

        /// <summary>The day a formula gives today, or the fixed date (with its time, if written) read by <paramref name="parse"/> (default: ISO, the program's formats, then the current culture).</summary>
        public static DateTime CalculateDate(string value, Func<string, DateTime> parse = null) =>
            CalculateSlidingDate(value, parse ?? ParseFixed, DateTimeHelper.UtcToday, null);

        /// <summary>As CalculateDate, but a fixed value is read with the invariant culture.</summary>
        public static DateTime CalculateDateRaw(string value) =>
            CalculateSlidingDate(value, s => DateTime.Parse(s, CultureInfo.InvariantCulture), DateTimeHelper.UtcToday, null);

        public static DateTime CalculateSlidingDate(string formula, Func<string, DateTime> parse, DateTime date, Func<int?, BaseCalendar> calendars)
        {
            var model = GetFormulaModel(formula);
            return model == null ? parse(formula) : Calculate(model, date, calendars?.Invoke(model.CalendarId));
        }

        /// <summary>The date of the model for the base date, at the base date's time of day.</summary>
        public static DateTime CalculateDateTime(SlidingDateModel model, DateTime date) => Calculate(model, date.Date, null) + date.TimeOfDay;

        /// <summary>The different dates the formula gives for the days from start to end that fall in that range.</summary>
        public static IEnumerable<DateTime> GetExceptionDates(string formula, DateTime startDate, DateTime endDate)
        {
            var model = GetFormulaModel(formula) ?? throw new ArgumentException("Not a sliding-date formula: " + formula, nameof(formula));
            var dates = new SortedSet<DateTime>();
            for (var d = startDate.Date; d <= endDate.Date; d = d.AddDays(1))
            {
                var res = Calculate(model, d, null);
                if (res >= startDate.Date && res <= endDate.Date)
                    dates.Add(res);
            }
            return dates;
        }

        /// <summary>The date a formula gives, as a SQL date literal; fixed values as they are read.</summary>
        public static string FixSlidingDate(string value) => ConvertDateToSQLDateStr(CalculateDate(value));

        /// <summary>The date as a language- and culture-independent SQL literal, e.g. '20240131'.</summary>
        public static string ConvertDateToSQLDateStr(DateTime date) => "'" + date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";

        /// <summary>Date and time as an ISO 8601 SQL literal, e.g. '2024-01-31T08:30:00.000'.</summary>
        public static string ConvertdateToSQLDateTimeStr(DateTime date) => "'" + date.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";

        /// <summary>Date and time to the 100 ns of SQL Server's datetime2, e.g. '2024-01-31T08:30:00.0000000'.</summary>
        public static string ConvertDateToSQLDateTime2Str(DateTime date) => "'" + date.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "'";

        /// <summary>
        /// The date a formula gives, or a date written "d/M/yyyy H:m:s", in <paramref name="format"/>; null for other text.
        /// </summary>
        public static string ConvertToText(string value, string format)
        {
            if (IsFormula(value))
                return CalculateDate(value).ToString(format);
            return DateTime.TryParseExact(value, "d/M/yyyy H:m:s", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.ToString(format) : null;
        }

        private static DateTime ParseFixed(string s) =>
            DateTime.TryParseExact(s, new[] { FIXED_DATE_FORMAT, BaseLocalizationHelper.CSHARP_DATE_FORMAT, BaseLocalizationHelper.CSHARP_DATETIME_FORMAT }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.Parse(s, CultureInfo.CurrentCulture);

        private static DateTime Calculate(SlidingDateModel m, DateTime date, BaseCalendar calendar)
        {
            date = date.Date;
            // In a period, Fifth (as End) is the last match: a month need not have five Mondays.
            int n = m.DateNumber >= CalculatedDateNumber.Fifth ? int.MaxValue : (int)m.DateNumber + 1;
            int dir = m.DateShift == CalculatedDateShift.Subtraction || m.DateShift == CalculatedDateShift.Previous ? -1
                : m.DateShift == CalculatedDateShift.After || m.DateShift == CalculatedDateShift.Forward ? 1 : 0;
            DateTime res;
            var count = m.DateNumber == CalculatedDateNumber.End ? 1 : (int)m.DateNumber + 1;
            // Sunday is no weekday of its own here: it counts days as DaysInterval does.
            if (m.DateUnit == CalculatedDateUnit.Day)
            {
                res = m.DateDay == CalculatedDateDay.DaysInterval || m.DateDay == CalculatedDateDay.Today || m.DateDay == CalculatedDateDay.Sunday
                    ? date.AddDays(dir * count)
                    // NonWorking rolls only a non-working date, to the n-th working day in the direction.
                    : m.DateDay == CalculatedDateDay.NonWorking && IsWorking(date, calendar) ? date
                    : CountFrom(date, dir, count, d => m.DateDay == CalculatedDateDay.NonWorking ? IsWorking(d, calendar) : Matches(m.DateDay, d, calendar));
            }
            else
            {
                var (start, months, days) = Period(m.DateUnit, date);
                start = months > 0 ? start.AddMonths(dir * months) : start.AddDays(dir * days);
                var end = months > 0 ? start.AddMonths(months).AddDays(-1) : start.AddDays(days - 1);
                if (m.DateDay == CalculatedDateDay.Today)
                    res = months > 0 ? date.AddMonths(dir * months) : date.AddDays(dir * days);
                // Working days of a past period count back from its first day.
                else if (m.DateDay == CalculatedDateDay.Working && dir < 0)
                    res = CountFrom(start.AddDays(1), -1, count, d => IsWorking(d, calendar));
                else
                {
                    // A past period's DaysInterval takes its Sundays (the ends of its weeks).
                    var all = Enumerable.Range(0, (end - start).Days + 1).Select(i => start.AddDays(i))
                        .Where(d => m.DateDay == CalculatedDateDay.DaysInterval ? dir >= 0 || d.DayOfWeek == DayOfWeek.Sunday
                            : m.DateDay == CalculatedDateDay.Sunday || Matches(m.DateDay, d, calendar)).ToList();
                    // Fewer matches than asked: Fifth/End takes the last, the others the period's end.
                    res = all.Count == 0 ? end : all.Count >= n ? all[n - 1] : n == int.MaxValue ? all[all.Count - 1] : end;
                }
            }
            switch (m.TimeLagUnit)
            {
                case TimeLagUnit.Months: return res.AddMonths(m.TimeLag);
                case TimeLagUnit.Years: return res.AddYears(m.TimeLag);
                default: return res.AddDays(m.TimeLag);
            }
        }

        /// <summary>
        /// The period of the unit holding the date: its first day and its length in months (or, for a week, in days).
        /// The plural units count within the enclosing period: Weeks the days of the month, Months of the quarter, Quarters of the half-year.
        /// </summary>
        private static (DateTime start, int months, int days) Period(CalculatedDateUnit unit, DateTime date)
        {
            switch (unit)
            {
                case CalculatedDateUnit.Week:
                    return (date.AddDays(-(((int)date.DayOfWeek + 6) % 7)), 0, 7);
                case CalculatedDateUnit.Months:
                case CalculatedDateUnit.Quarter:
                    return (new DateTime(date.Year, (date.Month - 1) / 3 * 3 + 1, 1), 3, 0);
                case CalculatedDateUnit.HalfYear:
                case CalculatedDateUnit.Quarters:
                    return (new DateTime(date.Year, date.Month <= 6 ? 1 : 7, 1), 6, 0);
                case CalculatedDateUnit.Year:
                case CalculatedDateUnit.Years:
                    return (new DateTime(date.Year, 1, 1), 12, 0);
                default:
                    return (new DateTime(date.Year, date.Month, 1), 1, 0);
            }
        }

        /// <summary>The n-th matching day from the date: on or after it (dir 0), after it (1) or before it (-1).</summary>
        private static DateTime CountFrom(DateTime date, int dir, int n, Func<DateTime, bool> match)
        {
            var step = dir < 0 ? -1 : 1;
            var d = dir == 0 ? date : date.AddDays(step);
            for (var found = 0; Math.Abs((d - date).Days) <= 3660; d = d.AddDays(step))
                if (match(d) && ++found == n)
                    return d;
            throw new InvalidOperationException("No matching day within ten years of " + date.ToString("d", CultureInfo.InvariantCulture));
        }

        private static bool Matches(CalculatedDateDay day, DateTime d, BaseCalendar calendar)
        {
            switch (day)
            {
                case CalculatedDateDay.Working: return IsWorking(d, calendar);
                case CalculatedDateDay.NonWorking: return !IsWorking(d, calendar);
                default: return (int)d.DayOfWeek == ((int)day + 1) % 7;
            }
        }

        private static bool IsWorking(DateTime d, BaseCalendar calendar) => calendar?.CheckForClosestWorkingDay(d)
            ?? (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
    }
}
