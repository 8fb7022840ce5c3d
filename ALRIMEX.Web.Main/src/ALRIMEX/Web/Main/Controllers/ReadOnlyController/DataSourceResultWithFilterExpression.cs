/*
 * Kendo data source result that also carries a filter expression string.
 */
using Kendo.Mvc.UI;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
	class DataSourceResultWithFilterExpression: DataSourceResult
	{
		public string FilterExpression { get; set; }
	}
}
