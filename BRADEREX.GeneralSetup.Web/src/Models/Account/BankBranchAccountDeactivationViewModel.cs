/*
 * Deactivation view model for bank branch accounts keyed by long; it overrides MapToModel with an
 * empty body.
 */
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Account
{
    public class BankBranchAccountDeactivationViewModel : DeactivationMainViewModel<BankBranchAccount, long, BankBranchAccountDeactivationModel>
    {
        public override void MapToModel()
        {
        }
    }
}
