using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions
{
    public static class TrnCalculationHelper
    {

        /// <summary>
        /// Builds (payment date, deferred date) pairs from start to end. When prepaid, the first
        /// pair sits at the start (or at minBorderForPrepaid if that begins later) and the date
        /// equal to end is left out; otherwise end is always the last date produced.
        /// </summary>
        public static IList<(DateTime, DateTime)> GetPeriodsDates(DateTime start, DateTime end, DateTime first, TrnPeriodicity periodicity, bool prepaid, bool endOfMonth, 
            TrnPaymentDeferment defer, BaseCalendar calendar, (DateTime, DateTime)? minBorderForPrepaid = null)
        {

            List<(DateTime, DateTime)> result = new List<(DateTime, DateTime)>();

            DateTime current = start;

            if (prepaid)
            {
                if (minBorderForPrepaid != null && minBorderForPrepaid.Value.Item1 > start)
                {
                    result.Add((minBorderForPrepaid.Value.Item1, minBorderForPrepaid.Value.Item2));
                }
                else
                {
                     result.Add((start, ApplyDeferment(calendar, start, defer)));
                }
            }

            // With no first date given, the schedule is anchored one month after start; the day of
            // month of this anchor drives every later date.
            first = first == default ? start.AddMonths(1) : first;

            // Ends because GetNextDate caps each result at end. A periodicity outside the four
            // known values gives zero months, which still moves forward only while prevDate is
            // before firstDate; a date that no longer moves forward (Bullet) goes to end.
            while (current < end)
            {
                DateTime next = GetNextDate(current, first, end, periodicity, endOfMonth);
                current = next > current ? next : end;

                if (!prepaid || current < end)
                {
                    result.Add((current, ApplyDeferment(calendar, current, defer)));
                }
            }


            // Sorting by date and then removing exact duplicate pairs lets a prepaid border equal
            // to a schedule date appear once.
            return result.OrderBy(x => x.Item1).Distinct().ToList();

        }


        /// <summary>
        /// Moves a date off non-working days according to defer. minBorder is honoured for
        /// backward shifts, so a backward shift never lands before it.
        /// </summary>
        public static DateTime ApplyDeferment(BaseCalendar calendar, DateTime date, TrnPaymentDeferment defer, DateTime? minBorder = null)
        {
            DateTime deferredDate = date;

            switch (defer)
            {
                case TrnPaymentDeferment.Previous:
                    deferredDate = GetClosestDay(calendar, date, _previousDayOperation);
                    if (minBorder != null && deferredDate < minBorder.Value)
                    {
                        deferredDate = minBorder.Value;
                    }
                    break;
                case TrnPaymentDeferment.Next:
                    deferredDate = GetClosestDay(calendar, date, _nextDayOperation);
                    break;
                // Next is tried first; if that would cross into the following month, the date
                // moves back instead, keeping the payment in its own month.
                case TrnPaymentDeferment.NextCurrentMonth:
                    deferredDate = GetClosestDay(calendar, date, _nextDayOperation);
                    if (deferredDate.Month != date.Month)
                    {
                        deferredDate = GetClosestDay(calendar, date, _previousDayOperation);
                        if (minBorder != null && deferredDate < minBorder.Value)
                        {
                            deferredDate = minBorder.Value;
                        }
                    }
                    break;
                case TrnPaymentDeferment.None:
                    break;
                default:
                    break;
            }

            return deferredDate;
        }
        /// <summary>
        /// Step functions for GetClosestDay: they change the day offset, not the date itself.
        /// </summary>
        private static readonly Func<int, int> _nextDayOperation = value => value += 1;
        private static readonly Func<int, int> _previousDayOperation = value => value -= 1;
        /// <summary>
        /// тут мы получаем ближайщий день - $calendar.CheckForClosestWorkingDay, работает для ближайщей будни
        ///   пример - 3 июля 2021 года – суббота, но 5-е – тоже будний (так как 4-е выходной, и НЕ было бы заменено, так как пред. день тоже выходной)
        /// </summary>
        /// <param name="date"></param>
        /// <param name="operation"></param>
        /// <param name="additionalDays"></param>
        /// <returns></returns>
        private static DateTime GetClosestDay(BaseCalendar calendar, DateTime date, Func<int, int> operation, int additionalDays = 0)
        {
            // Search stops at offset 367 in either direction, a bit more than a year. For Previous
            // the offset goes negative and never reaches the limit, so that direction stops only
            // when a working day is found. Exhausting the limit returns default(DateTime).
            while (additionalDays < 367)
            {
                // A null calendar accepts the date as it stands, so no shift happens.
                if (calendar?.CheckForClosestWorkingDay(date.AddDays(additionalDays)) ?? true)
                {
                    return date.AddDays(additionalDays);
                }
                additionalDays = operation.Invoke(additionalDays);
            }
            return default;
        }

        /// <summary>
        /// Get date of next payment.
        /// </summary>
        /// <param name="prevDate">Previous payment date.</param>
        /// <param name="firstDate">First date of payment schedule (day of month will be used in calculations).</param>
        /// <param name="endDate">End of payment schedule, no later dates will be returned.</param>
        /// <param name="periodicity"></param>
        /// <param name="endOfMonth"></param>
        /// <returns></returns>
        private static DateTime GetNextDate(DateTime prevDate, DateTime firstDate, DateTime endDate, TrnPeriodicity periodicity, bool endOfMonth)
        {
            DateTime result;

            if (prevDate < firstDate)
            {
                // The first payment is the anchor itself, or the end of its month when endOfMonth
                // is set.
                result = endOfMonth ? firstDate.ToLastDayOfMonth() : firstDate;
            }
            else
            {
                result = prevDate.AddMonths(GetMonthsInPeriod(periodicity));
                DateTime lastDayOfMonth = result.ToLastDayOfMonth();
                if (endOfMonth)
                {
                    result = lastDayOfMonth;
                }
                else if (firstDate.Day > result.Day)
                {
                    result = firstDate.Day > lastDayOfMonth.Day ? lastDayOfMonth : result.AddDays(firstDate.Day - result.Day);
                }
            }

            // Never returns a date after endDate; the final period is cut short at endDate.
            return result <= endDate ? result : endDate;
        }

        public static DateTime ToLastDayOfMonth(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }
        /// <summary>
        /// Get number of months in one payment period.
        /// </summary>
        /// <param name="periodicity">Payment periodicity.</param>
        /// <returns>Number of months in period.</returns>
        public static int GetMonthsInPeriod(this TrnPeriodicity periodicity)
        {
            // Unknown periodicity gives 0 months.
            return periodicity switch
            {
                TrnPeriodicity.Month => 1,
                TrnPeriodicity.Quarter => 3,
                TrnPeriodicity.SixMonths => 6,
                TrnPeriodicity.Year => 12,
                _ => 0
            };
        }
        /// <summary>
        /// Get number of periods in one year.
        /// </summary>
        /// <param name="periodicity">Payment periodicity.</param>
        /// <returns>Number of periods in one year.</returns>
        public static int GetPeriodsInYear(this TrnPeriodicity periodicity)
        {
            return periodicity switch
            {
                TrnPeriodicity.Month => 12,
                TrnPeriodicity.Quarter => 4,
                TrnPeriodicity.SixMonths => 2,
                TrnPeriodicity.Year => 1,
                _ => 0
            };
        }
        /// <summary>
        /// Get day count fraction factor for payment period.
        /// </summary>
        /// <param name="start">Period start.</param>
        /// <param name="end">Period end.</param>
        /// <param name="calcBasis">Calculation basis.</param>
        /// <param name="daysNum"></param>
        /// <returns></returns>
        public static (decimal factor, int calcDays, int factorDays) GetFactorData(DateTime start, DateTime end, DayCountBasis calcBasis, out int daysNum)
        {
            decimal factor = default;

            // in case of calendar basis (exact/*) we divide interest periods that cross December 31st:
            // for example if interest period is from 15.01 we add separate factors for periods 15.01-31.12 and 01.01-14.01
            if (calcBasis == DayCountBasis.Exact_Exact && start.Year != end.Year)
            {
                daysNum = 0;
                DateTime periodStart = start;

                // Each piece runs up to 1 January of the next year and is divided by that year's
                // length. Example: 1 Dec 2023 to 1 Feb 2024 gives 31/365 + 31/366.
                while (periodStart.Year < end.Year)
                {
                    DateTime periodEnd = new DateTime(periodStart.Year + 1, 1, 1);
                    int daysDiff = GetDaysBetween(periodStart, periodEnd, calcBasis);
                    daysNum += daysDiff;
                    factor += daysDiff / (decimal)GetDaysBasis(periodStart, calcBasis);
                    periodStart = periodEnd;
                }

                int lastDaysDiff = GetDaysBetween(periodStart, end, calcBasis);
                daysNum += lastDaysDiff;
                factor += lastDaysDiff / (decimal)GetDaysBasis(periodStart, calcBasis);

                return (factor, daysNum, GetDaysBasis(periodStart, calcBasis));
            }

            daysNum = GetDaysBetween(start, end, calcBasis);
            int daysBasis = GetDaysBasis(start, calcBasis);
            factor = daysNum / (decimal)daysBasis;
            return (factor, daysNum, daysBasis);
        }

        /// <summary>
        /// Get number of days between two dates depending on calculation basis.
        /// </summary>
        /// <param name="start">Period start date.</param>
        /// <param name="end">Period end date.</param>
        /// <param name="calcBasis">Days' basis of loan.</param>
        /// <returns>Days' count.</returns>
        public static int GetDaysBetween(DateTime start, DateTime end, DayCountBasis calcBasis)
        {
            bool IsLastDayOfFebruary(DateTime date)
            {
                return date.Month == 2 && date.Day == DateTime.DaysInMonth(date.Year, date.Month);
            }

            switch (calcBasis)
            {
                // 30/360-style counting: the 31st and the last day of February count as day 30,
                // and every month counts as 30 days.
                case DayCountBasis.Days30_360:
                case DayCountBasis.Days30_365:
                    // 30th to 31st of the same month counts as one day instead of zero.
                    if (start.Day == 30 && end.Day == 31 && start.Month == end.Month && start.Year == end.Year)
                    {
                        return 1;
                    }
                    // If one end is the last day of February and the other is on a day of month no
                    // earlier than it (but before the 30th), only whole months are counted.
                    // Example: 28 Feb to 28 Mar = 30 days.
                    if ((IsLastDayOfFebruary(start) && !IsLastDayOfFebruary(end) && end.Day >= start.Day && end.Day < 30) ||
                        (IsLastDayOfFebruary(end) && !IsLastDayOfFebruary(start) && start.Day >= end.Day && start.Day < 30))
                    {
                        return (end.Month - start.Month) * 30 + (end.Year - start.Year) * 360;
                    }
                    int startDay = start.Day == 31 || IsLastDayOfFebruary(start) ? 30 : start.Day;
                    return (end.Day == 31 || IsLastDayOfFebruary(end) ? 30 : end.Day) - startDay + (end.Month - start.Month) * 30 + (end.Year - start.Year) * 360;
                case DayCountBasis.Exact_360:
                case DayCountBasis.Exact_365:
                case DayCountBasis.Exact_Exact:
                    return (end - start).Days;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Get days basis (days in year) from date.
        /// </summary>
        /// <param name="start">Date from which we need to find days basis.</param>
        /// <param name="calcBasis">Calculation basis.</param>
        /// <returns>Days basis amount.</returns>
        public static int GetDaysBasis(DateTime start, DayCountBasis calcBasis)
        {
            switch (calcBasis)
            {
                case DayCountBasis.Days30_360:
                case DayCountBasis.Exact_360:
                    return 360;
                case DayCountBasis.Days30_365:
                case DayCountBasis.Exact_365:
                    return 365;
                case DayCountBasis.Exact_Exact:
                    return DateTime.IsLeapYear(start.Year) ? 366 : 365;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Calculate amount of annuity payment amortization.
        /// </summary>
        /// <param name="principal">Principal amount.</param>
        /// <param name="per">Number of paid payments.</param>
        /// <param name="nPer">Total number of payments.</param>
        /// <returns>Amount of annuity payment amortization.</returns>
        public static decimal CalcAmortization(decimal principal, int per, int nPer)
        {
            // Even split of principal over the payments left. When per equals nPer this divides by
            // zero and throws.
            return principal / (nPer - per);
        }


        /// <summary>
        /// amount is a flat sum for Amount and a percent for every other basis. Example: 2 percent
        /// of interest 150 = 3.
        /// </summary>
        public static decimal ComputeTax(TrnTaxCalculationBasis calcBasis, decimal amount, decimal principal, decimal op, decimal interest, decimal amortization)
        {
            switch (calcBasis)
            {
                case TrnTaxCalculationBasis.Amount:
                    return amount;
                case TrnTaxCalculationBasis.PercentOfInitialPrincipal:
                    return amount * principal / 100;
                case TrnTaxCalculationBasis.PercentOfOutstandingPrincipal:
                    return amount * op / 100;
                case TrnTaxCalculationBasis.PercentOfInterests:
                    return amount * interest / 100;
                case TrnTaxCalculationBasis.PercentOfAmortization:
                    return amount * amortization / 100;
                case TrnTaxCalculationBasis.PercentOfAnnuity:
                    return amount * (amortization + interest) / 100;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Get average weighted principal for payment period.
        /// </summary>
        /// <param name="periodStart">Period start date.</param>
        /// <param name="periodEnd">Period end date.</param>
        /// <param name="outstandings">Aggregate value includes all outstandings: principal, tax, interest, fee and penalty.</param>
        /// <param name="calcBasis">Calculation basis.</param>
        /// <param name="totalAwp"></param>
        /// <returns>Average weighted principal for payment period.</returns>
        public static decimal GetPeriodAWP(DateTime periodStart, DateTime periodEnd, IReadOnlyCollection<(DateTime, decimal)> outstandings, DayCountBasis calcBasis, ref decimal totalAwp)
        {
            
            // Only changes strictly inside the period split it; changes on periodStart are picked
            // up through the inserted first date.
            List<DateTime> outstandingDates =
                outstandings
                .Where(x => x.Item1 > periodStart && x.Item1 < periodEnd)
                .Select(x => x.Item1)
                .Distinct()
                .OrderBy(x => x)
                .ToList();

            outstandingDates.Insert(0, periodStart);

            decimal result = default;

            for (var i = 0; i < outstandingDates.Count; i++)
            {
                // totalAwp is a running balance carried by ref across periods, so callers must
                // pass each period in date order. Changes dated exactly on periodEnd are not added
                // here; they count in the next period.
                totalAwp += outstandings
                    .Where(x => x.Item1 == outstandingDates[i])
                    .Sum(x => x.Item2);
                int daysNum = GetDaysBetween(outstandingDates[i], i < outstandingDates.Count - 1 ? outstandingDates[i + 1] : periodEnd, calcBasis);
                // Day-weighted sum. Example over 30 days: balance 1000 for 10 days, then 400 for
                // 20 days = 18000 / 30 = 600.
                result += daysNum * totalAwp;
            }

            int periodDays = GetDaysBetween(periodStart, periodEnd, calcBasis);
            return periodDays == 0 ? 0 : result / periodDays;
        }

        /// <summary>
        /// Вычислить дату отложенного старта
        /// </summary>
        /// <param name="calendar"></param>
        /// <param name="trnStartDate">Дата начала транзакции</param>
        /// <param name="deferment">Дата отложенного старта</param>
        /// <param name="isInitialTrn">Является ли транзакция начальной</param>
        /// <returns></returns>
        public static DateTime GetDeferredStartDate(BaseCalendar calendar, DateTime trnStartDate, TrnPaymentDeferment deferment,
            bool isInitialTrn)
        {
            // For the initial transaction a backward shift may not move the start earlier than the
            // start date itself.
            return isInitialTrn ? ApplyDeferment(calendar, trnStartDate, deferment, trnStartDate)
                : ApplyDeferment(calendar, trnStartDate, deferment);
        }
    }
}
