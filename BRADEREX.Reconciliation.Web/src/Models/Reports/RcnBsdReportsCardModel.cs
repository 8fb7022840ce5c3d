/*
 * Card model for reconciliation reports that uses the report configurator and takes its card title
 * from SR.ReconciliationReport.
 */
namespace BRADEREX.Reconciliation.Web.Models.Reports
{
	using BRADEREX.Reconciliation.BL.Reporting;
	using ALRIMEX.Web.Main.Controllers.AttachmentController;

	public class RcnBsdReportsCardModel : WithAttachemntsCardModel<RcnBsdReportsViewModelConfigurator>
	{
		public override string GetEntityTitle()
		{
			return SR.ReconciliationReport;
		}
	}
}
