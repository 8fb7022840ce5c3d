/*
 * Configures the Account2Cash deactivation view model. It adds no members of its own, so all of
 * its behaviour comes from the generic base configurator.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.Web.Models.Account.Deactivation;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Accounts
{
	public class Account2CashDeactivationViewModelConfigurator : DeactivationExtenderViewModelConfigurator
			<Account2CashDeactivationViewModel, AccountDeactivationViewModel, Account2Cash, long>
	{
	}
}
