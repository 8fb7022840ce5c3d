/*
 * Attachment-capable card model for BSD reports, configured by
 * AccAuthBsdReportsViewModelConfigurator, whose title is the localized
 * BankSignatureDelegationReport string.
 */
using BRADEREX.AccAuthorization.BL.Reporting;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace BRADEREX.AccAuthorization.Web.Models.Reports
{
	public class AccAuthBsdReportsCardModel : WithAttachemntsCardModel<AccAuthBsdReportsViewModelConfigurator>
	{
		public override string GetEntityTitle()
			=> ALRIMEX.Web.Main.SR.BankSignatureDelegationReport;
	}
}
