/*
 * Card model for a cash report with attachments, configured by CashBsdReportViewModelConfigurator
 * and titled with the localized SR.CashReport string.
 */
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Models;

namespace BRADEREX.Cash.Web.Models.Reports
{
    public class CashBsdReportsCardModel : WithAttachemntsCardModel<CashBsdReportViewModelConfigurator>
    {
        public override string GetEntityTitle()
        {
            return SR.CashReport;
        }
    }

}
