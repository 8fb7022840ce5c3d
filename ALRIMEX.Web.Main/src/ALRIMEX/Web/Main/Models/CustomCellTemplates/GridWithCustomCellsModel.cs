/*
 * Grid model that carries custom-cell columns and a portlet name alongside the paged data from
 * BaseSimpleGridModel. It reports the controller, area and action names from the model context,
 * and its view name selects the custom-cell grid partial.
 */
using System;
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>
    /// Value not supposed to be passed with data to js. It is used only to initiate controller
    /// </summary>
    public class GridWithCustomCellsModel : BaseSimpleGridModel
    {
        public GridWithCustomCellsModel(string entityPathSuffix, BaseModelContext modelContext, object[] data,
            IEnumerable<CustomCell> columns, string portletName, int total, int pageSize, int pageNumber) 
            : base(entityPathSuffix, data, total, pageSize, pageNumber)
        {
            ModelContext = modelContext;
            Columns = columns;
            PortletName = portletName;
        }

        public IEnumerable<CustomCell> Columns { get; }

        public string PortletName { get; }

        /// <summary>
        /// Supplies the routing names; it must be non-null before GetControllerName, GetAreaName or
        /// GetActionName is called.
        /// </summary>
        protected BaseModelContext ModelContext { get; }


        public override string ViewName
        {
            get { return "_GridWithCustomCells"; }
        }

        /// <summary>
        /// An empty Guid means no id yet. GetGridId creates one on the first call and returns the
        /// same id afterwards for this instance.
        /// </summary>
        private Guid _gridId;

        public override string GetGridId()
        {
            if (_gridId == default(Guid))
            {
                _gridId = Guid.NewGuid();
            }

            return _gridId.ToString();
        }

        public override string GetControllerName()
        {
            return ModelContext.ControllerName;
        }

        public override string GetAreaName() => ModelContext.AreaName;

        public override string GetActionName() => ModelContext.ActionName;
    }
}
