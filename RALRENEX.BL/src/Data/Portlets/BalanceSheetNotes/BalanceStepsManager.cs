/*
 * Turns a filter's ordered date steps into consecutive date ranges and their formatted strings.
 * GetPeriods starts at the filter's ATDate and advances one step at a time with AddDate, each
 * range starting where the previous one ended and both bounds shifted back 100 ms; a final
 * open-ended range follows the last step. GetFormatedPeriods converts and formats these ranges for
 * display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using MiroLin.BL.Localization;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    public class BalanceStepsManager
    {
        internal static List<(DateTime, DateTime)> GetPeriods(
            BalanceSheetNotesFilter filter,
            bool includeEndDay = false)
        {
            // Steps are applied by their Order value, not their list position.
            List<BalanceSheetNotesDateStape> steps = filter.DateSteps.OrderBy(x => x.Order).ToList();
            DateTime atDate = DiDataLoaderHelper.ParseDateFromFilter(filter.ATDate);
            List<(DateTime, DateTime)> periods = new List<(DateTime, DateTime)>(steps.Count);
            DateTime currSecondDate = atDate;
            for(int i = 0; i < steps.Count; i++)
            {
                 atDate = currSecondDate;
                 currSecondDate = AddDate(atDate, steps[i]);
                 // Removing a day from the first end also moves the start of every later range,
                 // because each range begins at the previous end.
                 if(includeEndDay && i == 0)
                 {
                     currSecondDate = currSecondDate.AddDays(-1);
                 }
                // Example: start T and two one-month steps give (T-100ms, T+1mo-100ms),
                // (T+1mo-100ms, T+2mo-100ms), then the tail (T+2mo, MaxValue minus one day).
                periods.Add((atDate.AddMilliseconds(-100), currSecondDate.AddMilliseconds(-100)));
            }

            // The tail's start is not shifted by 100 ms, unlike the bounds of the stepped ranges.
            periods.Add((currSecondDate, DateTime.MaxValue.AddDays(-1)));
            return periods;
        }

        public static IList<(string, string)> GetFormatedPeriods(BalanceSheetNotesFilter filter)
        {
            if(filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }
            // The filter's IncludeAmortizationAtDate decides whether the first range is shortened
            // by a day.
            return GetPeriods(filter, filter.IncludeAmortizationAtDate)
                .ConvertAll(x => (
                    DateTimeHelper.FromUTCToUserDateTime(x.Item1).ToString(
                        BaseLocalizationHelper.CSharpDateFormat,
                        System.Globalization.CultureInfo.InvariantCulture),
                    DateTimeHelper.FromUTCToUserDateTime(x.Item2).ToString(
                        BaseLocalizationHelper.CSharpDateFormat,
                        System.Globalization.CultureInfo.InvariantCulture)));
        }

        protected static DateTime AddDate(DateTime atDate, BalanceSheetNotesDateStape step)
        {
            if(step == null)
            {
                throw new ArgumentNullException(nameof(step));
            }
            // The step count multiplies the unit: Week is 7, Decade 10 and Fortnight 14 days per
            // step; Quarter and Semester are 3 and 6 months.
            int opBy = step.Number;
            switch(step.Type)
            {
                case BalanceSheetDateStape.Day:
                {
                    return atDate.AddDays(opBy);
                }
                case BalanceSheetDateStape.Week:
                {
                    return atDate.AddDays(7 * opBy);
                }
                case BalanceSheetDateStape.Decade:
                {
                    return atDate.AddDays(10 * opBy);
                }
                case BalanceSheetDateStape.Fortnight:
                {
                    return atDate.AddDays(14 * opBy);
                }
                case BalanceSheetDateStape.Month:
                {
                    return atDate.AddMonths(opBy);
                }
                case BalanceSheetDateStape.Quarter:
                {
                    return atDate.AddMonths(3 * opBy);
                }
                case BalanceSheetDateStape.Semester:
                {
                    return atDate.AddMonths(6 * opBy);
                }
                case BalanceSheetDateStape.Year:
                {
                    return atDate.AddYears(opBy);
                }
                default:
                    // Any step type not listed here throws.
                    throw new NotImplementedException(step.ToString());
            }
        }

        /// <summary>
        /// Protected, so the class can only be constructed by derived types; its members are
        /// static.
        /// </summary>
        protected BalanceStepsManager()
        {
        }
    }
}
