/*
 * Points a cash ledger grid at its balance-specific endpoints by overriding each URL getter of
 * CashLedgerModel. Grid reloads, quick-filter reloads, item loading and filter-list refresh go to
 * CashBalanceGridController. Structure editing and creation go to
 * CashBalanceGridStructureController, and filter editing and creation go to
 * CashBalanceGridFilterController. Each getter builds its link from a typed controller-action
 * expression with no extra route values.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;

using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using BRADEREX.Cash.BL.Reporting.Filters;

using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.CashGrid;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace BRADEREX.Cash.Web.Models.Balances
{
	public class CashBalanceLedgerModel : CashLedgerModel
	{
		public override string GetReloadUrl()
		{
			// The arguments inside the lambda only let the expression compile against the action's
			// signature. The action itself is what picks the link.
			return ControllerTools.GetControllerActionLink<CashBalanceGridController>(c => c._Reload(null, null, null, 0, 0), null);
		}

		public override string GetReloadQFUrl()
		{
			return ControllerTools.GetControllerActionLink<CashBalanceGridController>(c => c._ReloadQF(null, null), null);
		}

		public override string GetItemsUrl()
		{
			return ControllerTools.GetControllerActionLink<CashBalanceGridController>(c => c._Items(null, null, null, null, 0), null);
		}
		/// <summary>
		/// Structure and filter pages use their own controllers, while every other getter here
		/// targets the grid controller.
		/// </summary>
		public override string GetEditStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<CashBalanceGridStructureController>(c => c.Edit(0), null);
		}
		public override string GetCreateStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<CashBalanceGridStructureController>(c => c.Create(), null);
		}
		public override string GetEditFilterUrl()
		{
			return ControllerTools.GetControllerActionLink<CashBalanceGridFilterController>(c => c.Edit(0), null);
		}
		public override string GetCreateFilterUrl()
		{
			return ControllerTools.GetControllerActionLink<CashBalanceGridFilterController>(c => c.Create(), null);
		}
		public override string GetReloadFiltersUrl()
		{
			return ControllerTools.GetControllerActionLink<CashBalanceGridController>(c => c.UpdateFiltersList(0), null);
		}
	}
}
