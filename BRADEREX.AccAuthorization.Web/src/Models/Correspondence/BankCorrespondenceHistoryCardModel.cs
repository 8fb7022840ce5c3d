/*
 * Supplies the display title for the bank correspondence history card, which is built on the
 * attachment-capable card base with its view-model configurator.
 */
using BRADEREX.AccAuthorization.BL;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using BRADEREX.AccAuthorization.Web.Models.Correspondence;

namespace BRADEREX.AccAuthorization.Web.Models.Correspondence
{
    public class BankCorrespondenceHistoryCardModel : WithAttachemntsCardModel<BankCorrespondenceHistoryVMConfigurator>
    {
        public override string GetEntityTitle()
        {
            // The title is read from the resource class of the business layer.
            return BRADEREX.AccAuthorization.BL.SR.BankCorrespondenceHistory;
        }
    }
}
