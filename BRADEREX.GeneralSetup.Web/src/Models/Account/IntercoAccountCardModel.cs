/*
 * Gives the intercompany account card its name and localized title, with
 * IntercoAccountViewModelConfigurator defining the card's fields.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class IntercoAccountCardModel : ConfiguredCardModel<IntercoAccountViewModelConfigurator>
    {
        public override string GetCardName()
        {
            return "IntercoAccountCard";
        }

        public override string GetEntityTitle()
        {
            return BL.SR.IntercoAccount;
        }
    }
}
