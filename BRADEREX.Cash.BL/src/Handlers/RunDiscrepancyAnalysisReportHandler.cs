/*
 * Starts the discrepancy analysis report as a report job: the base handler gets the localized
 * title, the template key and a model helper built from the caller's filter.
 */
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Cash.BL.Handlers
{
    /// <summary>
	/// Handler for starting Discrepancy analysis report
	/// </summary>
	[DisplayEntityName("Report_DiscrepancyAnalysisTitle", typeof(SR))]
	public class RunDiscrepancyAnalysisReportHandler : BaseReportJobHandler<DiscrepancyAnalysisRptFilter>
    {
        /// <inheritdoc />
        public override string ReportName
        {
            get { return SR.Report_DiscrepancyAnalysisTitle; }
        }

        /// <inheritdoc />
        public override string TemplateName
        {
            // The base handler uses this key as written, so it must match the stored template's
            // name character for character.
            get { return "DiscrepansyAnalysisReport"; }
        }

        /// <inheritdoc />
        public override IReportModelHelper GetReportModelHelper(DiscrepancyAnalysisRptFilter filter)
        {
            // Each call makes a new model helper for that filter.
            return new DiscrepancyAnalysisRptModelHelper(filter);
        }
    }
}
