/*
 * Prepares and holds the state of a read-only grid or chart over TEntity for one request. Init
 * takes the passed view and filter settings, falls back to predefined ones, merges filters, may
 * switch to server grouping, loads chart or grid data and builds a storage key. Lazy fields supply
 * the calc-field config and data processing on first use, and the constructor pre-fills display
 * settings for calculated fields. The remaining overrides read the state Init stored to feed Kendo
 * grid setup: ids, codes, flags, selection and data-source fields, so most of them dereference
 * TaskConfigurationView or TaskConfigurationFilter and need Init to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent;
using NHibernate.Envers;
using MiroLin.Tools;
using MiroLin.BL.Filtering;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        #region private fields

        /// <summary>
        /// Set only at the very end of Init, so when Init returns early before loading, this keeps
        /// its prior value (empty on a first call) and GetStorageKey returns that.
        /// </summary>
        private string _localStorageKey = string.Empty;
        /// <summary>
        /// Compared in Init with the view's grouping count to decide on server grouping, and handed
        /// back out through GetBaseValues.
        /// </summary>
        private short _groupingLevel;
        /// <summary>
        /// Computed in Init once the view is final, from the view's sortings resolved against
        /// EntityType.
        /// </summary>
        private IReadOnlyCollection<SortParameterInfo> _sortings;
        /// <summary>
        /// Null means not yet computed; the IsEntityViewModel getter fills it on first read.
        /// </summary>
        private bool? _isEntityViewModel;
        /// <summary>
        /// Neither lazy factory runs in the constructor; each runs on the first read of its
        /// property.
        /// </summary>
        private readonly Lazy<ICalcFieldsConfig> _calcFieldsConfig;
        private readonly Lazy<IDataProcessing> _dataProcessing; 
        private Type _entityType;

        #endregion

        #region protected section

        /// <summary>
        /// _modelContext, _task_configuration_view, _task_configuration_filter, _showMode, _pageNumber доступны всем наследникам
        /// </summary>
        protected BaseModelContext MModelContext { get; private set; }
        protected internal EntityViewParameters TaskConfigurationView { get; set; }
        protected internal EntityFilterParameters TaskConfigurationFilter { get; set; }
        /// <summary>
        /// In the shown code this is set only through SetContextFilter, which Init calls only when
        /// it gets a non-null preFilter.
        /// </summary>
        protected internal IReadOnlyCollection<FilterParameter> ContextFilter { get; protected set; }

        /// <summary>
        /// Derived types may override this to reshape the incoming filter; the base stores it
        /// unchanged.
        /// </summary>
        protected virtual void SetContextFilter(IReadOnlyCollection<FilterParameter> attemptedContextFilter)
        {
            ContextFilter = attemptedContextFilter;
        }

        /// <summary>
        /// The helper is built from HttpContext.Current on first access, so it must first be read
        /// while a request is in progress.
        /// </summary>
        protected Lazy<UrlHelper> UrlHelper { get; set; }

        /// <summary>
        /// Сущность является моделью представления?
        /// </summary>
        protected bool IsEntityViewModel
        {
            get
            {
                // The reflection check runs once and its result is cached; after the setter
                // assigns a value, the getter returns that value and skips the check.
                return _isEntityViewModel ?? (_isEntityViewModel = typeof(TEntity).IsGenericInterfaceImplementation(typeof(IViewModel<>))).Value;
            }
            set { _isEntityViewModel = value; }
        }

        protected ICalcFieldsConfig CalcFieldsConfig
        {
            get { return _calcFieldsConfig.Value; }
        }

        protected IDataProcessing DataProcessing
        {
            get { return _dataProcessing.Value; } 
        }

        #endregion



        #region overrides

        public string ViewSettingsName
        {
            // Reads the view set by Init; before Init the property is null and this throws.
            get { return TaskConfigurationView.Code; }
        }
        public string FilterName
        {
            get { return TaskConfigurationFilter.Code; }
        }

        private GridShowMode _showMode;
        /// <summary>
        /// Can differ from the showMode passed to Init, because Init switches to ServerGrouping
        /// when grouping levels remain.
        /// </summary>
        public override GridShowMode ShowMode { get { return _showMode; } }
        public void SetShowMode(GridShowMode mode)
        {
            _showMode = mode;
        }

        private int _pageNumber = 1;
        /// <summary>
        /// Starts at 1, and Init resets it to 1 whenever it switches to server grouping.
        /// </summary>
        public override int PageNumber { get { return _pageNumber; } }
        #endregion

        /// <summary>
        /// Filled in the constructor with calc-field display settings; Dictionary.Add throws if the
        /// factory yields the same path twice.
        /// </summary>
        readonly IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customDisplaySettings =
            new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>();

        public string Tag { get; set; } = "";

        /// <summary>
        /// Cache for fasted objects access
        /// </summary>
        private readonly Dictionary<PropertyPathInfo, ColumnLink> _linkToEntityCache = new Dictionary<PropertyPathInfo, ColumnLink>();

        readonly private List<string> _customActionsOnAfterDataBound = new List<string>();

        /// <summary>
        /// FillCalcFieldsCustomDisplaySettings calls GetCalcFieldsConfigFactory directly, so that
        /// factory runs once here and again when CalcFieldsConfig is first read.
        /// </summary>
        public BaseReadOnlyModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
            _calcFieldsConfig = new Lazy<ICalcFieldsConfig>(GetCalcFieldsConfigFactory);
            _dataProcessing = new Lazy<IDataProcessing>(GetDataProcessingFactory);
            FillCalcFieldsCustomDisplaySettings();

            UrlHelper = new Lazy<UrlHelper>(() => new UrlHelper(HttpContext.Current.Request.RequestContext));
        }

        /// <summary>
        /// Lookup order, first hit wins: for calculated paths, the calc config of the property's
        /// real entity type keyed by the simplified path; then this model's own map; then the
        /// predefined settings keyed by property type. A null path throws.
        /// </summary>
        protected bool TryGetCustomDisplaySettings(PropertyPathInfo ppi,
            out EntityViewColumnCustomDisplaySettings displaySettings)
        {
            if (ppi is null)
            {
                throw new ArgumentNullException("ppi");
            }

            if (ppi.IsCalculated)
            {
                var calcCustomSettings = GetCalcFieldConfig(ppi.PropertyRealEntityType).GetCustomDisplaySettingsForCalcProperties();
                var simplePpi = GetSimpleCalcColumnPPI(ppi);
                if (calcCustomSettings.ContainsKey((PropertyPathInfo)simplePpi))
                {
                    displaySettings = calcCustomSettings[(PropertyPathInfo)simplePpi];
                    return true;
                }
            }
            
            if (_customDisplaySettings.ContainsKey(ppi))
            {
                displaySettings = _customDisplaySettings[ppi];
                return true;
            }
            if (_predefinedDisplaySettingsbyType.ContainsKey(ppi.PropertyType))
            {
                displaySettings = _predefinedDisplaySettingsbyType[ppi.PropertyType];
                return true;
            }

            displaySettings = null;
            return false;
        }

        /// <summary>
        /// When the factory yields null, nothing is added and the map stays empty.
        /// </summary>
        private void FillCalcFieldsCustomDisplaySettings()
        {
            var calcCustomFactory = GetCalcFieldsConfigFactory();
            if (calcCustomFactory == null)
            {
                return;
            }

            foreach (var kvp in calcCustomFactory.GetCustomDisplaySettingsForCalcProperties())
            {
                _customDisplaySettings.Add(kvp);
            }
        }

        /// <summary>
        /// Calls the virtual GetEntityType on every access; the base version caches its result in
        /// _entityType.
        /// </summary>
        protected Type EntityType => GetEntityType();

        readonly private Dictionary<Type, ICalcFieldsConfig> _type2calcFieldCache = new Dictionary<Type, ICalcFieldsConfig>();

        /// <summary>
        /// For a plain entity this returns TEntity. For a view model it returns the underlying
        /// business type only when the view model derives from it; otherwise TEntity is kept.
        /// Example: a view model class deriving from Order resolves to Order. The result is cached
        /// after the first call.
        /// </summary>
        protected virtual Type GetEntityType()
        {
            if (_entityType != null)
            {
                return _entityType;
            }

            _entityType = typeof(TEntity);
            if (!ViewModelHelper.IsViewModel(_entityType))
            {
                return _entityType;
            }

            var entityTypeFromViewModel = _entityType.GetBusinessEntityTypeFromViewModel();
            if (_entityType.IsSubclassOf(entityTypeFromViewModel))
            {
                _entityType = entityTypeFromViewModel;
            }

            return _entityType;
        }

        public override Type GetModelEntityType()
        {
            return EntityType;
        }

        public override string GetModelEntityTypeTag()
        {
            // Dots become underscores, e.g. "A.B.Order" gives "A_B_Order"; the data-key methods
            // append "_Id" to this tag.
            return EntityType.FullName.Replace('.', '_');
        }

        /// <summary>
        /// Устанавливает режим редактирования для чеков селекта в swat'овском гриде, чтобы проверки селектов не показали невыбора элемента. Должно быть вызвано до Init
        /// </summary>
        /// <param name="isEditMode"></param>
        public void SetEditModeForSelection(bool isEditMode)
        {
            IsEditMode = isEditMode;
        }

        /// <summary>
        /// Only view columns with a blank caption are changed, so captions already set in the view
        /// are kept. A match is always present for First, because the filter above kept only calc
        /// columns that appear in the view.
        /// </summary>
        private void AddLocalizationForCalcFields()
        {
            var calcColumns = GetAllCalcColumns()
                .Where(x => TaskConfigurationView.Columns.Any(c => c.GetPropertyPathInfo() == x.GetPropertyPathInfo() && string.IsNullOrWhiteSpace(c.Caption)))
                .ToList();

            if (calcColumns.Count == 0)
            {
                return;
            }

            foreach (var calcColumn in calcColumns)
            {
                string p;
                // The localized caption is written onto the matching view column, with "->"
                // separators shown as ".".
                TaskConfigurationView.Columns.First(x => x.GetPropertyPathInfo() == calcColumn.GetPropertyPathInfo()).Caption =
                    LocalizationHelper
                        .GetPropertyCaption(calcColumn.GetPropertyPathInfo(), out p, true, 1, calcColumn.Caption)
                        .Replace("->", ".");
            }
        }

        /// <summary>
        /// Init model with new configuration
        /// </summary>
        public void Init(
            BaseModelContext modelContext,
            EntityViewParameters configurationView,
            EntityFilterParameters configurationFilter,
            GridShowMode showMode,
            int pageNumber = 1,
            int pageSize = -1,
            bool loadData = true,
            string viewId = null,
            string filterId = null,
            IReadOnlyCollection<FilterParameter> preFilter = null,
            bool allData = false,
            short groupingLevel = 0,
            string gridKey = null,
            long privateProfileId = -1,
            bool deferredLoad = false,
            bool isXEyeMode = false)
        {
            // A null gridKey gets a fresh GUID; a non-null gridKey also marks the configuration as
            // temporary below.
            Key = gridKey ?? Guid.NewGuid().ToString();
            DeferredLoad = deferredLoad;
            IsXEyeMode = isXEyeMode;

            MModelContext = modelContext;
            _showMode = showMode;
            _pageNumber = pageNumber;

            _groupingLevel = groupingLevel;

            var mapperHelper = IocContainer.Get<IMapperHelper>();

            // When the mapper's result is null, the predefined view chosen by showMode and viewId
            // is used instead.
            var viewForConfiguration = mapperHelper.GlobalMapper.Map<EntityViewParameters, EntityViewParameters>(configurationView);

            // сначала определяем совместимость предопределённых представления/фильтра с имеющимися
            TaskConfigurationView = viewForConfiguration ?? GetPredefinedSettingsView(showMode, true, viewId);

            // Must run after TaskConfigurationView is assigned, because it edits that view's
            // columns.
            AddLocalizationForCalcFields();

            // если передана величина страницы, устанавливаем её явно
            if (pageSize >= 0)
            {
                // The default of -1 keeps the view's own page size; any value of 0 or more
                // replaces it.
                TaskConfigurationView.PageSize = pageSize;
            }

            // Example: with two groupings, levels 0 and 1 switch to ServerGrouping on page 1,
            // while level 2 keeps the requested mode and shows the rows.
            if (TaskConfigurationView.ServerGrouping && _groupingLevel < TaskConfigurationView.Groupings.Count)
            {
                _showMode = GridShowMode.ServerGrouping;
                _pageNumber = 1;
            }

            // Uses the showMode argument, not _showMode, so a switch to server grouping does not
            // change which predefined filter is picked.
            var filterPredef = GetPredefinedFilter(showMode, true, filterId, TaskConfigurationView);


            var filterForConfiguration = mapperHelper.GlobalMapper.Map<EntityFilterParameters, EntityFilterParameters>(configurationFilter);

            TaskConfigurationFilter = GetFilterParams(filterPredef, filterForConfiguration, filterId);

            // With a grid key the ids come from the strings; long.Parse throws a FormatException
            // when a given viewId or filterId is not numeric.
            if (gridKey != null)
            {
                IsTempConfiguration = true;
                if (TaskConfigurationFilter != null && filterId != null)
                {
                    TaskConfigurationFilter.Id = long.Parse(filterId);
                }

                if (TaskConfigurationView != null && viewId != null)
                {
                    TaskConfigurationView.Id = long.Parse(viewId);
                }
            }

            // A null preFilter leaves ContextFilter as it was.
            if (preFilter != null)
            {
                SetContextFilter(preFilter);
            }

            _sortings = TaskConfigurationView.GetSortingsInfo(EntityType);

            CheckConfigurationViewColumnsAndGroups();

            // && binds tighter than ||, so this returns when loadData is false and no chart is
            // shown, or in XEye mode. Example: loadData false with a shown chart still loads chart
            // data.
            if (!loadData && TaskConfigurationView.Plot?.ChartDisplayType != ChartDisplayType.Show ||
                IsXEyeMode)
            {
                return;
            }

            bool? oldPagingSettings = null;
            // Tests the showMode argument. For these modes, or for allData, paging and forever
            // scroll are turned off while data loads; only PagingDisabled is restored afterwards,
            // so ForeverScroll stays false.
            if (showMode == GridShowMode.CardPropertyGrid || showMode == GridShowMode.SByGrid || allData)
            {
                oldPagingSettings = TaskConfigurationView.PagingDisabled;
                // Скроллинг только средствами API
                TaskConfigurationView.PagingDisabled = true;
                TaskConfigurationView.ForeverScroll = false;
            }

            if (TaskConfigurationView.Plot?.ChartDisplayType == ChartDisplayType.Show)
            {
                LoadChartData();
            }
            else
            {
                LoadGridData();
            }

            if (oldPagingSettings != null)
            {
                TaskConfigurationView.PagingDisabled = oldPagingSettings.Value;
            }

            // Example: area "admin", controller "orders", entity Order, view id 5, profile -1
            // gives "ADMIN_ORDERS_ORDER_5_-1".
            _localStorageKey = string.Join("_", new[]
            {
                MModelContext.AreaName,
                MModelContext.ControllerName,
                EntityType.Name,
                TaskConfigurationView.Id.ToStringInvariant(),
                privateProfileId.ToStringInvariant()
            }).ToUpperInvariant();
        }

        /// <summary>
        /// A configuration filter is merged with the predefined one through MergeFilters; without
        /// one the predefined filter is used alone. A numeric filterId overrides the Id, while a
        /// null or non-numeric one is ignored.
        /// </summary>
        static EntityFilterParameters GetFilterParams(EntityFilterParameters predefinedFilter, EntityFilterParameters configurationFilter,
                                                            string filterId)
        {
            var fltParams = configurationFilter?.MergeFilters(predefinedFilter) ?? predefinedFilter;

            if (long.TryParse(filterId, out var id))
            {
                fltParams.Id = id;
            }

            return fltParams;
        }

        /// <summary>
        /// Captures the current state, including the effective ShowMode (possibly ServerGrouping),
        /// with -1 for page size and true for loading data.
        /// </summary>
        public EntireGridModel GetBaseValues()
        {
            return new EntireGridModel(
                MModelContext,
                TaskConfigurationView,
                TaskConfigurationFilter,
                ShowMode,
                PageNumber,
                -1,
                true,
                TaskConfigurationView?.Id.ToStringInvariant(),
                TaskConfigurationFilter?.Id.ToStringInvariant(),
                ContextFilter,
                _groupingLevel,
                IsXEyeMode);
        }

        /// <summary>
        /// In Widget mode without frozen columns this is always false; in every other case the
        /// view's own setting is returned.
        /// </summary>
        public override bool GetColumnsWidthBestFitFlag()
        {
            if (ShowMode != GridShowMode.Widget || TaskConfigurationView.Columns.Any(x => x.IsFrozenColumn))
            {
                return TaskConfigurationView.ColumnsWidthBestFit;
            }

            return false;
        }

        /// <summary>
        /// Same rule as the best-fit flag: false for a widget without frozen columns, otherwise the
        /// view's setting.
        /// </summary>
        public override bool GetFrozenColumnsAllowedFlag()
        {
            if (ShowMode != GridShowMode.Widget || TaskConfigurationView.Columns.Any(x => x.IsFrozenColumn))
            {
                return TaskConfigurationView.AllowFrozenColumns;
            }

            return false;
        }

        public override long GetFilterId()
        {
            return TaskConfigurationFilter.Id;
        }

        public override long GetViewSettingsId()
        {
            return TaskConfigurationView.Id;
        }

        public override string GetFilterName()
        {
            return TaskConfigurationFilter.Code;
        }

        public override string GetViewSettingsName()
        {
            return TaskConfigurationView.Code;
        }

        public override string GetStorageKey()
        {
            return _localStorageKey;
        }

        /// <summary>
        /// Filtering is allowed only in Grid, Select and MultiSelect modes, never for PDF output
        /// and never while the view groups on the server.
        /// </summary>
        public override bool IsFilterableEnable(bool isForPdf)
        {
            //при serverGrouping фильтры отключаем до выхода следующего релиза kendo ui
            return (ShowMode == GridShowMode.Grid || ShowMode == GridShowMode.Select ||
                   ShowMode == GridShowMode.MultiSelect)
                   && !isForPdf && !TaskConfigurationView.ServerGrouping;
        }
        public override EntityViewParameters GetParametersView()
        {
            return TaskConfigurationView;
        }
        public override EntityFilterParameters GetParametersFilter()
        {
            return TaskConfigurationFilter;
        }

        public override EntityFilterParameters GetFilterModelForGrid()
        {
            // When no filter targets a calculated column and none is XEye-only, the stored filter
            // is returned as is.
            if (TaskConfigurationFilter.Filters.All(f => f.CalcColumnPropPath.IsNullOrEmpty() && !f.IsForXEyeMode))
            {
                return TaskConfigurationFilter;
            }
            
            var filter = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<EntityFilterParameters>(TaskConfigurationFilter);
            // XEye-only filters are removed, and the edits below are made on the mapper's result
            // rather than through TaskConfigurationFilter.
            filter.Filters = filter.Filters.Where(f => !f.IsForXEyeMode).ToHashSet();

            // For each distinct calc path, the first filter set on the main calc property's field
            // name is renamed to the full calc path's field name, so the grid binds it to the
            // calculated column.
            var calcFiltersPpis = filter.Filters.Where(f => !f.CalcColumnPropPath.IsNullOrEmpty()).Select(f => f.CalcColumnPropPath).Distinct();
            foreach (var strCalcFilterPpi in calcFiltersPpis.AsReadOnlyCollection())
            {
                var calcFilterPpi = new PropertyPathInfo(strCalcFilterPpi);
                var mainPpiAsField = calcFilterPpi.MainCalcProperty.PropertyPath_AsFieldName;
                var filterForCalc = filter.Filters.FirstOrDefault(f => f.PropertyPath == mainPpiAsField);
                if (filterForCalc != null)
                {
                    filterForCalc.PropertyPath = calcFilterPpi.PropertyPath_AsFieldName;
                }
            }

            return filter;
        }

        public override void ConfigureSelectableDynamic(GridSelectionSettingsBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            // Row selection is enabled only in the Select, MultiSelect and PortletLookup modes.
            builder.Enabled(_showMode == GridShowMode.Select || _showMode == GridShowMode.MultiSelect ||
                            _showMode == GridShowMode.PortletLookup);
        }

        // Обязательное поле с id, по нему идёт селект. Лучше, если это будет поле базовой таблицы
        public override void AddDataKeysDynamic(DataSourceModelDescriptorFactory<object> col)
        {
            if (col == null)
            {
                throw new ArgumentNullException("col");
            }

            // The data-source id is "<entity tag>_Id", which must match the id field of the loaded
            // rows.
            col.Id(GetModelEntityTypeTag() + "_Id");

            foreach (var column in TaskConfigurationView.Columns.OrderBy(x => x.Order))
            {
                var ppi = column.GetPropertyPathInfo();

                // DateTime and DateTime? columns are always declared. Any other column is skipped
                // if it is calculated, an enum, or the mode is not Grid. Example: in Select mode
                // only date columns get typed fields.
                if ((ppi.IsCalculated ||    //It is not supported for calculated columns
                       _showMode != GridShowMode.Grid
                       || ppi.PropertyType.IsEnumExt()) //В случае enum Kendo путается и выдаёт ошибку парсинга
                       && ppi.PropertyType != typeof(DateTime)
                       && ppi.PropertyType != typeof(DateTime?))
                {
                    continue;
                }

                col.Field(column.GetColumnName(), column.GetColumnType());
            }
        }

        /// <summary>
        /// Enum types are declared as string; every other type passes through unchanged.
        /// </summary>
        private static Type GetKendoFieldType(Type originalType)
        {
            if (!originalType.IsEnumExt())
            {
                return originalType;
            }

            // The Kendo does not support Enum as strongly typed columns.
            return typeof(string);
        }

        // Обязательное поле с id, по нему идёт селект. Лучше, если это будет поле базовой таблицы
        public override void AddDataKeysDynamicForChart(DataSourceModelDescriptorFactory<object> col)
        {
            if (col == null)
            {
                throw new ArgumentNullException("col");
            }

            col.Id(this.GetModelEntityTypeTag() + "_Id");

            // Without a category axis only the id field is declared.
            if (TaskConfigurationView.Plot?.CategoryAxis == null)
            {
                return;
            }

            // Category and series axis fields go through GetKendoFieldType, so enum axes are
            // declared as strings.
            col.Field(TaskConfigurationView.CategoryAxisColumn().GetColumnName(),
                GetKendoFieldType(TaskConfigurationView.CategoryAxisColumn().GetColumnType()));
            if (TaskConfigurationView.Plot.SeriesAxis != null)
            {
                col.Field(TaskConfigurationView.SeriaAxisColumn().GetColumnName(),
                    GetKendoFieldType(TaskConfigurationView.SeriaAxisColumn().GetColumnType()));
            }

            foreach (var chart in TaskConfigurationView.Plot.Charts)
            {
                Type columnType;
                // A value field takes the aggregate's return type when one is defined for it, and
                // otherwise the type of the value property.
                if (FilterAggregateReturnType.TryGetAggregateReturnType(chart.Aggregate, out var aggregateReturnType))
                {
                    columnType = aggregateReturnType;
                }
                else
                {
                    columnType = chart.ValueAxis_Info.PropertyType;
                }

                col.Field(this.GetValuePathName(chart.ValueAxis_Info, chart.Aggregate), columnType);
            }
        }
    }
}
