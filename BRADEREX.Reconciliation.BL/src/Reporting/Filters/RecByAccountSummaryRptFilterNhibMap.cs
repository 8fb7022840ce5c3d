/*
 * Maps the by-account summary report filter through the shared single-date report filter map base.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RecByAccountSummaryRptFilterNhibMap 
    /// </summary>
    public class RecByAccountSummaryRptFilterNhibMap : SingleDateReportFilterNhibMap<RcnByAccountSummaryRptFilter, Account2Rec, RcnByAccountSummaryRptRights>
    {
        /// <summary>
        /// Table name passed to the base, distinct from the one in every other filter map here.
        /// </summary>
        public RecByAccountSummaryRptFilterNhibMap()
            : base("RPT_AS_F")
        {
        }
    }
}
