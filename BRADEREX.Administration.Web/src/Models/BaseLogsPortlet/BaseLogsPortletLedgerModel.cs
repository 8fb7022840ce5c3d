/*
 * Supplies the simple-grid ledger for base logs with the URLs it calls, each built by
 * ControllerTools. Reload, quick-filter reload, filter-list update, item and filter-description
 * links go to BaseLogsController actions. Structure edit and create links go to
 * BaseLogsPortletStructureController. Filter edit and create links are task links keyed by
 * BaseLogsPortletFilter's full type name.
 */
using BRADEREX.Administration.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.SimpleGrid;
namespace BRADEREX.Administration.Web.Models.BaseLogsPortlet
{
	public class BaseLogsPortletLedgerModel : BaseSimpleGridLedgerModel
	{
		public override string GetReloadQFUrl()
		{
			// The action is named through a lambda, so renaming the controller action or changing
			// its parameters fails at compile time rather than at run time.
			return ControllerTools.GetControllerActionLink<BaseLogsController>(c => c._ReloadQF(null, null), null);
		}
		public override string GetReloadFiltersUrl()
		{
			return ControllerTools.GetControllerActionLink<BaseLogsController>(c => c.UpdateFiltersList(default(long)), null);
		}
		public override string GetReloadUrl()
		{
			return ControllerTools.GetControllerActionLink<BaseLogsController>(c => c._Reload(null, null, null, 0, 0), null);
		}
		public override string GetItemsUrl()
		{
			return ControllerTools.GetControllerActionLink<BaseLogsController>(c => c._Items(null, null, null, 0, 0), null);
		}
		public override string GetFilterDescriptionUrl()
		{
			return ControllerTools.GetControllerActionLink<BaseLogsController>(c => c.GetFilterDescription(null, null), null);
		}
		public override string GetEditStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<BaseLogsPortletStructureController>(c => c.Edit(default(long), null), null);
		}
		public override string GetCreateStructureUrl()
		{
			return ControllerTools.GetControllerActionLink<BaseLogsPortletStructureController>(c => c.Create(null), null);
		}
		public override string GetEditFilterUrl()
		{
			// This link is keyed by the filter entity's full type name, not by a controller
			// action, with "/" passed as the second argument.
			return ControllerTools.GetEditTaskLink(typeof(MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.BaseLogsPortletFilter).FullName, "/", null);
		}
		public override string GetCreateFilterUrl()
		{
			return ControllerTools.GetCreateTaskLink(typeof(MiroLin.Tech.BL.Dashboards.BaseLogsPortlet.BaseLogsPortletFilter).FullName, "/", null);
		}
	}
}
