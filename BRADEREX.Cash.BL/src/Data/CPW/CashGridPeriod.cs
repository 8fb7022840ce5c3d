/*
 * Describes a grid column as a start date, an end date and a step, and builds its header text.
 * GetName returns a single short date when both dates fall on one day. Otherwise it returns a
 * month, quarter, half-year or year label when the range lines up exactly with that step's
 * calendar boundaries. In every other case it falls back to "start - end" in the user's short date
 * format.
 */
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using System;

namespace BRADEREX.Cash.BL.Data.CPW
{
    public class CashGridPeriod: ICashGridPeriod
    {
        public DateTime StartDate { get; set; }
        public CashDateStep Step { get; set; }
        public DateTime EndDate { get; set; }
        public virtual string GetName()
        {
            if (StartDate.Date == EndDate.Date)
            {
                return StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat);
            }
    

            switch (Step)
            {
                // A Day step always shows only the start date, even when the range spans several
                // days.
                case CashDateStep.Day:
                    return StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat);
                case CashDateStep.Month:
                    // The range must start on the 1st and end on the last day of EndDate's month;
                    // "y" is the culture's year-month pattern.
                    if (StartDate.Day == 1)
                    {
                        if (EndDate.Day == DateTime.DaysInMonth(EndDate.Year, EndDate.Month))
                        {
                            return StartDate.ToString("y", UserCultureLocalizationHelper.GetCurrentCulture(true));
                        }
                    }
                    break;
                case CashDateStep.Quarter:
                    if (StartDate.Day == 1)
                    {
                        // Only months 1, 4, 7 and 10 pass, and the quarter number is derived from
                        // them. For example, April gives (4+2)/3 = 2, so the end must be 30 June
                        // and the label is "Q2 yyyy".
                        if ((StartDate.Month + 2) % 3 == 0)
                        {
                            var i = (StartDate.Month + 2) / 3;
                            if ((EndDate.Month == i * 3) && (EndDate.Day == DateTime.DaysInMonth(EndDate.Year, EndDate.Month)))
                            {
                                return StartDate.ToString("Q" + i.ToStringInvariant() + " yyyy");
                            }
                        }
                    }
                    break;
                case CashDateStep.SixMonths:
                    if ((StartDate.Month == 1 || StartDate.Month == 7) && StartDate.Day == 1)
                    {
                        if ((EndDate.Month == 6 || EndDate.Month == 12) && EndDate.Day == DateTime.DaysInMonth(EndDate.Year, EndDate.Month))
                        {
                            var i = StartDate.Month < 7 ? 1 : 2;
                            // The backslash escapes H, which would otherwise format the hour, so
                            // the label reads, for example, "H2 2024" for a range starting 1 July.
                            return StartDate.ToString(@"\H" + i.ToStringInvariant() + " yyyy");
                        }
                    }
                    break;
            }
            // Year is checked after the switch, so a Year step whose range does not cover 1
            // January to 31 December falls through to the date range.
            if ((Step == CashDateStep.Year) && (StartDate.Day == 1) && (StartDate.Month == 1) && (EndDate.Month == 12) && (EndDate.Day == DateTime.DaysInMonth(EndDate.Year, EndDate.Month)))
            {
                return StartDate.ToString("yyyy");
            }
            return StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat) + " - " + EndDate.ToString(UserCultureLocalizationHelper.ShortDateFormat);
        }
    }
}
