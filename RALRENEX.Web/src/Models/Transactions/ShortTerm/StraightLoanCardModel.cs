/*
 * Defines the card for a straight loan. It reuses the shared "_CommonTransactionCard" view, takes
 * its title from the localized straight-loan resource string, and inherits everything else from
 * the generic card base typed by the straight-loan configurator.
 */
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public class StraightLoanCardModel : WithAttachemntsCardModel<StraightLoanViewModelConfigurator>
    {
        public override string GetCardName()
        {
            return "_CommonTransactionCard";
        }
        public override string GetEntityTitle()
        {
            return RALRENEX.BL.SR.StraightLoan;
        }
    }
}
