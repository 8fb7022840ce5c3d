/*
 * Generic card model for account view models; GetCardName always returns the fixed name
 * "CommonAccountCard".
 */
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class CommonAccountCardModel<TSimpleAccountViewModel> : ConfiguredCardModel<TSimpleAccountViewModel>
    {
        public override string GetCardName()
        {
            return "CommonAccountCard";
        }
    }
}
