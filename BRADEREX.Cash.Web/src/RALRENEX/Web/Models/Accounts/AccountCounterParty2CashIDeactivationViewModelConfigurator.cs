/*
 * Supplies the configurator for the AccountCounterParty2Cash deactivation extender view model.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using BRADEREX.Cash.BL.Setup.Accounts;
    using BRADEREX.GeneralSetup.Web.Models.Account;
    using MiroLin.Web.ViewModels;

    /// <summary>
    /// Adds no members; its generic arguments alone choose the view models, entity and long key.
    /// </summary>
    public class AccountCounterParty2CashIDeactivationViewModelConfigurator
        : DeactivationExtenderViewModelConfigurator<AccountCounterParty2CashIDeactivationViewModel,
            CounterPartyAccountDeactivationViewModel, AccountCounterParty2Cash, long>
    {
    }
}
