/*
 * Sets the discount card's view name to the shared transaction card and takes its title from the
 * localized Discount resource.
 */
using RALRENEX.BL;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using System;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    using SR = RALRENEX.BL.SR;

    public class DiscountCardModel : WithAttachemntsCardModel<DiscountViewModelConfigurator>
    {
        public override String GetCardName() => "_CommonTransactionCard";

        public override String GetEntityTitle() => SR.Discount;
    }
}
