/*
 * Serves a configurable grid of entities in four ways: as a full page (Index), as a dashboard
 * widget (LoadWidget), as a partial refresh (_Reload) and as JSON rows for the grid (_Items). Each
 * action follows the same path. It builds the filter entity from a saved filter or posted values,
 * then resolves a column structure from the view id. It keeps only the predefined columns that
 * structure names, in the structure's order, and loads one page of DTO rows through DataLoader.
 * The rows are mapped to TModel and wrapped in a ledger model with the toolbar, structure list and
 * filter list. Predefined structures are read once and cached in a field of the controller
 * instance.
 */
using AutoMapper;
using FluentSecurity;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using ALRIMEX.Web.Main.Models.TaskModel;
using Newtonsoft.Json.Converters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Web.Main.Controllers.Widgets
{
    /// <summary>
    /// Generic base for grid portlet controllers. Derived classes supply the ledger type and may
    /// override the script hooks, base structure, filter validation and the switch that leaves row
    /// loading to later requests.
    /// </summary>
    public abstract class BasePortletController<TEntity, TId, TDto, TModel, TFilterEntity, TFilterModel, TEntityStructure, TFRContainer>
        : BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, ILoadWidgetController
        where TEntity : Entity<TId>
        where TId : IEquatable<TId>
        where TModel : class
        where TFilterEntity : BaseEntityFilterParameters, new()
        where TFilterModel : SimpleGridFilterModel<TFilterEntity>, new()
        where TEntityStructure : EntityUnboundStructureBase, new()
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// Resolved only on first use through StructureRepo. Constructing the controller therefore
        /// does not build the repository.
        /// </summary>
        private readonly Lazy<IEntityProjectionSettingsRepository<TEntityStructure>> _structureRepo;
        /// <summary>
        /// Resolved on first use through DataLoader. Every action that fetches rows goes through
        /// it.
        /// </summary>
        private readonly Lazy<IBaseDataLoader<TFilterEntity, TDto, TEntityStructure>> _dataLoader;
        /// <summary>
        /// Cache keyed by predefined structure id, filled by the first call to
        /// GetPredefinedStructures and reused after that.
        /// </summary>
        private Dictionary<long, (string Name, TEntityStructure Structure)> _predefinedStructures = null;
        /// <summary>
        /// Each derived controller returns its own ledger subtype. GetLedgerModel fills its common
        /// properties.
        /// </summary>
        protected abstract BaseSimpleGridLedgerModel CreateLedgerInstance();

        protected IEntityProjectionSettingsRepository<TEntityStructure> StructureRepo
        {
            get { return _structureRepo.Value; }
        }

        protected IBaseDataLoader<TFilterEntity, TDto, TEntityStructure> DataLoader
        {
            get { return _dataLoader.Value; }
        }

        /// <summary>
        /// Hook for script setup before the full page is built. It is empty here.
        /// </summary>
        protected virtual void InitializeScriptForIndex()
        {
        }

        /// <summary>
        /// Widgets run the full-page script setup unless a derived class overrides this.
        /// </summary>
        protected virtual void InitializeScriptForWidget()
        {
            InitializeScriptForIndex();
        }

        protected BasePortletController(Lazy<IBaseFilterControllerHelper<TEntity, TId, TFilterEntity, TFilterModel>> filterControllerHelper,
            Lazy<IEntityProjectionSettingsRepository<TEntityStructure>> structureRepo,
            Lazy<IEntityProjectionSettingsRepository<TFilterEntity>> filterRepo, 
            Lazy<IBaseDataLoader<TFilterEntity, TDto, TEntityStructure>> dataLoader) : base(filterControllerHelper, filterRepo)
        {
            _dataLoader = dataLoader;
            _structureRepo = structureRepo;
        }

        /// <summary>
        /// Registers read rights for the three actions declared here, on top of whatever the base
        /// class registers.
        /// </summary>
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException(nameof(configurator));
            }

            base.ConfigSecurityRepo(configurator);

            // Each lambda only identifies an action method for FluentSecurity and is never
            // invoked, so the default arguments do not matter.
            Expression<Func<BasePortletController<TEntity, TId, TDto, TModel, TFilterEntity, TFilterModel, TEntityStructure, TFRContainer>, object>>[] expressions = new Expression<Func<BasePortletController<TEntity, TId, TDto, TModel, TFilterEntity, TFilterModel, TEntityStructure, TFRContainer>, object>>[]
                {
                    x => x._Items(default, default, default, default, default),
                    x => x.LoadWidget(default, default, default),
                    x => x.GridPortletConfig(default)
                };

            foreach (var expr in expressions)
            {
                // GetType() gives the concrete derived controller, so the rights attach to the
                // actions as that type exposes them.
                ConfigureReadRights(configurator.For(GetType(), expr));
            }
        }

        /// <summary>
        /// Column definitions come from the predefined grid config whose suffix matches this
        /// controller, as picked by GetGridModel().
        /// </summary>
        protected IReadOnlyCollection<CustomCell<TModel, TDto>> GetAllColumns()
        {
            return (GetGridModel()).GetColumnsTyped();
        }



        /// <summary>
        /// Builds the dictionary only on the first call and returns the cached instance after that.
        /// Casting each Structure to TEntityStructure assumes the helper returns structures of that
        /// type.
        /// </summary>
        protected virtual IDictionary<long, (string Name, TEntityStructure Structure)> GetPredefinedStructures()
        {
            if (_predefinedStructures != null)
            {
                return _predefinedStructures;
            }

            _predefinedStructures = EntityProjectionSettingsHelper.GetPredefinedViews(
                    typeof(TEntity),
                    typeof(TEntityStructure),
                    SavedConfigSuffix)
                .ToDictionary(x => x.Id, x => (x.DisplayName, (TEntityStructure) x.Structure)) ?? new Dictionary<long, (string Name, TEntityStructure Structure)>();

            return _predefinedStructures;
        }

        /// <summary>
        /// Fallback structure used when no saved or predefined structure matches. Returning null
        /// here lets GetStructure build a structure holding all columns.
        /// </summary>
        protected virtual TEntityStructure GetBaseStructure()
        {
            return default;
        }

        /// <summary>
        /// When true, the first render carries no rows and the grid is expected to fetch them later
        /// through _Items or _Reload.
        /// </summary>
        protected virtual bool LoadDataOnlyByAjax()
        {
            return false;
        }

        protected BaseModelContext GetModelContext(string currentActionName)
        {
            // Requires the route to carry an "area" data token, because ToString() is called on it
            // directly.
            return new BaseModelContext(GetUrlPrefix(), ControllerContext.RouteData.DataTokens["area"].ToString(), ControllerName, currentActionName);
        }


        /// <summary>
        /// Combines the filter model, the grid and the toolbar into one view model. selectedStruct
        /// marks the chosen entry in the structure list, and a null selectedFilter is treated as 0.
        /// </summary>
        protected BaseSimpleGridLedgerModel GetLedgerModel(TFilterModel qfModel, BaseSimpleGridModel gridModel, long? selectedStruct, long? selectedFilter)
        {
            BaseSimpleGridLedgerModel ledger = CreateLedgerInstance();
            ledger.QFModel = qfModel;
            ledger.UserActionsModel = GetUserActionsModel();
            ledger.GridModel = gridModel;
            ledger.RelatedLinks = GetRelatedLinks();
            ledger.StructuresList = GetAllStructures(selectedStruct);
            ledger.FiltersList = FilterHelper.GetFiltersForList(ControllerContext, selectedFilter ?? 0, GetRequiredFilters());

            return ledger;
        }


        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ReadOnlyContext]
        public virtual ActionResult GridPortletConfig(string id)
        {
            return PartialView("Configuration/GridPortletConfig", GetGridPortletPredefinedConfigModel(id));
        }

        public override GridPortletConfigModel GetGridPortletPredefinedConfigModel(string id)
        {
            // Entries with TaskId 0 are dropped, so only configurations with a real id become
            // choices keyed by that id.
            Dictionary<long, string> predefTasks = GetAllStructures(0)
                .Where(x => x.TaskId != 0).ToDictionary(x => x.TaskId, x => x.ConfigurationName);

            Dictionary<long, string> filters = FilterHelper
                .GetFiltersForList(ControllerContext, 0, GetRequiredFilters())
                .Where(x => x.TaskId != 0).ToDictionary(x => x.TaskId, x => x.ConfigurationName);

            return new GridPortletConfigModel(EntityType, SavedConfigSuffix, id, predefTasks, filters);
        }

        protected IPredefinedCustomCellGridConfig<TModel, TDto> GetGridModel()
        {
            // Picks the first registered grid config whose EntityPathSuffix equals this
            // controller's suffix, using an exact, case-sensitive match. If none match, the result
            // is null.
            return IocContainer.GetAll<IPredefinedCustomCellGridConfig<TModel, TDto>>().FirstOrDefault(t => string.Equals(t.EntityPathSuffix, SavedConfigSuffix, StringComparison.InvariantCulture));
        }

        /// <summary>
        /// Maps the DTO rows to TModel with the global AutoMapper instance and titles the grid with
        /// the portlet name of the matching config.
        /// </summary>
        protected virtual BaseSimpleGridModel GetGridModel(BaseModelContext modelContext, IEnumerable<TDto> rows, IEnumerable<CustomCell> columns, int total, int pageSize, int pageNumber)
        {
            return new GridWithCustomCellsModel(
                SavedConfigSuffix,
                modelContext,
                IocContainer.Get<IMapperHelper>().GlobalMapper.Map<TModel[]>(rows.ToArray()),
                columns,
                GetGridModel().PortletName,
                total,
                pageSize,
                pageNumber);
        }

        [ReadOnlyContext]
        [OutputCache(Duration = 0, NoStore = true)]
        public virtual ActionResult LoadWidget(string filterId, string viewId, string portletId)
        {
            try
            {
                this.InitializeScriptForWidget();

                // With no matching saved filter, GetQFModel gets a null filter and no posted
                // model, so it builds the quick-filter model on its own.
                TFilterEntity filter = GetDefaultFilter(filterId);
                TFilterModel typedQf = GetQFModel(filter, null);
                TFilterEntity entityFilter = typedQf.GetFilterEntity();

                // A viewId counts as explicit only if it parses as a nonzero long. With "0", null
                // or text, a filter that specifies a default layout wins.
                var isGuid = long.TryParse(viewId, out var guidViewId) && guidViewId != 0;
                var isDefault = filter != null && filter.LayoutId != 0 && filter.DefaultView == DefaultViewType.Specified;
                // Example: filter.LayoutId = 42 with DefaultView Specified and viewId null gives
                // the structure for "42". With viewId "7", the structure for "7" is used instead.
                var isDefaultLayout = isDefault && !isGuid;

                IReadOnlyCollection<CustomCell<TModel, TDto>> columns = GetAllColumns();
                var structure = GetStructure(isDefaultLayout ? filter.LayoutId.ToStringInvariant() : viewId, entityFilter);

                // This inner join keeps only columns present both in the code definitions and in
                // the structure, ordered by the structure's Order. Codes A, B and C with structure
                // fields C (order 1) and A (order 2) give [C, A].
                List<CustomCell<TModel, TDto>> representationColumns = columns.Join(structure.Columns,
                    t => t.Code, t => t.PredefinedColCode, (t, y) => new {predef = t, db = y})
                    .OrderBy(t => t.db.Order).Select(t => t.predef).ToList();

                long pageCount = 0;

                var page = 1;
                var pageSize = 5;
                // Each column lists the DTO fields it needs. Passing the union lets the loader
                // fetch only those fields. In AJAX-only mode pageCount stays 0.
                var rows = LoadDataOnlyByAjax() 
                    ? new List<TDto>() 
                    : DataLoader.GetRows(entityFilter, structure,
                        representationColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out pageCount);

                // The action's own method name becomes the current action in the model context.
                BaseSimpleGridModel gridModel = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), rows, representationColumns, (int) pageCount, pageSize, page);
                BaseSimpleGridLedgerModel ledger = GetLedgerModel(typedQf, gridModel, null, null);

                return View("_GridWithCustomCellsWidget", ledger);
            }
            catch (NoFunctionalRightException)
            {
                // The widget view shows the localized controller name in place of the grid.
                return GetWidgetCompleteView("WidgetNoRights", new Dictionary<string, string>{{"textToDisplay", this.GetControllerLocalizedName()}});
            }
        }

        
        [MenuEntry]
        public override ActionResult Index(string filterId, string viewId, TFilterModel qf, int page = 1, int pageSize = 10)
        {
            try
            {
                InitializeScriptForIndex();
                TFilterEntity filter = GetDefaultFilter(filterId);
                TFilterModel typedQf = GetQFModel(filter, qf);
                // Without a saved filter, the filter list gets id 0 as its selected entry.
                var filterEntityId = filter?.Id ?? 0;
                TFilterEntity entityFilter = typedQf.GetFilterEntity();
                var isGuid = long.TryParse(viewId, out var guidViewId) && guidViewId != 0;
                var isDefault = filter != null && filter.LayoutId != 0 && filter.DefaultView == DefaultViewType.Specified;
                var isDefaultLayout = isDefault && !isGuid;

                IReadOnlyCollection<CustomCell<TModel, TDto>> columns = GetAllColumns();
                // getDefault = true makes a view id of "0" resolve to the user's structure flagged
                // IsDefault.
                TEntityStructure structure = GetStructure(isDefaultLayout ? filter.LayoutId.ToStringInvariant() : viewId, entityFilter, true);
                List<CustomCell<TModel, TDto>> representationColumns = columns.Join(structure.Columns,
                    t => t.Code, t => t.PredefinedColCode, (t, y) => new {predef = t, db = y})
                    .OrderBy(t => t.db.Order).Select(t => t.predef).ToList();

                long pageCount = 0;
                // If validation fails, no rows are loaded and the grid is hidden with the
                // collected message.
                var (enabled, message) = ValidateFilter(entityFilter, "qfCheck");
                List<TDto> rows = new List<TDto>();
                if (enabled && !LoadDataOnlyByAjax())
                {
                    rows = DataLoader.GetRows(entityFilter, structure, representationColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out pageCount).ToList();
                }

                BaseSimpleGridModel gridModel = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), rows, representationColumns, (int) pageCount, pageSize, page);

                if (!enabled)
                {
                    gridModel.IsVisible = false;
                    gridModel.ErrorMessage = message;
                }
                else if (rows.Count == 0 && !LoadDataOnlyByAjax())
                {
                    // An empty result hides the grid with a no-records message. This is skipped in
                    // AJAX-only mode, where an empty list is expected.
                    gridModel.IsVisible = false;
                    gridModel.ErrorMessage = SR.ValidationNoRecordsAvailable;
                }

                BaseSimpleGridLedgerModel ledger = GetLedgerModel(typedQf, gridModel, structure.Id, filterEntityId);

                // The full page disables the layout button.
                this.ViewData["LayoutButtonDisabled"] = true;

                return View("SimpleGridLedger", ledger);
            }
            catch (NoFunctionalRightException)
            {
                // Full-page counterpart of the widget's no-rights view, shown inside the
                // task-start layout with the portlet name.
                return View("_WidgetNoRights", "~/Views/Shared/_TaskStartLayout.cshtml", GetGridModel().PortletName);
            }
        }

        [ReadOnlyContext]
        public override ActionResult _Reload(string filterId, string viewId, TFilterModel qf, int page = 1, int pageSize = 10)
        {
            TFilterModel typedQf = GetQFModel(default(TFilterEntity), qf);
            TFilterEntity entityFilter = typedQf.GetFilterEntity();

            IReadOnlyCollection<CustomCell<TModel, TDto>> columns = GetAllColumns();
            TEntityStructure structure = GetStructure(viewId, entityFilter);
            List<CustomCell<TModel, TDto>> representationColumns = columns.Join(structure.Columns,
                t => t.Code, t => t.PredefinedColCode, (t, y) => new {predef = t, db = y})
                .OrderBy(t => t.db.Order).Select(t => t.predef).ToList();

            long pageCount = 0;

            // In AJAX-only mode the partial is rendered empty with a total of 0.
            var rows = LoadDataOnlyByAjax() 
                ? Array.Empty<TDto>()
                : DataLoader.GetRows(entityFilter, structure, representationColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out pageCount);

            BaseSimpleGridModel gridModel = GetGridModel(GetModelContext(MethodBase.GetCurrentMethod().Name), rows, representationColumns, (int) pageCount, pageSize, page);

            // The structure id keeps the current layout selected in the list, while no filter is
            // marked as selected.
            BaseSimpleGridLedgerModel ledger = GetLedgerModel(typedQf, gridModel, structure.Id, null);

            return PartialView("SimpleGridContent", ledger);
        }

        [ReadOnlyContext]
        [HttpPost]
        public virtual ContentResult _Items(string filterId, string viewId, TFilterModel qf, int page = 1, int pageSize = 10)
        {
            // Like _Reload, the filter is built from the posted model alone.
            TFilterEntity entityFilter = GetQFModel(default(TFilterEntity), qf).GetFilterEntity();
            IReadOnlyCollection<CustomCell<TModel, TDto>> columns = GetAllColumns();
            TEntityStructure structure = GetStructure(viewId, entityFilter);
            List<CustomCell<TModel, TDto>> representationColumns = columns.Join(structure.Columns,
                t => t.Code, t => t.PredefinedColCode, (t, y) => new {predef = t, db = y})
                .OrderBy(t => t.db.Order).Select(t => t.predef).ToList();

            long pageCount;
            // Unlike the other actions, this always loads rows and ignores LoadDataOnlyByAjax,
            // since it is the request that fetches them.
            IReadOnlyCollection<TDto> rows = DataLoader.GetRows(entityFilter, structure, representationColumns.SelectMany(t => t.Dependencies).ToList(), page, pageSize, out pageCount);
            var dataSource = new DataSourceResult
            {
                Data = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<TModel[]>(rows.ToArray()),
                Total = (int) pageCount
            };
            // StringEnumConverter writes enum values as their names rather than as numbers.
            var json = JSON.SerializeObject(dataSource, new StringEnumConverter());
            return Content(json, "application/json");
        }

        /// <summary>
        /// Resolves the structure for viewId. If nothing resolves, it builds one listing every
        /// predefined column, with no Order values set.
        /// </summary>
        protected TEntityStructure GetStructure(string viewId, TFilterEntity filter, bool getDefault = false)
        {
            TEntityStructure defaultStruct = GetDefaultStructure(viewId, getDefault);
            TEntityStructure structure = defaultStruct ?? new TEntityStructure
            {
                Columns = new HashSet<EntityUnboundStructureField>(GetAllColumns().Select(t => new EntityUnboundStructureField
                {
                    PredefinedColCode = t.Code
                }))
            };

            // Gives derived classes a chance to adjust the structure in place for the current
            // filter. The return value is not used.
            UpdateStructureByFilter(filter, structure);

            return structure;
        }

        protected TEntityStructure GetDefaultStructure(string viewId, bool getDefault = false)
        {
            // The current user's saved structures are mapped into TEntityStructure instances
            // before matching by id.
            var structures = StructureRepo.GetSettingsForCurrentUser(typeof(TEntity), this.SavedConfigSuffix);
            structures = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<IReadOnlyCollection<TEntityStructure>>(structures);

            TEntityStructure result = default;
            // A view id that does not parse leaves result null, so the base structure is used.
            if (long.TryParse(viewId, out var structId))
            {
                // The user's IsDefault structure is chosen only when the caller asked for it and
                // the id is 0. Otherwise id 0 goes through the predefined check below.
                if (getDefault && structId == 0)
                {
                    result = structures.FirstOrDefault(x => x.IsDefault);
                }
                else
                {
                    // For ids that IsPredefinedeId accepts, 0 means the base structure and any
                    // other id indexes the cached predefined dictionary. All other ids are matched
                    // against the user's saved structures.
                    result = EntityProjectionSettingParameters.IsPredefinedeId(structId)
                        ? (structId == 0 ? GetBaseStructure() : GetPredefinedStructures()[structId].Structure) 
                        : structures.FirstOrDefault(s => s.Id == structId);
                }
            }

            // Covers both an unparsable id and a saved id with no match.
            return result ?? GetBaseStructure();
        }
        
        /// <summary>
        /// Get default structure - only for index view
        /// </summary>
        protected TEntityStructure GetDefaultStructureForIndex()
        {
            // Same lookup as GetDefaultStructure with getDefault and id 0, but with no fallback to
            // the base structure, so the result can be null.
            var structures = StructureRepo.GetSettingsForCurrentUser(typeof(TEntity), this.SavedConfigSuffix);
            structures = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<IReadOnlyCollection<TEntityStructure>>(structures);

            return structures.FirstOrDefault(x => x.IsDefault);
        }

        /// <summary>
        /// Hook that is empty here. GetStructure relies on changes made to the passed structure,
        /// not on the returned value.
        /// </summary>
        protected virtual TEntityStructure UpdateStructureByFilter(TFilterEntity filter, TEntityStructure structure)
        {
            return default;
        }

        /// <summary>
        /// Lists the saved layout configurations with viewId marked as selected. GET is allowed so
        /// the client can fetch it directly.
        /// </summary>
        public override JsonResult LayoutConfigurationList(long viewId)
        {
            return Json(FilterHelper.GetSavedConfigurations<TEntityStructure>(ControllerContext, viewId, "DEFVIEW"), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds the filter toolbar buttons to the base actions. Each button's behavior is a named
        /// client-side function, and NoAction() serves only as the server-side action reference.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.FillActions(model);

            // Auto-apply toggle that shows an icon instead of text. The data-button-class
            // attribute gives the client a hook to find the button.
            model.AddToolBarAction(() => NoAction(), ActionSelectionType.None, false, null, null, ButtonType.Primary)
                .SetSubGroupName(() => MiroLin.Web.SR.Filter)
                .SetActionHtmlId("action-auto-apply-configuration")
                .SetDisplayText(() => @"<span class=""glyphicon glyphicon-transfer filterAutoSyncDisplay"" />")
                .SetClientFunction("braderex.moduleData[\"braderex.configuration\"].instance.onAutoApplyButtonClick")
                .SetTitleText(() => MiroLin.Web.SR.AutoApplyHelp)
                .SetActionHtmlAttributes(new Dictionary<string, string>()
                {
                    {"data-button-class", "grid-auto-refresh-button"}
                });

            model.AddToolBarAction(() => NoAction(), ActionSelectionType.None, false, null, null, ButtonType.Primary)
                .SetSubGroupName(() => MiroLin.Web.SR.Filter)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.onApplyClicked")
                .SetDisplayText(() => MiroLin.Web.SR.Apply)
                .SetActionHtmlId("action-apply-configuration");

            // Save button, hidden at first through the "hidden" class. Its server action is
            // SaveFilterConfiguration, while the click runs the client saveFilter function.
            model.AddToolBarAction(() => SaveFilterConfiguration(null), ActionSelectionType.None, false, null, null, ButtonType.Primary)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.saveFilter")
                .SetActionHtmlClasses("hidden save-portlet-filter")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.Save);

            // Save-as button built with the extended overload, whose last argument links it to
            // SaveFilterConfiguration. The click itself is handled by saveAsFilterAction on the
            // client.
            model.AddToolBarAction(() => NoAction(), ActionSelectionType.None, false, null, null, ButtonType.Primary, null, false, true, int.MinValue + 1, int.MinValue + 4, null, () => SaveFilterConfiguration(null))
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.saveAsFilterAction")
                .SetActionHtmlClasses("btn-save-as")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.SaveAs);

            model.AddToolBarAction(() => NoAction(), ActionSelectionType.None, false, null, null, ButtonType.Tetriary)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.toggleFilterConfig")
                .SetSubGroupName(() => SR.Filter)
                .SetActionHtmlClasses("close-portlet-filter")
                .SetDisplayText(() => SR.Close);

            // Cancel for save-as, hidden at first like the save button.
            model.AddToolBarAction(() => NoAction(), ActionSelectionType.None, false, null, null, ButtonType.Tetriary)
                .SetClientFunction("braderex.moduleData[\"braderex.simpleGridFilter\"].instance.cancelSaveAs")
                .SetSubGroupName(() => SR.Filter)
                .SetActionHtmlClasses("hidden cancel-portlet-save-as")
                .SetDisplayText(() => SR.Cancel);
        }

        /// <summary>
        /// Saved layouts for the current user, with predefined ones merged in unless the
        /// HideAllPredefinedLayoutsSettings value is true.
        /// </summary>
        private IList<TaskConfigurationItem> GetAllStructures(long? selectedStruct)
        {
            var savedConfigurations = FilterHelper.GetSavedConfigurations<TEntityStructure>(ControllerContext, selectedStruct ?? 0, "DEFVIEW");

            if (IocContainer.Get<HideAllPredefinedLayoutsSettings>().Value)
            {
                return savedConfigurations;
            }
            
            foreach (KeyValuePair<long, (string Name, TEntityStructure Structure)> predefConf in this.GetPredefinedStructures())
            {
                // Each insert at index 1 pushes earlier inserts down. The predefined entries
                // therefore follow the first saved entry, in reverse dictionary order.
                savedConfigurations.Insert(1, new TaskConfigurationItem(ControllerContext, predefConf.Key)
                {
                    ConfigurationName = predefConf.Value.Name,
                    Selected = selectedStruct == predefConf.Key,
                    TaskId = predefConf.Key,
                    IsPredefined = true,
                    ProfileName = "Public",
                    ProfileType = UserProfileType.Public
                });
            }

            return savedConfigurations;
        }

        /// <summary>
        /// Collects two kinds of failure into one message: required quick-filter fields left empty,
        /// and entity validation results for the given tags.
        /// </summary>
        protected virtual (bool isValid, string errorMessage) ValidateFilter(TFilterEntity filter, params string[] tags)
        {
            var validations = IocContainer.Get<IEntityValidationManager<TFilterEntity, long>>().Validate(filter, tags, true);
            TFilterModel qfModel = new TFilterModel();
            // A fresh filter model is initialised from the entity only to check required fields.
            // The caller's model is left untouched.
            qfModel.Init(filter, true);
            var errorMessage = "";
            var isValid = true;
            if (qfModel.HasEmptyRequiredFilter(out var missingFilters))
            {
                isValid = false;
                // Missing fields are joined with a newline and the localized "and". Fields X and Y
                // give "X\n{And} Y".
                errorMessage += string.Join($"\n{SR.And} ", missingFilters);
            }

            // Any validation result makes the filter invalid, even one whose message is empty.
            // Such messages are left out of the text.
            if (validations.Count != 0)
            {
                if (!isValid)
                {
                    // Separates the missing-field part from the validation messages. "X" plus a
                    // message "M" gives "X {And} M".
                    errorMessage += $" {SR.And} ";
                }
                else
                {
                    isValid = false;
                }

                errorMessage += string.Join($"\n{SR.And} ", validations.Where(x => !string.IsNullOrEmpty(x.Message)).Select(x => x.Message));
            }

            // A valid filter always comes with an empty message.
            return (isValid, errorMessage);
        }
    }
}
