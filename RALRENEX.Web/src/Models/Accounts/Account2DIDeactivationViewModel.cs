/*
 * Pairs the Account2DI extension with the account deactivation screen. Its MapToModel override has
 * an empty body, so calling it does nothing.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using BRADEREX.GeneralSetup.Web.Models.Account.Deactivation;

    using MiroLin.Web.ViewModels;

    using RALRENEX.BL.Setup.Accounts;

    public class Account2DIDeactivationViewModel
        : DeactivationExtenderViewModel<AccountDeactivationViewModel, Account2DI, long, Account2DIDeactivationModel>
    {
        public override void MapToModel()
        {
        }
    }
}
