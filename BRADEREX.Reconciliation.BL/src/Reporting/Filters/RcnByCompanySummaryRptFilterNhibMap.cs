/*
 * Maps the by-company summary report filter through the shared single-date report filter map base.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByCompanySummaryRptFilterNhibMap
    /// </summary>
    public class RcnByCompanySummaryRptFilterNhibMap : SingleDateReportFilterNhibMap<RcnByCompanySummaryRptFilter, Account2Rec, RcnByCompanySummaryRptRights>
    {
        /// <summary>
        /// Table name passed to the base, distinct from the one in every other filter map here.
        /// </summary>
        public RcnByCompanySummaryRptFilterNhibMap()
            : base("RPT_CS_F")
        {
        }
    }
}
