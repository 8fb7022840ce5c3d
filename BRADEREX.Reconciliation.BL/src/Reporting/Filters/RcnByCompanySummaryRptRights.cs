/*
 * Functional rights container for the by-company summary report.
 */
using BRADEREX.Reconciliation.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// The by company report functional rights UID:1545A10E-DDBA-40C3-A68A-A0162F173709.
    /// </summary>
    [ClassId("1545A10E-DDBA-40C3-A68A-A0162F173709")]
    public class RcnByCompanySummaryRptRights : MiroLin.Tech.BL.Security.Rights.BaseReportRights<RcnByCompanySummaryRptFilter>
    {
        /// <summary>
        /// Node name is the localized by-company summary title, read from SR on each access.
        /// </summary>
        public override string NodeName => SR.RecByCompanySumReportTitle;
    }
}
