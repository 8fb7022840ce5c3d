/*
 * Card model that binds the account operation type configurator and returns the fixed card name
 * "DefaultCard".
 */
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    public class AccountOperationTypeCardModel : ConfiguredCardModel<AccountOperationTypeViewModelConfigurator>
    {
        public override string GetCardName()
        {
            return "DefaultCard";
        }
    }
}
