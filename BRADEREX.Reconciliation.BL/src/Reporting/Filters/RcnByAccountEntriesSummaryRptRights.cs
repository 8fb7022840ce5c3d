using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// The by account entries summary report functional rights UID:38E9A222-B41F-4A49-9564-CD485972FCD4.
    /// </summary>
    [ClassId("38E9A222-B41F-4A49-9564-CD485972FCD4")]
    public class RcnByAccountEntriesSummaryRptRights : MiroLin.Tech.BL.Security.Rights.BaseReportRights<RcnByAccountEntriesSummaryRptFilter>
    {
        /// <summary>
        /// Caption of this report's node in the rights tree, taken from the localized report title.
        /// </summary>
        public override string NodeName => SR.RecByAccountEntriesSumReportTitle;
    }
}
