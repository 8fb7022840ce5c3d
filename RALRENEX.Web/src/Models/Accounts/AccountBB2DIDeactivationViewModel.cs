/*
 * Pairs the bank-branch account deactivation view model with the AccountBB2DI extender entity
 * keyed by long, and adds a configurator class with an empty body that binds the same generic
 * types.
 */
using BRADEREX.GeneralSetup.Web.Models.Account;
using RALRENEX.BL.Setup.Accounts;
using MiroLin.Web.ViewModels;

namespace RALRENEX.Web.Models.Accounts
{
    public class AccountBB2DIDeactivationViewModel : DeactivationExtenderViewModel<
        BankBranchAccountDeactivationViewModel, AccountBB2DI, long, AccountBB2DIDeactivationModel>
    {
        /// <summary>
        /// This override is left empty, so it maps nothing onto the deactivation model.
        /// </summary>
        public override void MapToModel()
        {
        }
    }

    public class AccountBB2DIDeactivationViewModelConfigurator
        : DeactivationExtenderViewModelConfigurator<AccountBB2DIDeactivationViewModel, BankBranchAccountDeactivationViewModel, AccountBB2DI, long>
    {
    }
}
