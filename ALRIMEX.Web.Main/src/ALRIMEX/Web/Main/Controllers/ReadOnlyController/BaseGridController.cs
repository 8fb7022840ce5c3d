using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Filtering;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web.Logging;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using MiroLin.Web;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.TaskModel;
using ElementId = MiroLin.Web.ViewModelConfiguration.ComponentBuilders.Html.ElementId;
using FilterGridHelper = ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers.FilterHelper;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    /// <summary>
    /// Grid controller: the filter controller fixed to grid filter parameters, with the grid model
    /// that lays out, filters and loads the entities.
    /// </summary>
    public class BaseGridController<TEntity, TId, TModel, TFRContainer>
        : BaseFilterController<TEntity, TId, EntityFilterParameters, GridFilterModel, TFRContainer>,
            IContextDependentController, IStartTaskInFilterMode, IAfterImport, IControllerWithLayouts, ILoadWidgetController
        where TEntity : class, IEntity<TId>
        where TId : IEquatable<TId>
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights
    {
        private const string FilterGridPanelView = "~/Views/FilterGrid/_FilterGridPanel.cshtml";

        public BaseGridController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper)
            : base(new Lazy<IBaseFilterControllerHelper<TEntity, TId, EntityFilterParameters, GridFilterModel>>(() => gridControllerHelper.Value))
        {
        }

        protected IBaseGridControllerHelper<TEntity, TId> GridControllerHelper => (IBaseGridControllerHelper<TEntity, TId>)FilterHelper;

        /// <summary>Filters of the menu entry the controller was opened from.</summary>
        public IReadOnlyCollection<EntityFilterParameter> ContextDependentFilters { get; private set; }

        public void SetContextDependentFilters(IReadOnlyCollection<EntityFilterParameter> filters) => ContextDependentFilters = filters;

        /// <summary>The page opens with the filter only; rows load once the user applies it.</summary>
        protected virtual bool StartTaskInFilterMode() => false;

        public bool StartInFilterMode() => StartTaskInFilterMode();

        public void AfterImportFromJson(ImportContext importContext) => OnAfterImportFromJson(importContext);

        /// <summary>Runs after settings of this entity were imported from JSON.</summary>
        protected virtual void OnAfterImportFromJson(ImportContext importContext)
        {
        }

        /// <summary>Last changes to a filter the user saves, before it is stored.</summary>
        protected virtual void ExecuteFilterBeforeSave(GridFilterModel filterModel)
        {
        }

        /// <summary>The form (view model configurator) of the entity's layout settings; an entity with settings of its own names its form.</summary>
        protected virtual Type EntityViewParametersType => typeof(EntitySpecificViewParametersVmConfigurator<EntityViewParameters>);

        /// <summary>The layout settings as the entity's own settings model; an entity with settings of its own wraps them.</summary>
        protected virtual EntityViewParameters GetEntityViewParameters(EntityViewParameters pars) => pars;

        protected BaseModelContext GetModelContext() =>
            new BaseModelContext(GetUrlPrefix(), ControllerArea, ControllerName, RouteData?.Values["action"] as string);

        protected TModel CreateGridModel() => BaseGridModel.Instance<TModel>(SavedConfigSuffix, ContextDependentFilters);

        #region Index and configuration pages

        [MiroLin.Web.Controllers.MenuEntry]
        [ReadOnlyContext]
        [ActionTypeActivityLog(ActionType.Open)]
        public virtual ActionResult Index(string filterId, string viewId, GridShowMode showMode = GridShowMode.Auto, int page = 1, int pageSize = -1, string filterValue = null,
            string filterPropertyPath = null, string filterOperator = null, bool filterEncoded = false, GridFilterModel filterModel = null, string filter = null)
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl());
            InitializeScriptsForIndex();

            var value = filterEncoded && filterValue != null ? Uri.UnescapeDataString(filterValue) : filterValue;
            var filters = GetIndexFilterParameters(value, filterPropertyPath, filterOperator, filterModel, viewId)
                .Select(f => (FilterParameter)f).Where(f => f != null).ToList();

            var gridModel = GetGridConfiguration(showMode, filterId, viewId, page, pageSize, !StartTaskInFilterMode(), filters);
            // the address's filters kept under the grid's key, which its rows' read (_List) sends
            if (filters.Count > 0)
                TempFilterStore.StoreModel(gridModel, gridModel.Key);
            if (!string.IsNullOrEmpty(filter))
                gridModel.GetParametersFilter()?.Filters.UnionWith(ConfigurationFilterItem.ParseKendoFilter(filter, gridModel.GetParametersView())
                    .Select(f => (EntityFilterParameter)f).Where(f => f != null));

            return View(FilterGridPanelView, CreateTaskModel(gridModel));
        }

        /// <summary>The filters the index page opens with: the one given by property path and value, then the filter model's.</summary>
        protected virtual IReadOnlyList<ConfigurationFilterItem> GetIndexFilterParameters(string filterValue, string filterPropertyPath, string filterOperator,
            GridFilterModel filterModel, string viewId = null)
        {
            var res = new List<ConfigurationFilterItem>();
            if (!string.IsNullOrEmpty(filterPropertyPath) && filterValue != null)
                res.Add(GridControllerHelper.GetIndexFilterParameter(filterValue, filterPropertyPath, filterOperator));
            if (filterModel?.Filters != null)
                res.AddRange(filterModel.Filters);
            return res;
        }

        [ReadOnlyContext]
        public virtual ActionResult Configuration(string filterId, string viewId, GridShowMode showMode = GridShowMode.Auto,
            ConfigurationMode configMode = ConfigurationMode.Both, bool showGridInLayoutConfiguration = false)
        {
            InitializeScriptsForIndex();
            var gridModel = GetGridConfiguration(showMode, filterId, viewId, loadData: showGridInLayoutConfiguration);
            long.TryParse(filterId, out var configFilterId);
            var configuration = new GridConfigurationModel();
            if (configMode != ConfigurationMode.Layout)
                configuration.FilterModel = GetFilterModel(configFilterId);
            if (configMode != ConfigurationMode.Filter)
            {
                var layoutHelper = new LayoutHelper();
                layoutHelper.Init(gridModel.GetParametersView(), EntityType, gridModel.GetAllCalcColumnsWithConfig());
                configuration.LayoutModel = GridControllerHelper.ShortenLayoutModelForJson(layoutHelper.GetConfigurationModel(ControllerContext));
            }

            var model = CreateTaskModel(gridModel);
            model.ConfigurationModel = configuration;
            model.ShowGridInLayoutConfiguration = showGridInLayoutConfiguration;
            return View(FilterGridPanelView, model);
        }

        private FilterGridTaskModel CreateTaskModel(TModel gridModel)
        {
            var model = new FilterGridTaskModel(ControllerContext, typeof(TEntity), null)
            {
                GridModel = gridModel,
                FiltersList = GetFilterList(gridModel.GetFilterId()),
                LayoutsList = GetLayoutList(gridModel.GetViewSettingsId()),
                LayoutName = gridModel.GetViewSettingsName(),
                FilterExpressionString = FilterExpressionString(gridModel.GetFilterId()),
                UserActionsModel = GetUserActionsModel(),
                RelatedLinks = GetRelatedLinks()
            };
            // each entry of the filters' and layouts' drop-downs opens the list with it, as the menu's do: a filter with its view, a view with the grid's filter
            foreach (var item in model.FiltersList)
                item.GridUrl = new System.Web.Routing.RouteValueDictionary { { "Action", "Index" }, { "filterId", item.TaskId }, { "viewId", item.RefTaskId } };
            foreach (var item in model.LayoutsList)
                item.GridUrl = new System.Web.Routing.RouteValueDictionary { { "Action", "Index" }, { "filterId", gridModel.GetFilterId() }, { "viewId", item.TaskId } };
            return model;
        }

        /// <summary>
        /// Configuring and saving filters: the configuration panel's buttons, by the ids the client finds them by
        /// (Html.ElementId), each on the action it runs: opening the configuration, applying the filter (also on each
        /// change), saving it (also as a new one, as a filter, as a condition or an alert: their cards, for the grid's
        /// class), cancelling the save as, deleting the filter and closing the panel.
        /// </summary>
        protected virtual void FillConfigurationActions(UserActionsModel model)
        {
            // Each on this grid's own route (its area and controller), but saving as a condition or an alert (their cards).
            UserActionDescriptor Add(Expression<Func<ActionResult>> action, string htmlId, Func<string> text, ButtonType buttonType = ButtonType.Tetriary)
            {
                var descriptor = model.AddToolBarAction(action, ActionSelectionType.Configuration, toolbarButtonType: buttonType, permitDuplicate: true)
                    .SetSubGroupName(() => MiroLin.Web.SR.Configuration).SetActionHtmlId(htmlId).SetDisplayText(text);
                if (descriptor != null)
                    descriptor.ControllerRouteValues = new System.Web.Routing.RouteValueDictionary { { "area", ControllerArea }, { "controller", ControllerName } };
                return descriptor;
            }

            Add(() => Configuration(null, null, GridShowMode.Auto, ConfigurationMode.Both, false), ElementId.action_config_editor_open, () => MiroLin.Web.SR.Configuration);
            Add(() => NoAction(), ElementId.action_config_editor_auto_apply, () => MiroLin.Web.SR.AutoApply).SetTitleText(() => MiroLin.Web.SR.AutoApplyHelp);
            Add(() => NoAction(), ElementId.action_config_editor_apply, () => MiroLin.Web.SR.Apply, ButtonType.Primary);
            Add(() => SaveFilterConfiguration(null), ElementId.action_config_editor_save, () => MiroLin.Web.SR.Save, ButtonType.Primary);
            Add(() => SaveFilterConfiguration(null), ElementId.action_config_editor_saveas, () => MiroLin.Web.SR.SaveAs);
            Add(() => SaveFilterConfiguration(null), ElementId.action_config_editor_saveas_filter, () => MiroLin.Tech.BL.SR.Filter);
            var classId = "classId=" + (ClassesByIdRegistry.TryFindIdByTypeWithInheritance(EntityType, out var id) ? id.ToString() : null);
            foreach (var (htmlId, text, entityType, urlParams) in new (string, Func<string>, Type, string)[]
            {
                (ElementId.action_config_editor_saveas_condition, () => MiroLin.Tech.BL.SR.FilterTypeCondition, typeof(EntityCondition), classId),
                (ElementId.action_config_editor_saveas_alert, () => MiroLin.Tech.BL.SR.Alert, typeof(MiroLin.Tech.BL.Alerts.AlertDefinition), classId + "&isSaveAsAlertMode=true")
            })
            {
                var action = Add(() => NoAction(), htmlId, text).SetUrl("Create").SetUrlParams(urlParams);
                if (action != null)
                    action.ControllerRouteValues = RoutingHelper.GetControllerRouteValues(entityType);
            }
            Add(() => NoAction(), ElementId.action_config_editor_cancel_saveas, () => MiroLin.Web.SR.Cancel);
            Add(() => DeleteFilterConfiguration(0), ElementId.action_config_editor_delete, () => MiroLin.Web.SR.Delete)
                .SetDialogChoosing(true, true).SetDialogText(() => MiroLin.Web.SR.AreYouSureYouWantToDelete);
            Add(() => NoAction(), ElementId.action_config_editor_close, () => MiroLin.Web.SR.Close);
        }

        #endregion

        #region Grid data

        /// <summary>
        /// The grid model of the controller's entity, with the saved (or predefined) view and filter
        /// and the extra filters; with loadData it holds the page of rows.
        /// </summary>
        [NonAction]
        public TModel GetGridConfiguration(GridShowMode showMode, string filterId, string viewId = null, int page = 1, int pageSize = -1, bool loadData = true,
            List<FilterParameter> filters = null, bool useIdFilter = false)
        {
            if (useIdFilter && !string.IsNullOrEmpty(Request?.Params["ids"]))
            {
                var ids = Request.Params["ids"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => (TId)Convert.ChangeType(s, typeof(TId), System.Globalization.CultureInfo.InvariantCulture));
                (filters = filters ?? new List<FilterParameter>()).Add(GridControllerHelper.GetIdsFilterParameter(ids));
            }

            var model = CreateGridModel();
            model.Init(GetModelContext(), GridControllerHelper.LoadTaskSettingsView(viewId), GridControllerHelper.LoadTaskSettingsFilter(filterId), showMode,
                page, pageSize, loadData, viewId, filterId, filters, privateProfileId: GetCurrentUserPersonalProfileId(), deferredLoad: _loadDataAfterDocumentReady);
            return model;
        }

        private bool _loadDataAfterDocumentReady;

        /// <summary>The grids of this controller read their rows once the page is ready (DeferredLoad), not with the page.</summary>
        protected void LoadDataAfterDocumentReady() => _loadDataAfterDocumentReady = true;

        /// <summary>
        /// One page of rows for the grid, as the Kendo data source reads it (its page, sorts and column filters), narrowed by the
        /// filters the page was opened with (kept under the grid's key); the pivot grid names its view ViewSettingsId.
        /// </summary>
        [ReadOnlyContext]
        public virtual ContentResult _List([DataSourceRequest] DataSourceRequest request, string filterId, string viewId) =>
            GetGridRows(request, filterId, viewId ?? Request?.Params["ViewSettingsId"], GridShowMode.Grid,
                (Request?.Params["key"] is string key ? TempFilterStore.GetModel(key)?.PreFilter?.ToList() : null) ?? new List<FilterParameter>());

        /// <summary>Rows of a grid whose configuration is not saved: as _List, narrowed by the posted configuration's filters.</summary>
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Post)]
        [ReadOnlyContext]
        public virtual ContentResult _ListUnsaved([DataSourceRequest] DataSourceRequest request, int page, int pageSize, GridConfigurationModel gridConfigModel,
            short groupingLevel = 0, string filterId = null) =>
            GetGridRows(request, filterId, Request?.Params["viewId"], GridShowMode.Grid,
                gridConfigModel?.FilterModel?.Filters?.Select(f => (FilterParameter)f).Where(f => f != null).ToList() ?? new List<FilterParameter>());

        /// <summary>
        /// Rows of the lookup grid (the entities to pick from): as _List, narrowed by the dependant fields' filters and the
        /// presenter's pre-filters, and to the given ids when the client sends them; all rows with takeAll.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ReadOnlyContext]
        public virtual ContentResult _ListLookup([DataSourceRequest] DataSourceRequest request, string filterId, string viewId, ConfigurationFilterItem[] dependantFilters,
            string preFiltersJSON, TId[] ids, string lookupPropertyPath, bool isEditMode = false, bool takeAll = false)
        {
            var filters = GridControllerHelper.GetPreFilters(dependantFilters, preFiltersJSON).Select(f => (FilterParameter)f).Where(f => f != null).ToList();
            if (ids?.Length > 0)
                filters.Add(GridControllerHelper.GetIdsFilterParameter(ids));
            return GetGridRows(request, filterId, viewId, GridShowMode.Select, filters, takeAll);
        }

        private ContentResult GetGridRows(DataSourceRequest request, string filterId, string viewId, GridShowMode showMode, List<FilterParameter> filters, bool takeAll = false)
        {
            var model = CreateGridModel();
            var view = GridControllerHelper.LoadTaskSettingsView(viewId) ?? model.GetPredefinedSettingsView(showMode, true, viewId);
            // The rows answer the layout's chart too (_Chart reads them): a layout showing its chart alone loads them as one showing both.
            if (view.Plot?.ChartDisplayType == ChartDisplayType.Show)
                view.Plot.ChartDisplayType = ChartDisplayType.All;
            if (request?.Sorts?.Count > 0)
                new SortingParametersHelper(EntityType, view).SetKendoSortingItems(request.Sorts);
            if (request?.Filters?.Count > 0)
            {
                var items = new List<ConfigurationFilterItem>();
                var calcColumns = view.Columns.Where(c => !c.IsMappedColumn && c.GetPropertyPathInfo().IsCalculated).ToList();
                foreach (var descriptor in request.Filters)
                    ConfigurationFilterItem.KendoFilterDescriptorToConfigurationFilterItems(descriptor, items, calcColumns, view.Columns.ToList());
                filters.AddRange(items.Select(f => (FilterParameter)f).Where(f => f != null));
            }
            model.Init(GetModelContext(), view, GridControllerHelper.LoadTaskSettingsFilter(filterId), showMode, request?.Page ?? 1, takeAll ? -1 : request?.PageSize ?? -1,
                true, viewId, filterId, filters, allData: takeAll, privateProfileId: GetCurrentUserPersonalProfileId());
            return GetSecureJsonResult(new { Data = model.GridData.Select(r => GridRow(r, view)), Total = model.TotalRecordsCount });
        }

        /// <summary>
        /// Rows of the grid in the given mode narrowed by the filters (and to the selected ids); all rows in the scrollable
        /// all-data mode. History and the total are read as the grid's are.
        /// </summary>
        protected ContentResult GetEntitiesForGrid(DataSourceRequest request, string filterId, string viewId, GridShowMode showMode, bool forceGridTotal = false,
            TId[] selectedIds = null, ConfigurationFilterItem[] filters = null, bool? isHistory = null, bool readEtrViaAssociatedSetups = false)
        {
            var list = (filters ?? new ConfigurationFilterItem[0]).Select(f => (FilterParameter)f).Where(f => f != null).ToList();
            if (selectedIds?.Length > 0)
                list.Add(GridControllerHelper.GetIdsFilterParameter(selectedIds));
            return GetGridRows(request, filterId, viewId, showMode, list, showMode == GridShowMode.ScrollableAllDataGrid);
        }

        /// <summary>
        /// The grid of all rows whose filterRootEntity#filterPropertyPath[#filterAddValue] matches filterValue, without paging
        /// (e.g. a job's log lines); the grid reads them from _ListScrollableAllDataGrid with these values.
        /// </summary>
        [ReadOnlyContext]
        public virtual ActionResult LoadScrollableAllDataGrid(string filterId, string viewId, string filterRootEntity, string filterPropertyPath,
            string filterAddValue, string filterOperator, string filterValue, string additionalFilterValue, string tag, bool? isHistory)
        {
            var model = GetGridConfiguration(GridShowMode.ScrollableAllDataGrid, filterId, viewId,
                filters: new List<FilterParameter> { GetScrollableAllDataFilter(filterRootEntity, filterPropertyPath, filterAddValue, filterValue, filterOperator) }.Where(f => f != null).ToList());
            model.AdditionalValues = new Dictionary<string, string>
            {
                ["filterRootEntity"] = filterRootEntity, ["filterPropertyPath"] = filterPropertyPath, ["filterAddValue"] = filterAddValue,
                ["filterValue"] = filterValue, ["additionalFilterValue"] = additionalFilterValue, ["filterId"] = filterId, ["viewId"] = viewId, ["tag"] = tag
            };
            return PartialView("_Grid", model);
        }

        /// <summary>
        /// A multi-select lookup's detail row: the grid of the entities its host record (hostTypeAssemblyQualifiedName, whose
        /// pathFromHost is attachHostId) links by fromHostToCollectionProperty, e.g. a company's groups under a group card's companies.
        /// </summary>
        [ReadOnlyContext]
        public virtual ActionResult LoadDetailGrid(string hostTypeAssemblyQualifiedName, string pathFromHost, string fromHostToCollectionProperty, string attachHostId,
            string masterPropertyId) =>
            LoadScrollableAllDataGrid(null, null, hostTypeAssemblyQualifiedName, pathFromHost, fromHostToCollectionProperty, FilterOperator.Equal.ToStringEnum(), attachHostId,
                null, masterPropertyId, null);

        /// <summary>Rows of the scrollable all-data grid: all the rows whose filter path is one of the filter's values.</summary>
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Post)]
        [ReadOnlyContext]
        public virtual ContentResult _ListScrollableAllDataGrid([DataSourceRequest] DataSourceRequest request, string filterId, string viewId,
            string filterRootEntity, string filterPropertyPath, string filterAddValue, string filterValue, string additionalFilterValue) =>
            GetEntitiesForGrid(request, filterId, viewId, GridShowMode.ScrollableAllDataGrid,
                filters: new[] { GetScrollableAllDataFilter(filterRootEntity, filterPropertyPath, filterAddValue, filterValue, null) }.Where(f => f != null).ToArray());

        private ConfigurationFilterItem GetScrollableAllDataFilter(string filterRootEntity, string filterPropertyPath, string filterAddValue, string filterValue, string filterOperator) =>
            string.IsNullOrEmpty(filterPropertyPath) ? null : GridControllerHelper.GetIndexFilterParameter(filterValue,
                string.IsNullOrEmpty(filterAddValue) ? $"{filterRootEntity}#{filterPropertyPath}" : $"{filterRootEntity}#{filterPropertyPath}#{filterAddValue}",
                filterOperator ?? FilterOperator.In.ToStringEnum());

        /// <summary>
        /// A row as the grid reads it: the id and the view's columns under their paths ("Country.Code" as Country: { Code }; a column
        /// of another entity under its column's name),
        /// each read from the row's field of the column's name (the data processing's rows), or on the entity (the rows a
        /// data processing made of entities, the audit lists' rows), not the whole entity, whose references lead back to it.
        /// </summary>
        internal static Dictionary<string, object> GridRow(object row, EntityViewParameters view)
        {
            var entity = (row as IEntityWithExtenders)?.Entity ?? row;
            var result = new Dictionary<string, object> { [nameof(IEntity.Id)] = entity is IEntity e ? e.Id : row.GetType().GetField(nameof(IEntity.Id))?.GetValue(row) };
            foreach (var column in view.Columns)
            {
                // a column of another entity (e.g. the count of a flow's comments, on the comment's Id) under its column's name, not over the row's own fields
                var ppi = column.GetPropertyPathInfo();
                var own = ppi.RootEntityType.IsAssignableFrom(typeof(TEntity)) || typeof(TEntity).IsAssignableFrom(ppi.RootEntityType) || MappingConvention.IsExtender(ppi.RootEntityType);
                var names = own ? ppi.PropertyPathFromRoot.Split('.') : new[] { column.GetColumnName() };
                var node = result;
                foreach (var name in names.Take(names.Length - 1))
                    node = node.TryGetValue(name, out var child) && child is Dictionary<string, object> inner ? inner : (Dictionary<string, object>)(node[name] = new Dictionary<string, object>());
                var field = row.GetType().GetField(column.GetColumnName());
                if (field != null)
                    node[names.Last()] = field.GetValue(row);
                else if (entity is IEntity && column.GetPropertyPathInfo().TryGetPropertyValueForEntityObject(entity, out var value))
                    node[names.Last()] = value;
            }
            return result;
        }

        /// <summary>
        /// Values of a property of the entity for a lookup or filter field: the value (fieldPath) and the text shown
        /// (fieldDisplayPath) of the entities whose text (or value, with filterByFieldPath) contains the query, narrowed by the
        /// dependant fields' filters and the pre-filters; one lookup page of them unless takeAll.
        /// </summary>
        [HttpGet]
        [ReadOnlyContext]
        public virtual ContentResult GetFilterLookupValuesList(string fieldPath, string fieldDisplayPath, string query, ConfigurationFilterItem[] dependantFilters,
            string preFiltersJSON, bool isEditMode, bool takeAll = false, bool filterByFieldPath = false)
        {
            var field = new PropertyPathInfo(fieldPath);
            var display = new PropertyPathInfo(fieldDisplayPath);
            var filters = GridControllerHelper.GetPreFilters(dependantFilters, preFiltersJSON).Select(f => (FilterParameter)f).Where(f => f != null).ToList();
            if (!string.IsNullOrEmpty(query))
                filters.Add(new FilterParameter(filterByFieldPath ? field : display) { Operator = FilterOperator.Contains, PropertyValue = query });
            var loader = IocContainer.Get<IFilterHqlDataLoader>().WithMaster(field.RootEntityType)
                .Column(new[] { new ColumnParameter(field), new ColumnParameter(display) }).FilterBy(filters).SortBy(new SortParameter(display));
            if (!takeAll)
                loader.Page(1).PageSize(LookupPageSize);
            var data = loader.List().Cast<object>().Select(r => r as object[] ?? new[] { r, r })
                .Select(r => new Dictionary<string, object>
                {
                    [field.PropertyPath_AsFieldName] = r[0],
                    [display.PropertyPath_AsFieldName] = r[r.Length - 1],
                    ["MetaData"] = new { DisplayText = Convert.ToString(r[r.Length - 1], CultureInfo.CurrentCulture), AutocompleteText = Convert.ToString(r[r.Length - 1], CultureInfo.CurrentCulture) }
                }).ToList();
            return GetSecureJsonResult(new { Data = data, Total = data.Count });
        }

        /// <summary>Rows a lookup's autocomplete offers in the lookup grid's page size.</summary>
        protected const int LookupPageSize = 15;

        /// <summary>
        /// Autocomplete of a lookup field on this entity: its ids and shown texts (autocompleteProperty, else the entity's
        /// code) containing the query, narrowed by the dependant field(s) and autocomplete filters and the pre-filters.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ReadOnlyContext]
        public virtual ContentResult _ListLookupAutocomplete(string query, IList<ConfigurationFilterItem> autocompleteFilters, ConfigurationFilterItem dependantFilter,
            ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, string lookupPropertyPath, bool? isEditMode, string autocompleteProperty = null)
        {
            var id = new PropertyPathInfo(EntityType);
            ControllerTools.GetLookupAreaAndControllerNameForProperty(id, null, out _, out _, out var code);
            var display = string.IsNullOrEmpty(autocompleteProperty) ? (string)code : autocompleteProperty;
            var filters = (dependantFilters ?? new ConfigurationFilterItem[0]).Concat(autocompleteFilters ?? new ConfigurationFilterItem[0])
                .Concat(dependantFilter == null ? new ConfigurationFilterItem[0] : new[] { dependantFilter }).ToArray();
            return GetFilterLookupValuesList((string)id, display, query, filters, preFiltersJSON, isEditMode ?? false);
        }

        /// <summary>The grid as a dashboard's portlet shows it in its frame: its filter, view and first page.</summary>
        [ReadOnlyContext]
        [OutputCache(Duration = 0, NoStore = true)]
        public virtual ActionResult LoadWidget(string filterId, string viewId, string portletId) =>
            PartialView("_Grid", GetGridConfiguration(GridShowMode.Widget, filterId, viewId));

        /// <summary>The grid's chart as a dashboard's widget shows it: its filter and view.</summary>
        [ReadOnlyContext]
        [OutputCache(Duration = 0, NoStore = true)]
        public virtual ActionResult LoadChartWidget(string filterId, string viewId) =>
            PartialView("_Grid", GetGridConfiguration(GridShowMode.ChartWidget, filterId, viewId));

        /// <summary>The grid again, for the filter the client applied without saving it (the panel's "by filter" reload).</summary>
        [ReadOnlyContext]
        public virtual ActionResult ReloadGridByFilter(GridFilterModel filterModel, string viewId, string filterId)
        {
            var filters = filterModel?.Filters?.Select(f => (FilterParameter)f).Where(f => f != null).ToList();
            var gridModel = GetGridConfiguration(GridShowMode.Grid, filterId, viewId, filters: filters);
            // the applied filters kept under the grid's key, which its rows' read (_List) sends, as Index keeps the address's
            if (filters?.Count > 0)
                TempFilterStore.StoreModel(gridModel, gridModel.Key);
            return PartialView("~/Views/FilterGrid/_Grid.cshtml", gridModel);
        }

        /// <summary>Ids of all rows the filter selects, for selecting them all in the grid.</summary>
        [ReadOnlyContext]
        public virtual ActionResult SelectAll(GridFilterModel filterModel, string viewId, string filterId, string filter, string additionalFilterRules, ConfigurationFilterItem[] dependantFilters,
            string preFiltersJSON)
        {
            var preFilters = GridControllerHelper.GetPreFilters(dependantFilters, preFiltersJSON)?.Select(f => (FilterParameter)f).Where(f => f != null).ToList();
            var rows = GetEntities(filterModel, viewId, filterId, filter, additionalFilterRules, true, preFilters);
            return GetSecureJsonResult(rows.Select(GetRowId).ToList());
        }

        /// <summary>Ids of all rows the filter selects.</summary>
        protected TId[] GetIdsFromFilter(GridFilterModel filterModel, string filterId, string viewId, string filter) =>
            GetEntities(filterModel, viewId, filterId, filter, null, true).Select(r => (TId)GetRowId(r)).ToArray();

        private static object GetRowId(object row) =>
            row.GetType().GetField(nameof(IEntity<TId>.Id))?.GetValue(row) ?? row.GetType().GetProperty(nameof(IEntity<TId>.Id))?.GetValue(row);

        /// <summary>Rows of the grid for the filter the client sends, all of them (no paging).</summary>
        protected virtual IReadOnlyList<object> GetEntities(GridFilterModel filterModel, string viewId, string filterId, string kendoFilters, string additionalFilterRules,
            bool isForExport = false, IReadOnlyCollection<FilterParameter> additionalFilters = null)
        {
            var load = GetEntitiesFunc<TModel, TEntity, TId>(filterModel, viewId, filterId, kendoFilters, additionalFilterRules, out var viewParams, out var filterParams,
                isForExport, additionalFilters: additionalFilters);
            return load(EntityType, viewParams, filterParams);
        }

        /// <summary>
        /// The view and filter a grid of TEnt shows for the request: the saved or predefined ones, the
        /// client's filter merged in, its column filters (kendoFilters) and additional rules added and
        /// its sorting applied; and the loader of all rows they select.
        /// </summary>
        [NonAction]
        public Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> GetEntitiesFunc<TIndexModel, TEnt, TEntId>(GridFilterModel filterModel, string viewId,
            string filterId, string kendoFilters, string additionalFilterRules, out EntityViewParameters viewParams, out EntityFilterParameters filterParams,
            bool isForExport = false, DataSourceRequest request = null, IReadOnlyCollection<FilterParameter> additionalFilters = null)
            where TIndexModel : BaseReadOnlyModel<TEnt, TEntId>
            where TEnt : IEntity<TEntId>
            where TEntId : IEquatable<TEntId>
        {
            var model = BaseGridModel.Instance<TIndexModel>(SavedConfigSuffix, ContextDependentFilters);
            var entityType = typeof(TEnt);

            var view = GridControllerHelper.LoadTaskSettingsView(viewId) ?? model.GetPredefinedSettingsView(GridShowMode.Grid, true, viewId, isForExport);
            if (request?.Sorts != null)
                new SortingParametersHelper(entityType, view).SetKendoSortingItems(request.Sorts);

            var filter = GridControllerHelper.LoadTaskSettingsFilter(filterId) ?? model.GetPredefinedFilter(GridShowMode.Grid, true, filterId, view);
            if (filterModel != null)
                filter = filter.MergeFilters(GetFilterHelperForFilterModel(filterModel, filterId, entityType, model.GetAllCalcColumnsWithConfig()).ConfigurationParameters);
            if (!string.IsNullOrEmpty(kendoFilters))
                filter.Filters.UnionWith(ConfigurationFilterItem.ParseKendoFilter(kendoFilters, view).Select(f => (EntityFilterParameter)f).Where(f => f != null));
            if (!string.IsNullOrEmpty(additionalFilterRules))
                model.FillAdditionalFiltersByExistingOne(view, filter, additionalFilterRules);

            viewParams = view;
            filterParams = filter;
            return (type, v, f) => model.GetEntitiesByParameters(type, v, f, 1, additionalFilters, takeAll: true).Item1;
        }

        #endregion

        #region Filters and layouts

        /// <summary>The configuration page opened on the layout (view) only, from the layouts list.</summary>
        [ReadOnlyContext]
        public virtual ActionResult LayoutConfiguration(string layoutId, bool showGridInLayoutConfiguration = false) =>
            Configuration(null, layoutId, GridShowMode.Auto, ConfigurationMode.Layout, showGridInLayoutConfiguration);

        /// <summary>The filter the client sends, as filter parameters of the entity (not stored).</summary>
        [NonAction]
        public FilterGridHelper GetFilterHelperForFilterModel(GridFilterModel filterModel, string filterId, EntityViewParameters viewParams) =>
            GetFilterHelperForFilterModel(filterModel, filterId, EntityType, CreateGridModel().GetAllCalcColumnsWithConfig());

        private FilterGridHelper GetFilterHelperForFilterModel(GridFilterModel filterModel, string filterId, Type entityType, IEnumerable<MiroLin.Tech.BL.CalcFields.IEntityViewColumnConfig> calcColumns)
        {
            var parameters = new EntityFilterParameters
            {
                Id = long.TryParse(filterId, out var id) ? id : 0,
                EntityPath = entityType.FullName,
                EntityPathSuffix = SavedConfigSuffix
            };
            var helper = new FilterGridHelper();
            helper.Init(parameters, entityType, calcColumns);
            helper.SetModel(filterModel);
            return helper;
        }

        /// <summary>The filter configuration the filter panel shows: the saved filter, or else the predefined one.</summary>
        protected virtual GridFilterModel GetFilterModel(long filterId, bool quickFilterMode = false, EntityFilterParameters fParams = null, bool isForCondition = false,
            EntityConditionAdvancedType advancedConditionType = EntityConditionAdvancedType.None)
        {
            var gridModel = CreateGridModel();
            var parameters = fParams
                             ?? GridControllerHelper.LoadTaskSettingsFilter(filterId.ToStringInvariant())
                             ?? gridModel.GetPredefinedFilter(GridShowMode.Grid, true, filterId.ToStringInvariant(), gridModel.GetPredefinedSettingsView(GridShowMode.Grid));
            FilterGridHelper helper = isForCondition ? new EntityConditionFilterHelper(advancedConditionType) : new FilterGridHelper();
            helper.Init(parameters, EntityType, gridModel.GetAllCalcColumnsWithConfig());
            var model = helper.GetConfigurationModel(ControllerContext);
            model.QuickFilterMode = quickFilterMode;
            return model;
        }

        [HttpPost]
        public override ActionResult SaveFilterConfiguration(string model)
        {
            var filterModel = FilterHelper.GetFilterFromJsonTyped(model);
            ExecuteFilterBeforeSave(filterModel);
            var message = GridControllerHelper.SaveConfiguration<EntityFilterParameters, GridFilterModel, FilterGridHelper, TFRContainer, TModel>(filterModel, CreateGridModel());
            return Json(new SaveConfigurationMessageModel { Message = message, Id = filterModel.ConfigurationParameters.Id });
        }

        /// <summary>
        /// Saves the layout (view) the configuration page sends as JSON, on the layout model's save path (LayoutHelper): its
        /// name, profile, columns, groupings and sortings, as a layout of this grid's entity (the page's layout model, shortened
        /// for JSON, holds none), under which the grid reads its layouts.
        /// </summary>
        [HttpPost]
        public virtual ActionResult SaveLayoutConfiguration(string model)
        {
            var layoutModel = MiroLin.BL.Serialization.JSON.DeserializeObject<GridLayoutModel>(model);
            layoutModel.ConfigurationParameters.EntityPath = EntityType.FullName;
            var message = GridControllerHelper.SaveConfiguration<EntityViewParameters, GridLayoutModel, LayoutHelper, TFRContainer, TModel>(layoutModel, CreateGridModel());
            return Json(new SaveConfigurationMessageModel { Message = message, Id = layoutModel.ConfigurationParameters.Id });
        }

        /// <summary>Deletes a saved layout (the layout model's delete path); the answer holds the message of a refusal.</summary>
        [HttpPost]
        [ActionTypeActivityLog(ActionType.Delete)]
        public ActionResult DeleteLayoutConfiguration(long id) =>
            Json(new SaveConfigurationMessageModel { Message = GridControllerHelper.DeleteConfiguration<EntityViewParameters, TFRContainer>(id) }, JsonRequestBehavior.AllowGet);

        /// <summary>The filter in words, as the grid page and exports show it.</summary>
        public virtual string FilterExpressionString(long filterParametersId, EntityFilterParameters filterParameters = null, ConfigurationFilterItem[] filters = null)
        {
            var items = filters?.ToList() ?? GetFilterModel(filterParametersId, false, filterParameters).Filters;
            return GridControllerHelper.BuildFilterExpressionString(items);
        }

        [NonAction]
        public string FilterExpressionString(string filterId, string viewId)
        {
            long.TryParse(filterId, out var id);
            return FilterExpressionString(id);
        }

        [NonAction]
        public IList<TaskConfigurationItem> GetLayoutList(long layoutId, string defaultViewName = null) =>
            GridControllerHelper.GetLayoutsForList<TModel>(ControllerContext, layoutId, defaultViewName);

        #endregion
    }
}
