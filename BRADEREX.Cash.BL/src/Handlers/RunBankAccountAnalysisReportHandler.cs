/*
 * Starts the bank statement analysis report as a report job: the base handler gets the localized
 * title, the template key and a model helper built from the caller's filter.
 */
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Cash.BL.Handlers
{
    /// <summary>
	/// Handler for starting report "Bank statement analysis report"
	/// </summary>
	[DisplayEntityName("Report_BankAccountAnalysisTitle", typeof(SR))]
	public class RunBankAccountAnalysisReportHandler : BaseReportJobHandler<BankAccountAnalysisRptFilter>
    {
        /// <inheritdoc />
        public override string ReportName
        {
            get { return SR.Report_BankAccountAnalysisTitle; }
        }

        /// <inheritdoc />
        public override string TemplateName
        {
            // The base handler uses this string as the template key, so it must match the stored
            // template's name exactly.
            get { return "BankAccountAnalysisReport"; }
        }

        /// <inheritdoc />
        public override IReportModelHelper GetReportModelHelper(BankAccountAnalysisRptFilter filter)
        {
            // Each call makes a new model helper bound to the filter passed in.
            return new BankAccountAnalysisRptModelHelper(filter);
        }
    }
}
