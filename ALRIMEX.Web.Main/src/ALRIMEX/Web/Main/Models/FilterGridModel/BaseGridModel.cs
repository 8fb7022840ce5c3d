using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Web;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>
    /// What the grid, pivot and chart views read of a list: its data, its configuration and the Kendo settings built from them.
    /// The defaults describe a plain grid with no extras; index models override what they configure.
    /// </summary>
    public abstract class BaseGridModel
    {
        protected BaseGridModel(string entityPathSuffix) : this(entityPathSuffix, null)
        {
        }

        protected BaseGridModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
        {
            EntityPathSuffix = entityPathSuffix;
            ContextDependentFilters = contextDependentFilters;
        }

        /// <summary>Index models are built with (entity path suffix, context-dependent filters).</summary>
        public static BaseGridModel Instance(Type modelType, string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            => (BaseGridModel)Activator.CreateInstance(modelType, entityPathSuffix, contextDependentFilters);

        public static TModel Instance<TModel>(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters = null)
            where TModel : BaseGridModel
            => (TModel)Instance(typeof(TModel), entityPathSuffix, contextDependentFilters);

        /// <summary>The predefined settings of an index model, or null when it has none.</summary>
        public static IPredefinedSettings PredifinedInstance(Type modelType, string entityPathSuffix)
            => Instance(modelType, entityPathSuffix, null) as IPredefinedSettings;

        /// <summary>How many rows may be selected at once (appSetting GridSelectMaxCount).</summary>
        /// <summary>
        /// The conditions put on aggregated columns (a column's aggregate filter): per column, the
        /// conditions of its stored filter, which the data processing applies to the aggregate.
        /// </summary>
        public static IReadOnlyCollection<AggregateFilterParameters> GetColumnsAggregateFilters(EntityViewParameters view)
        {
            var filters = IocContainer.Get<IRepository<EntityFilterParameters, long>>();
            return view.Columns.Where(c => c.AggregateFilterId != null)
                .Select(c => new { Column = c, Filter = filters.Get(c.AggregateFilterId.Value) })
                .Where(x => x.Filter != null)
                .Select(x => new AggregateFilterParameters(x.Column.Id, x.Column.PropertyPath, new HashSet<AggregateFilterParameter>(x.Filter.Filters.Select(f =>
                    new AggregateFilterParameter(f.PropertyPath, f.Operator, f.IsNot, f.FilterPropertyValue, f.IsInOrGroup, f.OrGroupNumber, f.FilterColumnAliasForValue)))))
                .ToList();
        }

        public static int GetGridSelectMaxCount() => GetIntSetting("GridSelectMaxCount", 1000);

        /// <summary>From how many selected rows the user is warned (appSetting GridSelectWarningCount).</summary>
        public static int GetGridSelectWarningCount() => GetIntSetting("GridSelectWarningCount", 100);

        private static int GetIntSetting(string key, int defaultValue)
            => int.TryParse(ConfigurationManager.AppSettings[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public string EntityPathSuffix { get; }
        public IReadOnlyCollection<EntityFilterParameter> ContextDependentFilters { get; }

        public IReadOnlyList<object> GridData { get; set; }
        public int TotalRecordsCount { get; set; }
        public GridConfigurationModel ConfigurationModel { get; set; }
        public bool LoadUnsavedConfiguration { get; set; }
        public IDictionary<string, string> AdditionalValues { get; set; }
        public string Key { get; set; }
        public bool IsXEyeMode { get; set; }
        public bool IsEditMode { get; set; }
        public bool DeferredLoad { get; set; }
        public string ClientDetailTemplateId { get; set; }
        public QfConfiguration QfConfiguration { get; set; } = new QfConfiguration();
        public virtual ICalcFieldsConfig CalcFieldsCfgFactory => null;
        /// <summary>Loads the grid's rows; a model over entities names its data processing.</summary>
        protected virtual MiroLin.Tech.BL.Data.IDataProcessing GetDataProcessingFactory() => null;

        public virtual GridShowMode ShowMode => GridShowMode.Grid;
        public virtual int PageNumber => 1;
        public IEnumerable<int> GetGridPageSizes() => GetGridPageSizesBase();
        /// <summary>The page sizes the grid offers; models add their own default size.</summary>
        protected virtual IEnumerable<int> GetGridPageSizesBase() => new[] { 10, 20, 50, 100 };

        /// <summary>Where the grid's data comes from; models that know it (read-only models, reconciliation grids) say so, others (simple and custom grids) leave it unset.</summary>
        public virtual string GetAreaName() => null;
        public virtual string GetControllerName() => null;
        public virtual string GetActionName() => null;

        public virtual Type GetModelEntityType() => null;
        public virtual string GetModelEntityTypeTag() => GetModelEntityType()?.FullName;
        public virtual string GetStorageKey() => Key;
        public virtual long GetFilterId() => 0;
        public virtual string GetFilterName() => null;
        public virtual long GetViewSettingsId() => 0;
        public virtual string GetViewSettingsName() => null;
        public virtual EntityFilterParameters GetFilterModelForGrid() => GetParametersFilter();
        public virtual EntityFilterParameters GetParametersFilter() => null;
        public virtual EntityFilterParameters GetQuickFilter(long filterId) => null;
        public virtual EntityViewParameters GetParametersView() => null;
        public virtual GridModelDetailConfig GetDetailConfig() => null;
        public virtual IDictionary<string, object> GetHtmlAttributes() => new Dictionary<string, object>();
        public virtual bool GetColumnsWidthBestFitFlag() => false;
        public virtual bool GetFrozenColumnsAllowedFlag() => false;
        public virtual bool IsFilterableEnable(bool isForPdf) => !isForPdf;
        public virtual bool IsGridVisible() => true;
        public virtual bool IsChartVisible() => false;
        public virtual bool IsChartServerBind() => false;
        public virtual bool IsPivotGridVisible() => false;
        public virtual bool IsPivotDataHiddenForChart() => false;
        public virtual bool UsePivotGridDataForChart() => false;
        public virtual short GetServerGroupingLevel() => 0;
        public virtual string GetServerGroupingKey() => null;
        public virtual string GetServerGroupingDetailAttrs() => string.Empty;
        public virtual string GetAggregatesJson() => "[]";
        public virtual string GetGroupAggregatesJson() => "[]";
        public virtual string GetAxisesData() => "null";
        public virtual string GetCustomActionsAfterDataBound() => string.Empty;
        public virtual string GetPivotCellTemplate() => null;
        public virtual string GetPivotColumnTemplate(bool isRow) => null;
        public virtual string GetPivotDimensionsJson() => "{}";

        public virtual void BindIdColumnDynamic(GridColumnFactory<object> col) { }
        public virtual void BindColumnsDynamic(GridColumnFactory<dynamic> col) { }
        public virtual void BindHiddenAggregateColumnsDynamic(GridColumnFactory<dynamic> col) { }
        public virtual void ConfigureViewCommandDynamic(GridColumnFactory<dynamic> columnFactory) { }
        public virtual void ConfigureEditCommandDynamic(GridColumnFactory<dynamic> columnFactory) { }
        public virtual void ConfigureDeleteCommandDynamic(GridColumnFactory<dynamic> columnFactory) { }
        public virtual void ConfigureToolbarDynamic(GridToolBarCommandFactory<dynamic> gridToolBarCommandFactory) { }
        public virtual void ConfigureSelectableDynamic(GridSelectionSettingsBuilder builder) { }
        public virtual void AddDataKeysDynamic(DataSourceModelDescriptorFactory<object> col) { }
        public virtual void AddDataKeysDynamicForChart(DataSourceModelDescriptorFactory<object> col) { }
        public virtual void ConfigureGroupingDynamic(DataSourceGroupDescriptorFactory<object> grouping) { }
        public virtual void ConfigureChartGroupingDynamic(DataSourceGroupDescriptorFactory<object> grouping) { }
        public virtual void ConfigureFilterDynamic(DataSourceFilterDescriptorFactory<object> filtering) { }
        public virtual void ConfigureSortDynamic(DataSourceSortDescriptorFactory<object> sorting) { }
        public virtual void ConfigureAggregatesDynamic(DataSourceAggregateDescriptorFactory<object> aggregates) { }
        public virtual void AddClientEventsHandlers(GridEventBuilder configurator) { }
        public virtual void AddDataSourceEventsHandlers(DataSourceEventBuilder configurator) { }
        public virtual void ConfigureLegend(ChartLegendBuilder configurator) { }
        public virtual void ConfigureChartCategoryDynamic(ChartCategoryAxisBuilder<object> category) { }
        public virtual void ConfigureChartSeriesDynamic(ChartSeriesFactory<object> series) { }
        public virtual void ConfigureChartValueDynamic(ChartValueAxisFactory<object> value) { }
        public virtual void ConfigureChartXAxisDynamic(ChartValueAxisFactory<dynamic> value) { }
        public virtual void ConfigureChartYAxisDynamic(ChartValueAxisFactory<dynamic> value) { }
        public virtual void BindPivotColumnDynamic(PivotDataSourceColumnFactory columns) { }
        public virtual void BindPivotRowDynamic(PivotDataSourceRowFactory rows) { }
        public virtual void BindPivotMeasureDynamic(PivotDataSourceMeasureBuilder measures) { }
        public virtual void BindPivotCubeDimensionsDynamic(PivotAjaxDataSourceSchemaCubeDimensionFactory<object> dimensions) { }
        public virtual void BindPivotCubeMeasureDynamic(PivotAjaxDataSourceSchemaCubeMeasureFactory<object> measures) { }

        /// <summary>A cell value as the server renders it: dates in the user's date (or date-time) format, numbers in the current culture, HTML-encoded.</summary>
        protected virtual string FormatGridValueServer(object value, PropertyPathInfo propertyPathInfo)
        {
            string text;
            switch (value)
            {
                case null:
                    return string.Empty;
                case DateTime date:
                    var withTime = propertyPathInfo is null || MappingConventionChecks.IsDateWithTime(propertyPathInfo.PropertyEntityType, propertyPathInfo.PropertyName);
                    text = date.ToString(withTime ? BaseLocalizationHelper.CSharpDateTimeFormat : BaseLocalizationHelper.CSharpDateFormat, CultureInfo.CurrentCulture);
                    break;
                case IFormattable formattable:
                    text = formattable.ToString(null, CultureInfo.CurrentCulture);
                    break;
                default:
                    text = value.ToString();
                    break;
            }
            return HttpUtility.HtmlEncode(text);
        }

        protected Lazy<BaseGridModelHelper> Helper { get; } = new Lazy<BaseGridModelHelper>(() => new BaseGridModelHelper());

        /// <summary>The date format of the grid's date cells; null: the user's short date (with time where the property has it).</summary>
        protected virtual string GetDateFormatServer() => null;

        /// <summary>Client template of a value of the given type, in the user's formats (see BaseGridModelHelper).</summary>
        protected string GetValueClientTemplateStr(string content, Type propertyType, Type entityType, string propertyName, ViewColumnModifier modifier) =>
            Helper.Value.GetValueClientTemplateStr(content, propertyType, entityType, propertyName, modifier, ShowMode, GetDateFormatServer());

        /// <summary>The data-bool attribute of a cell of a boolean property (its value true or false), which the page shows as a check mark; empty otherwise.</summary>
        public static string GetHTMLDataBoolAttribute(Type propertyType, string value) =>
            (Nullable.GetUnderlyingType(propertyType ?? typeof(string)) ?? propertyType) == typeof(bool) && bool.TryParse(value, out var b)
                ? "data-bool='" + (b ? "true" : "false") + "' " : string.Empty;

        /// <summary>A cell: the value, as a link to the entity's card when there is one, then its icons.</summary>
        protected virtual string GetGridColumnTemplate(Type type, string value, string linkToEntity = null, string linkDataAttr = null, string cellClass = null, string icons = null, string title = null)
        {
            var underlying = Nullable.GetUnderlyingType(type ?? typeof(string)) ?? type ?? typeof(string);
            var numeric = underlying.IsPrimitive && underlying != typeof(bool) && underlying != typeof(char) || underlying == typeof(decimal);
            var cls = ((numeric ? "numeric-cell " : string.Empty) + (cellClass ?? string.Empty)).Trim();
            var titleAttr = string.IsNullOrEmpty(title) ? string.Empty : " title='" + HttpUtility.HtmlAttributeEncode(title) + "'";
            var cell = string.IsNullOrEmpty(linkToEntity)
                ? "<span class='" + cls + "'" + titleAttr + ">" + value + "</span>"
                : "<a class='card-link " + cls + "' data-card-link='" + linkToEntity + "' " + (linkDataAttr ?? string.Empty) + titleAttr + ">" + value + "</a>";
            return cell + (icons ?? string.Empty);
        }
    }
}
