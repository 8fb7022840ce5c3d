/*
 * Computes date ranges for bank account analysis. It builds a period-aligned interval anchored at
 * the contract start, can shift both ends by a sliding-date formula against a calendar, and builds
 * a reworking interval ending the day before an analysis interval. Blank formulas leave dates
 * unchanged.
 */
using System;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Localization;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class IntervalCalculator : IIntervalCalculator
    {
        /// <summary>
        /// Example: contract start 15 Jan, 3-month period, fromDate 10 May. The month difference is
        /// 3, which is already a whole period. The start is 15 Apr and the end is 15 Jul minus one
        /// day, i.e. 14 Jul, which contains 10 May.
        /// </summary>
        public DateRange CalculateAnalysisInterval(DateTime fromDate, DateTime contractStartDate, int numberOfMonthsInPeriod)
        {
            var diffInMonths = GetPeriodDifferenceInMonths(fromDate, contractStartDate, numberOfMonthsInPeriod);
            var intervalStart = contractStartDate.AddMonths(diffInMonths);
            var intervalEnd = intervalStart.AddMonths(numberOfMonthsInPeriod).AddDays(-1);

            return new DateRange(intervalStart, intervalEnd);
        }

        public DateRange CalculateAnalysisInterval(DateTime fromDate, DateTime toDate, string proximityFormula, BaseCalendar calendar)
        {
            return ApplyFormula(new DateRange(fromDate, toDate), proximityFormula, calendar);
        }

        public DateRange CalculateAnalysisInterval(DateTime fromDate, DateTime contractStartDate, int numberOfMonthsInPeriod, string proximityFormula, BaseCalendar calendar)
        {
            var analysisInterval = CalculateAnalysisInterval(fromDate, contractStartDate, numberOfMonthsInPeriod);

            return ApplyFormula(analysisInterval, proximityFormula, calendar);
        }

        public DateRange CalculateReworkingBalanceInterval(DateRange analysisInterval, string additionalReworkingDaysFormula, BaseCalendar calendar)
        {
            // The candidate start goes back TotalDays + 1 days from the analysis start, and then
            // the formula shifts that date.
            var reworkingIntervalStart = ApplyFormula(analysisInterval.Start.AddDays(-(analysisInterval.TotalDays + 1)), additionalReworkingDaysFormula, calendar);
            // Ending the day before the analysis start keeps the two intervals from overlapping.
            var reworkingIntervalEnd = analysisInterval.Start.AddDays(-1);

            // If the formula pushes the start past the end, the interval collapses to that single
            // preceding day.
            if (reworkingIntervalStart > reworkingIntervalEnd)
                reworkingIntervalStart = reworkingIntervalEnd;

            return new DateRange(reworkingIntervalStart, reworkingIntervalEnd);
        }

        private DateRange ApplyFormula(DateRange dateRange, string formula, BaseCalendar calendar)
        {
            return new DateRange(ApplyFormula(dateRange.Start, formula, calendar), ApplyFormula(dateRange.End, formula, calendar));
        }

        private DateTime ApplyFormula(DateTime date, string formula, BaseCalendar calendar)
        {
            // Dates written inside a formula are parsed with the user's short date format. A null
            // provider means the current culture.
            DateTime DateTimeParseFunc(string str) => DateTime.ParseExact(str, UserCultureLocalizationHelper.ShortDateFormat, null);

            return string.IsNullOrWhiteSpace(formula)
                ? date
                : SlidingDateCalculator.CalculateSlidingDate(formula, DateTimeParseFunc, date, _ => calendar);
        }

        private static int GetPeriodDifferenceInMonths(DateTime fromDate, DateTime contractStartDate, int numberOfMonthsInPeriod)
        {
            int diffInMonths = GetMonthDifference(fromDate, contractStartDate);

            // Rounds the month difference down to a whole number of periods. The floor makes dates
            // before the contract start map to the previous period; the day-of-month adjustment is
            // already included in the month difference.
            int maxExactMultipleOfNumberOfMonths = (int)Math.Floor((double)diffInMonths / numberOfMonthsInPeriod) * numberOfMonthsInPeriod;

            return maxExactMultipleOfNumberOfMonths;
        }

        private static int GetMonthDifference(DateTime startDate, DateTime endDate)
        {
            // The difference is one less when the later date's day of month has not reached the
            // earlier one's. For example, 10 Jan against 15 Mar gives 1 - 3 - 1 = -3. With 3-month
            // periods this floors to -3, so the interval is 15 Dec to 14 Mar.
            int monthsApart = 12 * (startDate.Year - endDate.Year) + startDate.Month - endDate.Month + (startDate.Day >= endDate.Day ? 0 : -1);
            return monthsApart;
        }
    }
}
