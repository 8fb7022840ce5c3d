/*
 * Grid model for an outstanding-report portlet whose rendering switches between a chart and a tree
 * list with custom cells. All grid data, columns and paging values go straight to the base
 * constructor, and this class adds only the chart switch and an at-date string.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Portlets
{
    public class DiOutstandingTreeListWithCustomCellsModel : GridWithCustomCellsModel
    {
        public DiOutstandingTreeListWithCustomCellsModel(string entityPathSuffix,
            BaseModelContext modelContext,
            object[] data,
            IEnumerable<CustomCell> columns,
            string portletName,
            int total,
            int pageSize,
            int pageNumber) : base(entityPathSuffix, modelContext, data, columns, portletName, total, pageSize, pageNumber)
        {
        }

        public bool UseChart { get; set; }

        public string AtDate { get; set; }

        /// <summary>
        /// UseChart alone decides the partial view: true selects the chart view, false the
        /// tree-list view.
        /// </summary>
        public override  string ViewName
        {
            get
            {
                return UseChart ? "_OutstandinReportChart" : "_TreeListWithCustomCell";
            }
        }
    }
}
