using System;

namespace MiroLin.Tools.ExtensionClasses
{
    public static class DateTimeExtensions
    {
        public static DateTime StartOfDay(this DateTime date) => date.Date;

        /// <summary>The last tick of the day.</summary>
        public static DateTime EndOfDay(this DateTime date) => date.Date.AddDays(1).AddTicks(-1);

        /// <summary>The first day of the week the date falls in, weeks starting on <paramref name="firstDayOfWeek"/>.</summary>
        public static DateTime StartOfWeek(this DateTime date, DayOfWeek firstDayOfWeek) =>
            date.Date.AddDays(-(((int)date.DayOfWeek - (int)firstDayOfWeek + 7) % 7));

        public static DateTime StartOfMonth(this DateTime date) => new DateTime(date.Year, date.Month, 1, 0, 0, 0, date.Kind);

        /// <summary>The last day of the month (at midnight).</summary>
        public static DateTime EndOfMonth(this DateTime date) => date.StartOfMonth().AddMonths(1).AddDays(-1);
    }
}
