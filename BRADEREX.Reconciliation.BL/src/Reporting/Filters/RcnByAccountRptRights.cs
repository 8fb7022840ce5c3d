/*
 * Functional rights container for the by-account report, named by the localized by-account report
 * title.
 */
using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// The by account report functional rights UID:85079454-D8BF-4878-ACDB-305D3B0A955B.
    /// </summary>
    [ClassId("85079454-D8BF-4878-ACDB-305D3B0A955B")]
    public class RcnByAccountRptRights : MiroLin.Tech.BL.Security.Rights.BaseReportRights<RcnByAccountRptFilter>
    {
        /// <summary>
        /// Read from SR on each access.
        /// </summary>
        public override string NodeName => SR.RecByAccReportTitle;
    }
}
