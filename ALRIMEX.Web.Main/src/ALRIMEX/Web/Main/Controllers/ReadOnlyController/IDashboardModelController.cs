/*
 * Supplies a grid portlet's predefined configuration by id and the list of predefined filters.
 */
namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using System.Collections.Generic;

	using MiroLin.Tech.BL.EntityProjectionSettings;
	using ALRIMEX.Web.Main.Models.DashboardModels;

	public interface IDashboardModelController
	{
		GridPortletConfigModel GetGridPortletPredefinedConfigModel(string id);

		IEnumerable<EntityFilterParameters> GetPredefinedFiltersList();
	}
}
