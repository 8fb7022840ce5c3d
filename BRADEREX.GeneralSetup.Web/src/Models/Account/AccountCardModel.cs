/*
 * Supplies the account card's name and its localized title to the card framework, with
 * SimpleAccountViewModelConfigurator defining the card's fields.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class AccountCardModel : ConfiguredCardModel<SimpleAccountViewModelConfigurator>
    {
        public override string GetCardName()
        {
            return "AccountCard";
        }

        public override string GetEntityTitle()
        {
            return BL.SR.Account;
        }
    }
}
