/*
 * Extends the generic account deactivation view model for Account2Cash entities keyed by long,
 * with Account2CashDeactivationModel as the model type.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.Web.Models.Account.Deactivation;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Accounts
{
	public class Account2CashDeactivationViewModel : DeactivationExtenderViewModel<AccountDeactivationViewModel,
			Account2Cash, long, Account2CashDeactivationModel>
	{
		public override void MapToModel()
		{
		}
	}
}
