/*
 * Holds one period row of a statistics grid and builds its display label with the user's short
 * date format. GetName compares only the date parts, so a start and end at two different times on
 * the same day yield a single date, and different days yield "start - end".
 */
using System;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Localization;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    /// <summary>
    /// Период статистики для грида
    /// </summary>
    public class RcnStatsByDGridPeriod : IRcnStatsByDGridPeriod
    {
        public DateTime StartDate { get; set; }
        public DateStep Step { get; set; }
        public DateTime EndDate { get; set; }
        
        public virtual string GetName()
        {
                if (!(StartDate.Date == EndDate.Date))
                    return String.Format(Cult.Inv(), "{0} - {1}", StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat), EndDate.ToString(UserCultureLocalizationHelper.ShortDateFormat));
            return StartDate.ToString(UserCultureLocalizationHelper.ShortDateFormat);
        }
    }
}
