using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    /// <summary>
    /// Auto is the first member, so an unset value means detect the mode.
    /// </summary>
    public enum GridShowMode
    {
        /// <summary> (default) Try understand current type automatically </summary>
        Auto,

        /// <summary> Grid shown </summary>
        Grid,

        /// <summary> Widget show </summary>
        Widget,

        /// <summary> Grid with one item choice </summary>
        Select,

        /// <summary> Grid with many item choice </summary>
        MultiSelect,

        /// <summary> Card-property grid </summary>
        CardPropertyGrid,

        /// <summary> Detail grid </summary>
        DetailGrid,

        /// <summary> Grid for infinite scrolling </summary>
        ScrollableAllDataGrid,

        SByGrid,

        /// <summary> Without Actions, Export, Filters, used for BL Portlet Arrow Select  </summary>
        PortletLookup,

        /// <summary> Server Grouping Grid </summary>
        ServerGrouping,
        
        /// <summary> Chart widget </summary>
        ChartWidget
    }

    /// <summary>
    /// Builds view and filter parameters for a grid in a given show mode.
    /// </summary>
    public interface IColumnsConfig
    {
        /// <summary>
        /// confId selects a stored configuration; isExport marks a request made for export.
        /// </summary>
        EntityViewParameters GetPredefinedSettingsView(GridShowMode showMode, Boolean fillPredefinedSettings = true,
            String confId = null, Boolean isExport = false);

        /// <summary>
        /// viewParameters lets the filter be built against an already resolved view.
        /// </summary>
        EntityFilterParameters GetPredefinedFilter(GridShowMode showMode, Boolean fillPredefinedFilter = true,
            String confId = null, EntityViewParameters viewParameters = null);

        EntityViewParameters GetPredefinedSettingsViewForAudit(GridShowMode showMode,
            Boolean fillPredefinedSettings = true, String confId = null);

        /// <summary>
        /// Calculated columns together with their per-column configuration.
        /// </summary>
        IEnumerable<IEntityViewColumnConfig> GetAllCalcColumnsWithConfig();
    }

    #region Fabrics for Readonly Model
    /// <summary>
    /// Fills a read-only grid model from view and filter configuration.
    /// </summary>
    public interface IGridInitializer
    {
        /// <summary>
        /// Paging defaults to page 1 with pageSize -1; privateProfileId defaults to -1; preFilter
        /// conditions are extra filter parameters passed in.
        /// </summary>
        void Init(
            BaseModelContext modelContext,

            EntityViewParameters configurationView,
            EntityFilterParameters configurationFilter,

            GridShowMode showMode,

            Int32 pageNumber = 1, Int32 pageSize = -1,
            Boolean loadData = true,
            String viewId = null, String filterId = null,
            IReadOnlyCollection<MiroLin.BL.FilterParameter> preFilter = null,
            Boolean allData = false,
            Int16 groupingLevel = 0,
            String gridKey = null,
            Int64 privateProfileId = -1,
            Boolean deferredLoad = false,
            Boolean isXEyeMode = false
            );
    }
    #endregion
}
