/*
 * Carries the stats-by-date filter's chosen companies, banks, branches and BTCs as typed id lists,
 * plus the date step, on top of the base DTO built for RcnStatsDateFilterType.
 */
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate;

namespace BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet
{
    public class RcnStatsByDateFilterDto : RcnStatsByDateFilterDtoBase<RcnStatsDateFilterType>
    {
        public virtual IEnumerable<int> Companies { get; set; }

        public virtual IEnumerable<int> Banks { get; set; }

        public virtual IEnumerable<int> Branches { get; set; }

        public virtual IEnumerable<short> BTCs { get; set; }
        /// <summary>
        /// DateStep sets the step between dates. The filter model keeps it as a string produced by
        /// EnumExtensions.ToStringEnumVal.
        /// </summary>
        public virtual DateStep DateStep { get; set; }
    }
}
