/*
 * Pairs the AccountB2DI extension with the bank account deactivation screen. Its MapToModel
 * override has an empty body, so calling it does nothing.
 */
namespace RALRENEX.Web.Models.Accounts
{
    using BRADEREX.GeneralSetup.Web.Models.Account;

    using MiroLin.Web.ViewModels;
    using RALRENEX.BL.Setup.Accounts;

    public class AccountB2DIDeactivationViewModel
        : DeactivationExtenderViewModel<BankAccountDeactivationViewModel, AccountB2DI, long, AccountB2DIDeactivationModel>
    {
        public override void MapToModel()
        {
        }
    }
}
