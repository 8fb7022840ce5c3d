/*
 * Provides a shared base for MVC controllers that list entities through saved filters. It also
 * serves PDF and Excel export dialogs, starts batch jobs and adds list links to dashboards. Each
 * filter operation goes through the injected filter helper, which is initialised with
 * SavedConfigSuffix every time the FilterHelper property is read. The session storage is taken
 * from that same helper on first use. Batch jobs are created by a job handler chosen by name and
 * saved one at a time under a Redis lock. Failures become a user notification, and the request
 * ends in a redirect checked to stay on the current site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.PDF;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.TaskModel;
using Castle.Windsor;
using MiroLin.Tech.BL.Logging;
using ALRIMEX.Web.Main.Models;
using FilterGridHelper = ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers.FilterHelper;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    /// <summary>
    /// Generic over the entity, its id type, the saved filter parameter type, the filter model and
    /// the functional-rights container. The container type is passed on to the helper when a saved
    /// filter is deleted.
    /// </summary>
    public abstract class BaseFilterController<TEntity, TId, TFilterParameters, TFilterModel, TFRContainer>
            : BaseEntityController<TEntity, TId>, IBatchTaskRunnerController
        where TEntity : class, IEntity<TId>
        where TId : IEquatable<TId>
        where TFilterParameters : BaseEntityFilterParameters
        where TFilterModel : IFilterModel
        where TFRContainer: FunctionalRightsContainer
    {
        /// <summary>
        /// Not readonly because Dispose passes it by ref to LazyHelper.DisposeIfInited.
        /// </summary>
        private Lazy<IBaseFilterControllerHelper<TEntity, TId, TFilterParameters, TFilterModel>> _filterHelper;
        private readonly Lazy<IMvcSessionStorage> _mvcSession;
        private readonly Lazy<IModelSessionStore<TEntity, TId>> _tempFilterStore;
        /// <summary>
        /// Every read calls Init(SavedConfigSuffix) on the shared helper instance before returning
        /// it, so derived classes can change the suffix and each later access uses the current
        /// value.
        /// </summary>
        protected IBaseFilterControllerHelper<TEntity, TId, TFilterParameters, TFilterModel> FilterHelper
        {
            get
            {
                var filterHelper = _filterHelper.Value;
                filterHelper.Init(SavedConfigSuffix);
                return filterHelper;
            }
        }

        /// <summary>
        /// MvcSession and Session return the same lazily created storage object.
        /// </summary>
        protected IMvcSessionStorage MvcSession
        {
            get { return _mvcSession.Value; }
        }

        protected IMvcSessionStorage Session { get { return _mvcSession.Value; } }

        protected IModelSessionStore<TEntity, TId> TempFilterStore
        {
            get { return _tempFilterStore.Value; }
        }

        protected BaseFilterController(Lazy<IBaseFilterControllerHelper<TEntity, TId, TFilterParameters, TFilterModel>> controllerFilterConfiguration)
        {
            _filterHelper = controllerFilterConfiguration;
            // Resolves through the FilterHelper property, so the first read of MvcSession or
            // Session also creates and initialises the filter helper.
            _mvcSession = new Lazy<IMvcSessionStorage>(() => FilterHelper.MvcSessionStorage.Value);
            // Only the Lazy wrapper is taken from the container here; the store itself is created
            // on the first TempFilterStore read.
            _tempFilterStore = IocContainer.Get<Lazy<IModelSessionStore<TEntity, TId>>>();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the filter helper is disposed, and only when its value was created, so a
                // controller that never touched filters does not build one just to dispose it.
                LazyHelper.DisposeIfInited(ref _filterHelper);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Placeholder actions that return _emptyActResult unless a derived controller overrides
        /// them.
        /// </summary>
        [FRSecurity]
        [ReadOnlyContext]
        public virtual ActionResult FilterConfiguration(string filterId)
        {
            return _emptyActResult;
        }

        [ReadOnlyContext]
        public virtual ActionResult FilterConfigurationTab(long filterId)
        {
            return _emptyActResult;
        }

        public virtual ActionResult QuickFilterConfigurationTab(string model)
        {
            return _emptyActResult;
        }

        [ReadOnlyContext]
        public virtual ActionResult GetPdfSettingsModal(TId[] ids, TicketMode mode, string modalTitle)
        {
            // For a non-Empty mode every id is loaded with cascade details and first-level
            // relations, and a template is kept only if it is not a sub-ticket and its condition
            // is null or true for all loaded entities. For example, with three ids and a condition
            // true for two of them, that template is dropped. In Empty mode all templates are
            // kept, sub-tickets included.
            var templates = new TicketGenerator(EntityType, mode).GetAllTemplates().ToList();
            if (mode != TicketMode.Empty)
            {
                var entities = ids.Select(id => RepositoryHelper.Get(EntityType, id, (EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations))).ToList();
                templates = templates.Where(x => !x.IsSubTicket && (x.Condition == null || entities.All(e => x.Condition.IsTrueFor(e)))).ToList();
            }

            var vm = new TicketTemplateSelectorViewModel<PdfPageSettings> { Templates = templates };
            // The fallback view is shown only when filtering ran and removed every template; Empty
            // mode always reaches the settings modal, even with no templates.
            if (mode != TicketMode.Empty && templates.IsNullOrEmpty())
            {
                return PartialView("NoTemplatesModal");
            }
            // The user may switch templates off only in Empty mode.
            ViewData["CanDisableTemplates"] = mode == TicketMode.Empty;
            ViewData["IsForPdf"] = true;
            ViewData["ModalTitle"] = modalTitle;
            return PartialView("PdfSettingsModal", vm);
        }

        [ReadOnlyContext]
        public virtual ActionResult GetExcelSettingsModal(bool showAdditionalSettings = true, string viewId = null)
        {
            var vm = new TicketTemplateSelectorViewModel<ExcelSettings>();
            // Templates are listed only when additional settings are shown and a viewId is
            // supplied; viewId is not used beyond this check.
            if (showAdditionalSettings && viewId != null)
            {
                var ticketGenerator = new TicketGenerator(EntityType, TicketMode.Empty);
                vm.Templates = ticketGenerator.GetAllTemplates().ToList();
            }
            ViewData["CanDisableTemplates"] = true;
            ViewData["ShowAdditionalSettings"] = showAdditionalSettings;
            // The entity type's default Excel settings fill the model, and their UseTemplate flag
            // is also copied to ViewData for the view.
            var defaultSettings = ExcelSettings.GetDefaultSettings(EntityType);
            vm.Settings = defaultSettings;
            ViewData["UseTemplates"] = defaultSettings.UseTemplate;
            return PartialView("ExcelSettingsModal", vm);
        }

        public virtual ActionResult UpdateFiltersList(long filterId)
        {
            bool isXEyeMode;
            // A missing or unparsable isXEyeMode value counts as false, and both ViewData flags
            // always get the same value.
            var isParseSuccess = bool.TryParse(Request.Params["isXEyeMode"], out isXEyeMode);
            ViewData["IsEntityWithXEye"] = isParseSuccess && isXEyeMode;
            ViewData["IsEntityWithXEyeActive"] = isParseSuccess && isXEyeMode;
            // The selection panel receives the filter list for the given filterId together with
            // any filters the derived controller marks as required.
            return PartialView("_FilterSelectionPanel", FilterHelper.GetFiltersForList(ControllerContext, filterId, GetRequiredFilters()));
        }

        [HttpPost]
        public virtual ActionResult SaveFilterConfiguration(string model)
        {
            return _emptyActResult;
        }

        /// <summary>
        /// Returns null when the tempFilter request value is missing or empty; otherwise it returns
        /// the helper's parse of that JSON.
        /// </summary>
        protected object GetTempFilter()
        {
            var tempModel = Request.Params["tempFilter"];
            if (string.IsNullOrEmpty(tempModel))
            {
                return null;
            }
            return FilterHelper.GetFilterFromJson(tempModel);
        }

        /// <summary>
        /// Hook for derived controllers; by default there are no required filters.
        /// UpdateFiltersList and GetFilterList both pass its result to the helper.
        /// </summary>
        protected virtual IEnumerable<ConfigurationFilterItem> GetRequiredFilters()
        {
            return Enumerable.Empty<ConfigurationFilterItem>();
        }

        /// <param name="id">Id of current Saved Filter</param>
        protected SaveConfigurationMessageModel DeleteFilterConfigurationImpl(long id)
        {
            // The callback runs inside the helper's delete. For a saved filter of type Condition
            // it also deletes the EntityCondition linked to it; other filter types leave
            // conditions alone. Both lookups use First, so a missing filter row, or a Condition
            // filter without a condition, throws.
            var result = new SaveConfigurationMessageModel
            {
                Message = FilterHelper.DeleteConfiguration<EntityFilterParameters, TFRContainer>(id, 
                    () =>
                {
                    if (IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>()
                                   .Queryable.Where(f => f.Id == id).Select(f => f.FilterType).First() !=
                                   FilterType.Condition)
                    {
                        return;
                    }
                    var conditionRepo = IocContainer.Get<IRepository<EntityCondition, int>>();
                    var conditionId = conditionRepo.Queryable
                                                  .Where(c => c.FilterParameters.Id == id)
                                                  .Select(c => c.Id)
                                                  .First();

                    conditionRepo.Delete(conditionId);
                }
                   
                    )
            };
            // A null or empty message from the helper gives null, so callers receive a model only
            // when there is a message to show.
            if (!string.IsNullOrEmpty(result.Message))
            {
                return result;
            }
            return null;
        }

        [FRSecurity]
        [HttpPost]
        [ActionTypeActivityLog(ActionType.Delete)]
        public ActionResult DeleteFilterConfiguration(long id)
        {
            // The delete is logged before it is attempted, so the log entry is written even when
            // the deletion then fails.
            Logger.LogDeleteMessage(Logger.GetLogFilterMessage(id.ToStringInvariant()));
            var result = DeleteFilterConfigurationImpl(id);
            // A null result or an empty message is sent as a new, empty
            // SaveConfigurationMessageModel, so the client always receives an object.
            return Json(string.IsNullOrEmpty(result?.Message) ? new SaveConfigurationMessageModel() : result, JsonRequestBehavior.AllowGet);
        }

        #region run batch task

        [FRSecurity]
        [AcceptVerbs(HttpVerbs.Post)]
        public virtual ActionResult PreprocessBatchTaskParams(string handlerType, string taskParamsJson = null, string additionalData = null)
        {
            // Parameters are deserialised outside the try block, so errors from finding the
            // handler or parsing the JSON are not turned into a 403 response.
            var jobHandler = JobHandlerHelper.GetJobHandler(handlerType);
            var taskParams = jobHandler.DeserializeParams(taskParamsJson);
            try
            {
                // Returns the handler's parameter metadata as JSON. A missing functional right and
                // any other exception alike give a 403 whose description is the exception message.
                var paramsMetaData = jobHandler.GetPreprocessedParamsMetaData(taskParams, EntityType, additionalData).ToList();
                return new JsonResult { Data = paramsMetaData };
            }
            catch (NoFunctionalRightException e)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.Forbidden, e.Message);
            }
            catch (Exception e)
            {
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.Forbidden, e.Message);
            }
        }

        /// <summary>
        /// Accepts GET and POST and always saves jobs through the handler's default path.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public virtual ActionResult RunBatchTaskWithParams(string handlerType, string taskParamsJson = null)
        {
            return RunBatchTaskWithParamsImpl(handlerType, taskParamsJson);
        }

        /// <summary>
        /// When saveJobAct is given, the job it returns is stored with an update through the
        /// heavy-job repository instead of SaveNewJob. This lets derived controllers change a job
        /// before it is persisted.
        /// </summary>
        protected ActionResult RunBatchTaskWithParamsImpl(string handlerType, string taskParamsJson, Func<IJobHandler, HeavyJob, HeavyJob> saveJobAct = null)
        {
            var jobHandler = JobHandlerHelper.GetJobHandler(handlerType);

            // Collects id and message pairs, both those the handler adds while creating jobs and
            // those from failed saves below.
            var additionalErrors = new List<(object, string)>();
            // ToList creates every job before the first one is saved.
            foreach (var heavyJob in jobHandler.CreateJobs(taskParamsJson, additionalErrors).ToList())
            {
                // Each job is saved while holding a Redis lock keyed by its handler name joined to
                // its data bag, so requests for a job with the same key save one at a time.
                using (RedisLockManager.AcquireLock(heavyJob.HandlerName + heavyJob.DataBag))
                {
                    try
                    {
                        if (saveJobAct != null)
                        {
                            IocContainer.Get<IHeavyJobRepository>().Update(saveJobAct(jobHandler, heavyJob), false);
                        }
                        else
                        {
                            jobHandler.SaveNewJob(heavyJob, false, true);
                        }
                    }
                    catch (Exception e)
                    {
                        // The error id is taken from the exception's Data["Id"] when present.
                        // Otherwise it is an empty string when TId is string, or default(TId), for
                        // example 0 when TId is long.
                        if (e.Data?.Contains("Id") == true)
                        {
                            additionalErrors.Add((e.Data["Id"], e.Message));
                        }
                        else if (typeof(TId) == typeof(string))
                        {
                            additionalErrors.Add((string.Empty, e.Message));
                        }
                        else
                        {
                            additionalErrors.Add((default(TId), e.Message));
                        }

                        // The notification text joins every message collected so far, one per
                        // line. When several saves fail, each later notification repeats the
                        // earlier messages, including those reported during job creation.
                        var notification = new Notification
                        {
                            Origin = NotificationOrigin.Web,
                            Type = NotificationType.Error,
                            Title = MiroLin.Web.SR.RunTaskImpossibleDialogCaption,
                            Data = string.Join(Environment.NewLine, additionalErrors.Select(error => error.Item2))
                        };

                        var notificationRepository = IocContainer.Get<INotificationRepository>();
                        // The notification goes to the current user only, on the "batch_task_chat"
                        // channel. The loop goes on with the remaining jobs after a failure.
                        notificationRepository.SaveAndPublishNotificationForUsers(notification, new List<User>
                        {
                            IocContainer.Get<IUserSession>().CurrentUser.Entity
                        }, "batch_task_chat");
                    }
                }
            }

            var redirectUrl = Request.Params["RedirectUrl"];
            // A RedirectUrl that points off this site is discarded, so the response falls back to
            // GetRedirect().
            if (redirectUrl != null && !IsRedirectWithinSite(redirectUrl))
            {
                redirectUrl = null;
            }
            return RedirectTo(redirectUrl ?? GetRedirect());
        }

        private bool IsRedirectWithinSite(string url)
        {
            if (Url.IsLocalUrl(url))
            {
                return true;
            }
            return Uri.TryCreate(url, UriKind.Absolute, out var absolute)
                && (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                && Request.Url != null
                && string.Equals(absolute.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
        }

        public virtual ActionResult ProcessBatchTaskErrors(IDictionary<TId, string> fullErrorMessagesList, string redirectUrl)
        {
            return _emptyActResult;
        }
        #endregion

        /// <summary>
        /// Kept out of routing and used by code that needs the same filter list as
        /// UpdateFiltersList for a selected filter.
        /// </summary>
        [NonAction]
        public IEnumerable<TaskConfigurationItem> GetFilterList(long selectedFilterId)
        {
            return FilterHelper.GetFiltersForList(ControllerContext, selectedFilterId, GetRequiredFilters());
        }

        protected void LogReloadGrid()
        {
            Logger.LogMessage("Change grid params on " + GetAHrefForReferer());
        }

        protected virtual void InitializeScriptsForIndex()
        {
            // Writes a script that creates window.url if needed and stores the PDF and Excel modal
            // URLs. The links are built from GetType(), so they point at the derived controller's
            // own actions.
            JavascriptHelper.AddCustomGridScript(ViewData, "BaseFilterCustomUrl",
                $"window.url = window.url || {{ }};" +
                $"window.url.pdfSettingsModal = \"{ControllerTools.GetControllerActionLink(GetType(), "GetPdfSettingsModal")}\";" +
                $"window.url.excelSettingsModal = \"{ControllerTools.GetControllerActionLink(GetType(), "GetExcelSettingsModal")}\";");
        }
        
        protected virtual void SaveLinkToFavorites(LinkOfListP link, string moduleName, long portletId = 0,
            long dashboardId = 0, int columnNum = 1)
        {
            Logger.LogMessage("Save " + GetAHrefForReferer() + " to favorites");
            if (link == null)
            {
                return;
            }

 
            // Filter and layout names are matched without case. They are logged only when they are
            // non-empty.
            var filterPar =
                link.Params.FirstOrDefault(p => string.Equals(p.Name, "FILTERNAME", StringComparison.InvariantCultureIgnoreCase))
                    ?.Value;
            var layoutPar =
                link.Params.FirstOrDefault(p => string.Equals(p.Name, "LAYOUTNAME", StringComparison.InvariantCultureIgnoreCase))
                    ?.Value;
            if (!string.IsNullOrEmpty(filterPar))
            {
                Logger.LogFilter(filterPar);
            }
            if (!string.IsNullOrEmpty(layoutPar))
            {
                Logger.LogView(layoutPar);
            }

            Dashboard dashboard;
            // Id 0 means a new default, one-column dashboard on the current user's private
            // profile. The user's cached task items are cleared in that case; an unknown existing
            // id ends the method without saving.
            if (dashboardId == 0)
            {
                dashboard = new Dashboard
                {
                    Columns = 1,
                    Name = SR.NewDashboard,
                    Portlets = new HashSet<Portlet>(),
                    IsDefault = true,
                    HasWidgetsBar = false,
                    ModuleName = moduleName,
                    Profile = IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile
                };

                CacheOfTaskItems.ClearUserTasks();
            }
            else
            {
                dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Get(dashboardId, (EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations));
                if (dashboard == null)
                {
                    return;
                }
            }
            // Modification rights are checked before a portlet or the link is attached, so a
            // failed check leaves the loaded dashboard unchanged.
            IocContainer.Get<IDashboardHelper>().CheckDashboardModificationRights(dashboard);

            Portlet portlet;
            // Id 0 creates a ListOfLinks portlet placed after the column's last portlet and adds
            // it to the dashboard; an unknown existing portlet id ends the method with nothing
            // saved.
            if (portletId == 0)
            {
                portlet = new Portlet
                {
                    Column = columnNum,
                    Name = SR.LinksPortlet,
                    Position = GetPosition(dashboard, columnNum),
                    IsMimimised = false,
                    ReferenceTaskId = null,
                    Owner = dashboard,
                    Type = PortletType.ListOfLinks
                };
                dashboard.Portlets.Add(portlet);
            }
            else
            {
                portlet = IocContainer.Get<IRepository<Portlet, long>>().Get(portletId, (EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations));
                if (portlet == null)
                {
                    return;
                }
            }

            // Each parameter is pointed back at the link before the link is stored.
            foreach (var param in link.Params)
            {
                param.Owner = link;
            }
            // The position is the link count before adding, so positions run from zero in adding
            // order: a portlet holding two links gives the new link position 2.
            link.PositionInList = portlet.Links.Count;
            portlet.Links.Add(link);

            // The dashboard and the portlet are updated in one transaction. A new portlet reaches
            // the database through the dashboard's Portlets collection; a new dashboard's save stores
            // its portlet with the link.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                IocContainer.Get<IRepository<Dashboard, long>>().Update(dashboard);
                if (dashboardId != 0)
                    IocContainer.Get<IRepository<Portlet, long>>().Update(portlet);
            });
            // Runs only after the transaction completes.
            DashboardModel.ClearDashboardHelper();
        }

        /// <summary>
        /// A predefined dashboard can never be edited. For group and personal profiles the user
        /// needs the matching right and the profile must be the user's own group or private
        /// profile. For a public profile only the right is checked. Other profile types pass with
        /// no check.
        /// </summary>
        protected void CheckDashboardEditRights(Dashboard dashboard)
        {
            if (dashboard == null)
            {
                throw new ArgumentNullException(nameof(dashboard));
            }
            Func<Type, bool> isGranted = t => IocContainer.Get<IFunctionalRightProcessor>()
                .IsRightGranted<DashboardManagementRights>(t, dashboard, true).Granted;
            if (dashboard.IsPredefined)
            {
                throw new BLException(SR.ErrorPredefinedDashEdit);
            }
            switch (dashboard.Profile.Type)
            {
                case UserProfileType.Group:
                    if (!isGranted(typeof(ManageGroupDashboardRight)))
                    {
                        throw new BLException(SR.ErrorGroupDashEditRight);
                    }
                    if (dashboard.Profile != IocContainer.Get<IUserSession>().CurrentUser.Entity.GroupProfile)
                    {
                        throw new BLException(SR.ErrorGroupDashEdit);
                    }
                    break;
                case UserProfileType.Public:
                    if (!isGranted(typeof(ManagePublicDashboardRight)))
                    {
                        throw new BLException(SR.ErrorPublicDashEditRight);
                    }
                    break;
                case UserProfileType.Personal:
                    if (!isGranted(typeof(ManagePrivateDashboardRight)))
                    {
                        throw new BLException(SR.ErrorPrivateDashEditRight);
                    }
                    if (dashboard.Profile != IocContainer.Get<IUserSession>().CurrentUser.Entity.PrivateProfile)
                    {
                        throw new BLException(SR.ErrorPrivateDashEdit);
                    }
                    break;
            }
        }

        protected int GetPosition(Dashboard dashboard, int columnNum)
        {
            if (dashboard == null)
            {
                throw new ArgumentNullException(nameof(dashboard));
            }
            // Gives 1 when the column holds only Info portlets or none. Otherwise it gives one
            // past the highest position of all portlets in that column, Info portlets included.
            // For example, column 2 with a list at position 2 and an Info portlet at 5 gives 6.
            return dashboard.Portlets.Any(x => x.Type != PortletType.Info && x.Column == columnNum)
                ? dashboard.Portlets.Where(p => p.Column == columnNum).Max(p => p.Position) + 1
                : 1;
        }

        protected virtual void PrepareViewModel(Type vmConfigType, string prefix = null)
        {
            // Sets up the view model configurator with default additional controller info and the
            // optional parameter prefix, then clears the factory's owner property.
            SetViewModelConfiguratorInfo(vmConfigType, null, new ViewModelVariationParameters
            {
                AdditionalControllerInfo = new BaseAdditionalControllerInfo(),
                ControllerParameterNamePrefix = prefix
            });
            ViewModelFactory.ClearOwnerProperty();
        }

        public JsonResult GetFilterItemMeta(string id)
        {
            // Looks up the filter tree node for this entity type by id and works out how its value
            // is edited. The dictionary values it yields become the dropdown options.
            var node = ViewHelper.GetTreeListItemData(EntityType, TreeType.Filter, id);
            var path = new PropertyPathInfo(node.Id);
            var filterValueType = FilterGridHelper.GetFilterValueType(node, path, out var dictionaryValue);
            var dictValues = new List<object>();
            if (dictionaryValue != null)
            {
                // A blank option comes first so that no value can be chosen; each entry's value is
                // serialised to JSON for display.
                dictValues.Add(new { val = "", name = "" });
                dictValues.AddRange(
                    dictionaryValue.Select(
                        e => new
                            {
                                val = e.Key, 
                                name = JSON.ToString(e.Value)
                            }));
            }
            var lookupLink = ControllerTools.GetLookupAreaAndControllerNameForProperty(path, ControllerContext, out var lookupArea, out var lookupController, out var preLookupProp);
            // A missing or unparsable isForConditionFilter value leaves the flag false.
            var isForConditionFilterParsed = bool.TryParse(Request.Params["isForConditionFilter"], out var isForConditionFilter);
            // The type name is unwrapped from Nullable, so int? is reported as "Int32". All four
            // lookup URLs use the controller and area found for the property's lookup.
            return Json(new
            {
                id = node.Id,
                fullName = node.FullName,
                nonHieroglyphName = node.NonHieroglyphName,
                result = filterValueType,
                type = Nullable.GetUnderlyingType(node.Type)?.Name ?? node.Type.Name,

                SelectorLookupUrl = Url.Action("ConfigurationLookup", lookupController, new { lookupArea = lookupArea }),
                SelectedLookupUrl = Url.Action("LoadSingleLookup", lookupController, new { lookupArea = lookupArea }),
                SelectedMultiLookupUrl = Url.Action("LoadMultiLookup", lookupController, new { lookupArea = lookupArea }),
                MultiLookupListUrl = Url.Action("GetFilterLookupIdsList", lookupController, new { lookupArea = lookupArea }),

                lookupPath = lookupLink,
                lookupPath_afn = lookupLink.PropertyPath_AsFieldName,

                preLookupPath = preLookupProp,
                preLookupPath_afn = preLookupProp.PropertyPath_AsFieldName,

                dictValue = dictValues.ToArray(),
                canHaveAggregates = FilterGridHelper.CheckIfFilterCanHasAggregates(node, isForConditionFilter)
            });
        }
    }
}
