using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
    /// <summary>
    /// Модель индекса портлета сводки сверки вархамного контроля с кастомными ячейками
    /// </summary>
    public class RecSummaryTreeListWithCustomCellsModel : GridWithCustomCellsModel
    {
        /// <summary>
        /// Инициализация экземпляра <see cref="RecSummaryTreeListWithCustomCellsModel"/>
        /// </summary>
        public RecSummaryTreeListWithCustomCellsModel(string entityPathSuffix, BaseModelContext modelContext, object[] data, IEnumerable<CustomCell> columns, string portletName, int total, int pageSize, int pageNumber)
            : base(entityPathSuffix, modelContext, data, columns, portletName, total, pageSize, pageNumber)
        {
        }

        /// <summary>
        /// Имя представления для рендеринга
        /// </summary>
        public override string ViewName
        {
            // This view name must match the partial view that renders the tree list with custom
            // cells.
            get { return "_RecSummaryTreeListWithCustomCell"; }
        }
    }
}
