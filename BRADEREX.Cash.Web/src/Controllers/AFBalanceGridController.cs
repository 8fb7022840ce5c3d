/*
 * Serves the actual/forecast balance analysis grid by passing a lazy filter helper and a lazy
 * filter-settings repository to BaseCashGridController, closed over the quick-filter, ledger and
 * grid model types, with no members of its own.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.ActualForecastBalances;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
	/// <summary>
	/// The task code "AF_BALANCE_GRID" is also used as the settings suffix by the filter and
	/// structure card controllers.
	/// </summary>
	[DisplayEntityName("AFBalanceAnalysisGrid", typeof(SR))]
	[ControllerTaskCategory(typeof(BL.Modularity.PortletCategoryCash), EntityUsage.AllPossible, false, null, "AF_BALANCE_GRID", 7)]
	public class AFBalanceGridController(
		Lazy<IBaseFilterControllerHelper<CashFlow, long, CashGridFilter, AFBalanceQFModel>> filterControllerHelper,
		Lazy<IEntityProjectionSettingsRepository<CashGridFilter>> filterRepo)
		: BaseCashGridController<AFBalanceQFModel, AFBalanceLedgerModel, AFBalanceGridModel>(filterControllerHelper, filterRepo)
	{}
}
