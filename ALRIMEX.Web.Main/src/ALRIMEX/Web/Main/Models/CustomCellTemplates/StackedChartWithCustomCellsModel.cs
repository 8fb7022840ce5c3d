/*
 * Grid model for a portlet that can render as a stacked chart.
 */
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	public class StackedChartWithCustomCellsModel : GridWithCustomCellsModel
	{
		public StackedChartWithCustomCellsModel(string entityPathSuffix, BaseModelContext modelContext, object[] data, IEnumerable<CustomCell> columns, string portletName, int total, int pageSize, int pageNumber)
			: base(entityPathSuffix, modelContext, data, columns, portletName, total, pageSize, pageNumber)
		{
		}

		public bool IsChartRequired { get; set; }

		public string AtDate { get; set; }

		public override string ViewName
		{
			// Without IsChartRequired, the base grid view is used.
			get { return IsChartRequired ? "_StackedChartWithCustomCells" : base.ViewName; }
		}
	}
}
