/*
 * Supplies the credit line ledger with its grid URLs: each override returns a link that
 * ControllerTools.GetControllerActionLink builds from a lambda naming a controller action. Grid
 * data, quick-filter and filter-list actions go to CreditLineReportController, and structure and
 * filter editing go to their own controllers.
 */
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace RALRENEX.Web.Models.Portlets
{
	/// <summary>
	/// Holds no state and builds each link on every call; the lambdas must compile against the
	/// action signatures, so changing an action's parameters means editing its call here.
	/// </summary>
	public class CreditLinesLedgerModel : BaseSimpleGridLedgerModel
	{
		public override string GetReloadQFUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineReportController>(x =>
				x._ReloadQF(null, null));
		}
		public override string GetReloadFiltersUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineReportController>(x =>
				x.UpdateFiltersList(0));
		}
		public override string GetReloadUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineReportController>(x =>
				x._Reload(null, null, null, 0, 0));
		}
		public override string GetItemsUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineReportController>(x =>
				x._Items(null, null, null, 0, 0));
		}
		public override string GetFilterDescriptionUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineReportController>(x =>
				x.GetFilterDescription(null, null));
		}
		public override string GetEditStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineReportStructureController>(x =>
				x.Edit(0, null));
		}
		public override string GetCreateStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineReportStructureController>(x =>
				x.Create(null));
		}
		/// <summary>
		/// Filter editing targets CreditLineFilterReportController, not CreditLineReportController.
		/// </summary>
		public override string GetEditFilterUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineFilterReportController>(x =>
				x.Edit(0, null));
		}
		public override string GetCreateFilterUrl()
		{
			return ControllerTools.GetControllerActionLink<CreditLineFilterReportController>(x =>
				x.Create(null));
		}
	}
}
