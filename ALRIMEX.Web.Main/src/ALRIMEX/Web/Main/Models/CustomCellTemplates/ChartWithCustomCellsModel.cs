/*
 * Same custom-cell grid model, rendered by the chart partial view instead of the grid one. All
 * data, paging, column and routing handling comes from GridWithCustomCellsModel.
 */
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public class ChartWithCustomCellsModel : GridWithCustomCellsModel
    {
        public ChartWithCustomCellsModel(string entityPathSuffix, BaseModelContext modelContext, object[] data,
            IEnumerable<CustomCell> columns, string portletName, int total, int pageSize, int pageNumber)
            : base(entityPathSuffix, modelContext, data, columns, portletName, total, pageSize, pageNumber)
        {
        }

        public override string ViewName
        {
            get { return "_ChartWithCustomCells"; }
        }
    }
}
