/*
 * Ledger model for the actual/forecast balance grid. Each override returns a link to a specific
 * controller action. Grid reload, quick-filter reload, item loading and filter-list refresh go to
 * AFBalanceGridController. Structure create and edit go to AFBalanceGridStructureController, and
 * filter create and edit go to AFBalanceGridFilterController. Changing an action's signature means
 * updating the matching expression here.
 */
using BRADEREX.Cash.Web.Controllers;
using MiroLin.Web.Controllers.Tools;

namespace BRADEREX.Cash.Web.Models.ActualForecastBalances
{
	public class AFBalanceLedgerModel : CashGrid.CashLedgerModel
	{
		public override string GetReloadUrl()
		{
			return ControllerTools.GetControllerActionLink<AFBalanceGridController>(c => c._Reload(null, null, null, 0, 0));
		}

		public override string GetReloadQFUrl()
		{
			return ControllerTools.GetControllerActionLink<AFBalanceGridController>(c => c._ReloadQF(null, null));
		}

		public override string GetItemsUrl()
		{
			return ControllerTools.GetControllerActionLink<AFBalanceGridController>(c => c._Items(null, null, null, null, 0));
		}

		public override string GetEditStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<AFBalanceGridStructureController>(c => c.Edit(0));
		}

		public override string GetCreateStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<AFBalanceGridStructureController>(c => c.Create());
		}

		public override string GetEditFilterUrl()
		{
			return ControllerTools.GetControllerActionLink<AFBalanceGridFilterController>(c => c.Edit(0));
		}

		public override string GetCreateFilterUrl()
		{
			return ControllerTools.GetControllerActionLink<AFBalanceGridFilterController>(c => c.Create());
		}

		public override string GetReloadFiltersUrl()
		{
			// The filter-list refresh is served by the grid controller, not by the filter
			// controller that handles create and edit.
			return ControllerTools.GetControllerActionLink<AFBalanceGridController>(c => c.UpdateFiltersList(0));
		}
	}
}
