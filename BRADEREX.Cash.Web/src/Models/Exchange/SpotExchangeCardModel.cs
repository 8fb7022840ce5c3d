/*
 * Supplies the card name and entity title for a spot exchange card with attachments, configured by
 * SpotExchangeViewModelConfigurator.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Exchange;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace BRADEREX.Cash.Web.Models.Exchange
{

    public class SpotExchangeCardModel : WithAttachemntsCardModel<SpotExchangeViewModelConfigurator>
    {
        public override string GetCardName()
        {
            // A shared card name, so spot exchanges use the common transaction card.
            return "_CommonTransactionCard";
        }

        public override string GetEntityTitle()
        {
            return BRADEREX.Cash.BL.SR.SpotExchange;
        }
    }
}
