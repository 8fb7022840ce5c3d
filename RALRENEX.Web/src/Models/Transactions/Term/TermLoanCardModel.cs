/*
 * A card for term loan view models that renders the shared transaction card partial and uses the
 * localized term loan name as its title.
 */
using RALRENEX.BL;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public class TermLoanCardModel : WithAttachemntsCardModel<TermLoanViewModel>
    {
        public override string GetCardName()
        {
            return "_CommonTransactionCard";
        }

        public override string GetEntityTitle()
        {
            return RALRENEX.BL.SR.TermLoan;
        }
    }
}
