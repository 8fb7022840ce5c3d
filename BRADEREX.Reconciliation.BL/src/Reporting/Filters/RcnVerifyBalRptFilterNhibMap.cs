/*
 * Maps the verify balances report filter through the shared single-date report filter map base.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnVerifyBalRptFilterNhibMap 
    /// </summary>
    public class RcnVerifyBalRptFilterNhibMap : SingleDateReportFilterNhibMap<RcnVerifyBalRptFilter, Account2Rec, RcnVerifyBalRptRights>
    {
        /// <summary>
        /// Table name passed to the base, distinct from the one in every other filter map here.
        /// </summary>
        public RcnVerifyBalRptFilterNhibMap()
            : base("RPT_BV_F")
        {
        }
    }
}
