/*
 * Loads one grid group's data from a Kendo request, filter and view ids, and a grouping level and
 * key.
 */
namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

	using System.Web.Mvc;

	using Kendo.Mvc.UI;

	public interface ILoadGroupingGrid
	{
		ActionResult LoadGroupingGrid([DataSourceRequest]DataSourceRequest request, GridConfigurationModel gridConfigModel, string filterId, string viewId, short groupingLevel, string groupingKey);
	}
}
