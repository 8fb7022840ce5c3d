/*
 * Supplies the URLs a simple-grid ledger uses to reach its server actions for the by-date cash
 * reconciliation statistics. Grid reloads, item loading, filter lists and filter descriptions
 * point to CashRcnStatsByDateController. Structure editing and creation point to
 * CashRcnStatsByDateStructureController. Filter editing and creation use task links keyed by the
 * CashRcnStatsByDateFilter type's full name.
 */
using System.Web;
using BRADEREX.Cash.Web.Controllers;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet
{
	public class CashRcnStatsByDateLedgerModel : BaseSimpleGridLedgerModel
	{
		/// <summary>
		/// The lambda picks the controller action that the link is built for, so each URL follows
		/// that action's controller and method.
		/// </summary>
		public override string GetReloadQFUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<CashRcnStatsByDateController>(c => c._ReloadQF(null, null));
		public override string GetReloadFiltersUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<CashRcnStatsByDateController>(c => c.UpdateFiltersList(0));
		public override string GetReloadUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<CashRcnStatsByDateController>(c => c._Reload(null, null, null, 0, 0));
		public override string GetItemsUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<CashRcnStatsByDateController>(c => c._Items(null, null, null, 0, 0));
		public override string GetFilterDescriptionUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<CashRcnStatsByDateController>(c => c.GetFilterDescription(null, null));
		
		public override string GetEditStructureUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<CashRcnStatsByDateStructureController>(c => c.Edit(0L, null));
		public override string GetCreateStructureUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetControllerActionLink<CashRcnStatsByDateStructureController>(c => c.Create(null));
		
		/// <summary>
		/// Because the key comes from typeof(...).FullName, renaming or moving the filter class
		/// changes the generated task link.
		/// </summary>
		public override string GetEditFilterUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetEditTaskLink(
				typeof(BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilter).FullName, "/");
		public override string GetCreateFilterUrl() =>
			MiroLin.Web.Controllers.Tools.ControllerTools.GetCreateTaskLink(
				typeof(BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilter).FullName, "/");
	}
}
