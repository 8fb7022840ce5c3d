/*
 * Shows AccountBase2Cash accounts as a read-only grid and card, reusing the general-setup account
 * card configurator and AccountRights. It adds no members of its own.
 */
using System;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.Web.Models.Accounts;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.GeneralSetup.Web.Models.Account;

namespace BRADEREX.Cash.Web.Controllers
{
	/// <summary>
	/// It sits in the hidden task category with the "*" code, so it is registered without a visible
	/// category entry.
	/// </summary>
	[ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
	public class AccountBase2CashController(Lazy<IBaseGridControllerHelper<AccountBase2Cash, long>> gridControllerHelper)
		: BaseReadOnlyController<AccountBase2Cash, long, AccountBase2CashIndexModel, ConfiguredCardModel<AccountBaseViewModelConfigurator>, AccountRights>(gridControllerHelper)
	{}
}
