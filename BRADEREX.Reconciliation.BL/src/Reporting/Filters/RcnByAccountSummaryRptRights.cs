using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// The by account summary report functional rights UID:A08BF72D-70E9-4522-8ABA-E0965B343FD2.
    /// </summary>
    [ClassId("A08BF72D-70E9-4522-8ABA-E0965B343FD2")]
    public class RcnByAccountSummaryRptRights : MiroLin.Tech.BL.Security.Rights.BaseReportRights<RcnByAccountSummaryRptFilter>
    {
        /// <summary>
        /// Caption of the by-account summary node in the rights tree.
        /// </summary>
        public override string NodeName => SR.RecByAccSumReportTitle;
    }
}
