/*
 * Maps the by-account entries summary report filter to storage by passing one fixed string to the
 * shared single-date report filter map base.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByAccountEntriesSummaryRptFilterNhibMap 
    /// </summary>
    public class RcnByAccountEntriesSummaryRptFilterNhibMap : SingleDateReportFilterNhibMap<RcnByAccountEntriesSummaryRptFilter, Account2Rec, RcnByAccountEntriesSummaryRptRights>
    {
        /// <summary>
        /// The string is the table name, as RcnByAccountRptFilterNhibMap shows with its TABLE_NAME
        /// constant; each filter map here passes a different one.
        /// </summary>
        public RcnByAccountEntriesSummaryRptFilterNhibMap()
            : base("RPT_ES_F")
        {
        }
    }
}
