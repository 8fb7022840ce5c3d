/*
 * Declares, with an empty body, the configurator that links AccountB2DIDeactivationViewModel with
 * BankAccountDeactivationViewModel, AccountB2DI and a long key.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using BRADEREX.GeneralSetup.Web.Models.Account;

    using MiroLin.Web.ViewModels;
    using RALRENEX.BL.Setup.Accounts;

    public class AccountB2DIDeactivationViewModelConfigurator
        : DeactivationExtenderViewModelConfigurator<AccountB2DIDeactivationViewModel, BankAccountDeactivationViewModel, AccountB2DI, long>
    {
    }
}
