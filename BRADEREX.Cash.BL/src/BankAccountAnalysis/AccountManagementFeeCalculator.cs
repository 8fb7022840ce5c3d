/*
 * Computes account management fees and the payment dates they fall on, using periods aligned to
 * the calendar year, with months, quarters, half-years and years all counted from January. Both
 * public methods first find the last period end of the payment periodicity that lies inside the
 * date range. Calculate then counts charging periods from the start month up to that date, while
 * GetDatesOfPaymentDays steps backwards one payment period at a time, collecting each period end.
 * All helpers are static and the class holds no state.
 */
using System;
using System.Collections.Generic;

using BRADEREX.Cash.BL.Setup;

using static System.Math;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class AccountManagementFeeCalculator : IAccountManagementFeeCalculator
    {
        public decimal Calculate(DateTime fromDate, DateTime toDate, Periodicity periodicity, Periodicity paymentEndOf, decimal feeAmount)
        {
            if (toDate < fromDate)
            {
                throw new ArgumentException("To Date should be more than or equal From Date");
            }

            // The check compares the underlying enum values, so it depends on the declaration
            // order of Periodicity.
            if (paymentEndOf < periodicity)
            {
                throw new ArgumentException("PaymentEndOf should be more than or equal Periodicity");
            }

            // With no payment day inside the range, no fee is due. Example: 2021-02-15 to
            // 2021-08-10 with quarterly payments gives 2021-06-30, and monthly charging from
            // February to June then counts 5 periods.
            DateTime? lastPaymentDay = GetDateOfLastPaymentDay(fromDate, toDate, paymentEndOf);

            if (!lastPaymentDay.HasValue)
            {
                return decimal.Zero;
            }

            int numberOfPeriods = GetNumberOfPeriods(fromDate, lastPaymentDay.Value, periodicity);

            return feeAmount * numberOfPeriods;
        }

        public ISet<DateTime> GetDatesOfPaymentDays(DateTime fromDate, DateTime toDate, Periodicity paymentEndOf)
        {
            if (toDate < fromDate)
            {
                throw new ArgumentException("To Date should be more than or equal From Date");
            }

            HashSet<DateTime> result = new HashSet<DateTime>();

            DateTime? paymentDay = GetDateOfLastPaymentDay(fromDate, toDate, paymentEndOf);

            if (!paymentDay.HasValue)
            {
                return result;
            }

            int monthsInPeriod = GetNumberOfMonthsInPeriod(paymentEndOf);

            while (paymentDay >= fromDate && paymentDay <= toDate)
            {
                result.Add(paymentDay.Value);

                // Stepping back by months and then recomputing the period end keeps month ends
                // right: 2021-06-30 minus three months is 2021-03-30, which is normalised to
                // 2021-03-31.
                paymentDay = GetPeriodEndDate(paymentDay.Value.AddMonths(-monthsInPeriod), monthsInPeriod);
            }

            return result;
        }

        private static DateTime? GetDateOfLastPaymentDay(DateTime fromDate, DateTime toDate, Periodicity paymentEndOf)
        {
            int monthsInPeriod = GetNumberOfMonthsInPeriod(paymentEndOf);

            DateTime paymentDay = GetPeriodEndDate(toDate, monthsInPeriod);

            // The end of the period containing toDate is on or after it, so this loop runs at most
            // once, landing on the previous period end, which lies before that period starts.
            while (paymentDay > toDate)
            {
                paymentDay = GetPeriodEndDate(paymentDay.AddMonths(-monthsInPeriod), monthsInPeriod);
            }

            return paymentDay < fromDate ? (DateTime?)null : paymentDay;
        }

        private static int GetNumberOfPeriods(DateTime fromDate, DateTime toDate, Periodicity periodicity)
        {
            int monthsInPeriod = GetNumberOfMonthsInPeriod(periodicity);

            // Counts calendar months inclusively and ignores days: 2020-11-20 to 2021-03-31 gives
            // 12 + 3 - 11 + 1 = 5 months, which rounds up to 2 quarterly periods.
            float numberOfMonths = (toDate.Year - fromDate.Year) * 12 + toDate.Month - fromDate.Month + 1;

            return (int) Ceiling(numberOfMonths / monthsInPeriod);
        }

        private static DateTime GetPeriodEndDate(DateTime date, int monthsInPeriod)
        {
            DateTime periodStart = GetPeriodStartDate(date, monthsInPeriod);

            DateTime periodEnd = periodStart.AddMonths(monthsInPeriod);

            return periodEnd.AddDays(-1);
        }

        private static DateTime GetPeriodStartDate(DateTime date, int monthsInPeriod)
        {
            int periodNumber = GetPeriodNumber(date, monthsInPeriod);

            // Maps the period number to its first month: month 8 with six-month periods is period
            // 2, so the start month is 2 * 6 - 5 = 7.
            return new DateTime(date.Year, periodNumber * monthsInPeriod - (monthsInPeriod - 1), 1);
        }

        private static int GetPeriodNumber(DateTime date, int monthsInPeriod)
        {
            return (int) Ceiling(date.Month / (float) monthsInPeriod);
        }

        private static int GetNumberOfMonthsInPeriod(Periodicity periodicity)
        {
            switch (periodicity)
            {
                case Periodicity.Month:
                    return 1;

                case Periodicity.Quarter:
                    return 3;

                case Periodicity.SixMonths:
                    return 6;

                case Periodicity.Year:
                    return 12;
                // Any other value, including an undefined value cast to the enum, is rejected
                // here.
                default:
                    throw new ArgumentException("Unknown periodicity");
            }
        }
    }
}
