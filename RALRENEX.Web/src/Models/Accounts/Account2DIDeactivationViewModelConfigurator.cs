/*
 * Declares, with an empty body, the configurator that binds Account2DIDeactivationViewModel to
 * AccountDeactivationViewModel, the Account2DI entity and its long key.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using BRADEREX.GeneralSetup.Web.Models.Account.Deactivation;

    using MiroLin.Web.ViewModels;

    using RALRENEX.BL.Setup.Accounts;

    public class Account2DIDeactivationViewModelConfigurator
        : DeactivationExtenderViewModelConfigurator<Account2DIDeactivationViewModel, AccountDeactivationViewModel, Account2DI, long>
    {
    }
}
