/*
 * Functional rights container for the verify balances report.
 */
using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// The verify balances report functional rights UID:C408DFA2-B917-4373-B94C-93FDC8D988F9.
    /// </summary>
    [ClassId("C408DFA2-B917-4373-B94C-93FDC8D988F9")]
    public class RcnVerifyBalRptRights : MiroLin.Tech.BL.Security.Rights.BaseReportRights<RcnVerifyBalRptFilter>
    {
        /// <summary>
        /// Node name is the localized verify balances report title, read from SR on each access.
        /// </summary>
        public override string NodeName => SR.RecVerifyBalReportTitle;
    }
}
