namespace BRADEREX.Reconciliation.Web.Models.Setup.Account2RecModels
{
	using BRADEREX.Reconciliation.BL.Setup;
	using MiroLin.Web.ViewModels;
	using System.Linq.Expressions;

	/// <summary>
	/// Account2Rec deactivation view-model configurator.
	/// </summary>
	public class Account2RecDeactivationViewModelConfigurator : DeactivationExtenderViewModelConfigurator
		<Account2RecDeactivationViewModel, GeneralSetup.Web.Models.Account.Deactivation.AccountDeactivationViewModel, Account2Rec, long>
	{
	}
}
