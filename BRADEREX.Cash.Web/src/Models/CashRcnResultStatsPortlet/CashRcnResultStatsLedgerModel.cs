/*
 * Supplies the URLs a simple grid ledger for reconciliation result statistics uses, by overriding
 * the URL getters of BaseSimpleGridLedgerModel. ControllerTools builds each grid link from a
 * lambda that names an action method, so renaming an action or changing its parameter count breaks
 * compilation here. Structure links point at a separate structure controller, while filter links
 * are task links keyed by the filter type's full name.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.SimpleGrid;
namespace BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet {
	public class CashRcnResultStatsLedgerModel: BaseSimpleGridLedgerModel {
		public override string GetReloadQFUrl() {
			// The default arguments only fill the action's parameter list so the lambda compiles;
			// _ReloadQF takes two, while _Reload and _Items take five.
			return ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.CashRcnResultStatsController>(c => c._ReloadQF(default, default));
		}
		public override string GetReloadFiltersUrl() {
			return ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.CashRcnResultStatsController>(c => c.UpdateFiltersList(default));
		}
		public override string GetReloadUrl() {
			return ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.CashRcnResultStatsController>(c => c._Reload(default, default, default, default, default));
		}
		public override string GetItemsUrl() {
			return ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.CashRcnResultStatsController>(c => c._Items(default, default, default, default, default));
		}
		public override string GetFilterDescriptionUrl() {
			return ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.CashRcnResultStatsController>(c => c.GetFilterDescription(default, default));
		}
		public override string GetEditStructureUrl() {
			// Structure editing and creation use CashRcnResultStatsStructureController rather than
			// the grid controller.
			return ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.CashRcnResultStatsStructureController>(c => c.Edit(default, default));
		}
		public override string GetCreateStructureUrl() {
			return ControllerTools.GetControllerActionLink<BRADEREX.Cash.Web.Controllers.CashRcnResultStatsStructureController>(c => c.Create(default));
		}
		public override string GetEditFilterUrl() {
			// Because the key is typeof(...).FullName, renaming or moving CashRcnResultStatsFilter
			// changes the link produced here.
			return ControllerTools.GetEditTaskLink(typeof(CashRcnResultStatsFilter).FullName, "/");
		}
		public override string GetCreateFilterUrl() {
			// Uses the same type-name key as the edit link, so both links change together.
			return ControllerTools.GetCreateTaskLink(typeof(CashRcnResultStatsFilter).FullName, "/");
		}
	}
}
