/*
 * Deactivation view model for bank accounts whose MapToModel override is empty and does not call
 * the base version.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankAccountDeactivationViewModel : DeactivationMainViewModel<BankAccount, long, BankAccountDeactivationModel>
    {
        public override void MapToModel()
        {
        }
    }
}
