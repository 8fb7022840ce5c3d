/*
 * Abstract base for dashboard portlet controllers that show a filtered grid of TEntity and let
 * users keep their own saved filter configurations. ConfigSecurityRepo maps each action to a read,
 * create or delete functional right in TFRContainer. Reads go through GetDefaultFilter and
 * GetQFModel, which turn a filter id and the posted quick-filter values into a filled
 * TFilterModel. SaveFilterConfiguration writes a filter inside a transaction and then clears the
 * projection, menu and task caches. Subclasses supply Index, _Reload, LayoutConfigurationList and
 * the predefined portlet config model.
 */
using MiroLin.Tools;
using FluentSecurity;
using FluentSecurity.Configuration;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using ALRIMEX.Web.Main.Models.TaskModel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace ALRIMEX.Web.Main.Controllers.Widgets
{
    public abstract class BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer> : BaseFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, IDashboardModelController
        where TEntity : Entity<TId>
        where TId : IEquatable<TId>
        where TFilterEntity : BaseEntityFilterParameters, new()
        where TFilterModel : SimpleGridFilterModel<TFilterEntity>, new()
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// Lazy, so the repository is resolved on the first FilterRepo access rather than when the
        /// controller is built.
        /// </summary>
        private readonly Lazy<IEntityProjectionSettingsRepository<TFilterEntity>> _filterRepo;
        protected IEntityProjectionSettingsRepository<TFilterEntity> FilterRepo => _filterRepo.Value;

        [MiroLin.Web.ActionFilters.ReadOnlyContextAttribute]
        public abstract ActionResult _Reload(string filterId, string viewId, TFilterModel qf, int page = 1, int pageSize = 10);

        [MiroLin.Web.ActionFilters.ReadOnlyContextAttribute]
        public abstract ActionResult Index(string filterId, string viewId, TFilterModel qf, int page = 1, int pageSize = 10);

        protected BasePortletFilterController(Lazy<IBaseFilterControllerHelper<TEntity, TId, TFilterEntity, TFilterModel>> filterControllerHelper, Lazy<IEntityProjectionSettingsRepository<TFilterEntity>> filterRepo) : base(filterControllerHelper)
        {
            _filterRepo = filterRepo;
        }

        /// <summary>
        /// Runs the base registrations first, then adds this class's actions. Each lambda only
        /// names an action, so its null and zero arguments are never evaluated. Passing GetType()
        /// registers the rule for the concrete subclass, not for this generic base.
        /// </summary>
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null) { throw new ArgumentNullException(nameof(configurator)); }

            base.ConfigSecurityRepo(configurator);
            var values = new[]
            {
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x._Reload(null, null, null, 0, 0))),
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x._ReloadQF(null, null))),
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x.FilterConfigurationTab(0L))),
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x.FilterConfiguration(null))),
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x.Index(null, null, null, 0,0))),
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x.LayoutConfigurationList(0L))),
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x.GetFilterDescription(null, null))),
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>)(x => x.QuickFilterConfigurationTab(null))),
            };
            // Every view, reload, description and configuration-list action needs only the read
            // right.
            values.ForEach(cc => ConfigureReadRights(cc));

            var saveValues = new[]
            {
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x.SaveFilterConfiguration(null))),
            };
            saveValues.ForEach(cc => ConfigureCreateRights(cc));

            var deleteValues = new[]
            {
                configurator.For(GetType(), (Expression<Func<BasePortletFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>) (x => x.DeleteFilterConfiguration(0))),
            };
            deleteValues.ForEach(cc => ConfigureDeleteRights(cc));
        }
        /// <summary>
        /// Virtual so a subclass can demand a different or extra right for the read-only actions.
        /// The same holds for the create and delete hooks below.
        /// </summary>
        protected virtual void ConfigureReadRights(IPolicyContainerConfiguration policyContainer)
        {
            policyContainer.RequireFunctionalRight<TFRContainer>(typeof(ReadRight));
        }
        protected virtual void ConfigureCreateRights(IPolicyContainerConfiguration policyContainer)
        {
            policyContainer.RequireFunctionalRight<TFRContainer>(typeof(CreateRight));
        }
        protected virtual void ConfigureDeleteRights(IPolicyContainerConfiguration policyContainer)
        {
            policyContainer.RequireFunctionalRight<TFRContainer>(typeof(DeleteRight));
        }


        #region Filter methods
        [MiroLin.Web.ActionFilters.ReadOnlyContextAttribute]
        [HttpPost]
        public virtual ActionResult _ReloadQF(string filterId, TFilterModel qf)
        {
            TFilterModel filterModel = GetQFModel(GetDefaultFilter(filterId), qf);
            var result = filterModel.GetParamValuesJSON();

            return Content(result, "application/json");
        }

        /// <summary>
        /// The model JSON is parsed before the status wrapper runs. Every outcome, failure
        /// included, is returned to the client as a JSON object with result and message fields.
        /// </summary>
        public override ActionResult SaveFilterConfiguration(string model)
        {
            TFilterModel qf = FilterHelper.GetFilterFromJsonTyped(model);
            var actionResult = DoActionWithJsonStatus(() =>
            {
                // A filter must belong to a profile, so an empty or whitespace ProfileId is
                // refused before anything is read or written.
                if (string.IsNullOrWhiteSpace(qf.ProfileId))
                {
                    return JSON.SerializeObject(new { result = "failed", message = SR.CannotSaveWithNoProfile }, new Newtonsoft.Json.Converters.StringEnumConverter());
                }

                ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
                bool isNew = true;
                long filterId = default(long);
                // A missing, unparsable or zero form value means a new filter. For example, "15"
                // means update filter 15, while "" or "0" means create one.
                bool hasFilterId = long.TryParse(Request.Form["filterId"], out filterId) && filterId != default(long);
                // An id counts only when it is among the current user's saved settings for this
                // entity type, so an id belonging to another user or type is refused.
                if (hasFilterId && !FilterRepo.GetSettingsForCurrentUser(typeof(TEntity), SavedConfigSuffix).Any(x => x.Id == filterId))
                {
                    return JSON.SerializeObject(new { result = "failed", message = "Filter not found" }, new Newtonsoft.Json.Converters.StringEnumConverter());
                }

                sessionHelper.DoInTransaction(() =>
                {
                    // Stays null for a new filter, so GetFilterEntity has no existing entity to
                    // update.
                    TFilterEntity newFilter = default(TFilterEntity);
                    if (hasFilterId)
                    {
                        newFilter = FilterRepo.Get(filterId, EagerLoadingMode.FirstLevelRelations);
                        isNew = false;
                    }

                    var updatedFilter = qf.GetFilterEntity(newFilter);
                    // The suffix and entity path are what GetSettingsForCurrentUser matches on, so
                    // without them the saved filter would not appear in this portlet's list.
                    updatedFilter.EntityPathSuffix = SavedConfigSuffix;
                    updatedFilter.EntityPath = typeof(TEntity).FullName;

                    FilterRepo.Update(updatedFilter);
                    // For a new filter the Id is known only after Update. It is copied out so the
                    // cache clearing and the response can use it.
                    filterId = updatedFilter.Id;
                });
                // Runs after the transaction, using the isNew and filterId values set inside it.
                // Menus and task lists are cleared as well, since they may be built from the saved
                // filters.
                FilterRepo.ClearProjectionSettingsQueryCache(isNew, filterId);
                MenuModel.ClearUserMenusCache();
                CacheOfTaskItems.ClearUserTasks();
                return JSON.SerializeObject(new { result = "succeed", message = "Filter saved", id = filterId }, new Newtonsoft.Json.Converters.StringEnumConverter());
            });
            return Content(actionResult, "application/json");
        }
        #endregion

        [MiroLin.Web.ActionFilters.ReadOnlyContextAttribute]
        public abstract JsonResult LayoutConfigurationList(long viewId);

        /// <summary>
        /// NonAction keeps MVC from exposing this as an action.
        /// </summary>
        [NonAction]
        public abstract GridPortletConfigModel GetGridPortletPredefinedConfigModel(string id);

        [HttpPost]
        [MiroLin.Web.ActionFilters.ReadOnlyContextAttribute]
        public ActionResult GetFilterDescription(string filterId, TFilterModel qf)
        {
            // Resolves the filter the same way as _ReloadQF but returns a readable description of
            // its items instead of parameter values.
            var result = GetQFModel(GetDefaultFilter(filterId), qf).GetFilterItemsDescription();
            return Json(new { description = result });
        }

        #region Filter Helpers

        /// <summary>
        /// The result depends on whether filterId parses and whether the user has a default saved
        /// filter. If "abc" is passed and a default exists, the parse is skipped and the default is
        /// returned. If "abc" is passed and there is no default, the id counts as 0 and null is
        /// returned. If "42" is passed and matches nothing, the fallback returns the first saved
        /// filter, defaults first, or null when none are saved.
        /// </summary>
        protected TFilterEntity GetDefaultFilter(string filterId)
        {
            var filterRepo = IocContainer.Get<IEntityProjectionSettingsRepository<TFilterEntity>>();
            var savedFiltersByType = filterRepo.GetSettingsForCurrentUser(typeof(TEntity), SavedConfigSuffix);
            var result = default(TFilterEntity) as BaseEntityFilterParameters;
            var isParsed = long.TryParse(filterId, out var typedFilterId);
            var hasDefaultConfig = savedFiltersByType.Any(x => x.IsDefault);
            if (isParsed || !hasDefaultConfig)
            {
                if (typedFilterId == default(long))
                {
                    return default(TFilterEntity);
                }
                // Predefined ids are looked up among the predefined filters for this entity, other
                // ids among the user's saved ones.
                result = BaseEntityFilterParameters.IsPredefinedeId(typedFilterId)
                    ? filterRepo.GetPredefinedFilters<TEntity, TFilterEntity>(SavedConfigSuffix).FirstOrDefault(t => t.Id == typedFilterId)
                    : savedFiltersByType.FirstOrDefault(x => x.Id == typedFilterId);
            }
            return (TFilterEntity)result ?? savedFiltersByType.OrderByDescending(x => x.IsDefault).FirstOrDefault();
        }

        /// <summary>
        /// Each new model carries the current user's profiles as an "Id In" prefilter, with ids
        /// joined by ";". For example, profiles 3 and 7 give "3;7". The first Personal profile
        /// becomes the default profile; if there is none, null is serialized.
        /// </summary>
        protected TFilterModel CreateNewFilterModel()
        {
            var currentUserProfiles = GetCurrentUserProfileItems();
            var newFilter = new TFilterModel();
            var profilesFilterBuilder = new EntityFilterParametersBuilder<UserProfile, long>();
            profilesFilterBuilder.Add(entity => entity.Id, FilterOperator.In, string.Join(";", currentUserProfiles.Select(x => x.Id)));
            newFilter.CurrentUserProfilesForPrefilterJSON = profilesFilterBuilder.SerializeJson();
            newFilter.DefaultUserProfileJSON = JSON.SerializeObject(currentUserProfiles.FirstOrDefault(x => x.Type == UserProfileType.Personal));

            return newFilter;
        }

        /// <summary>
        /// Builds a fresh model and turns each required item into a configuration item, using the
        /// item's name as the property path.
        /// </summary>
        protected override IEnumerable<ConfigurationFilterItem> GetRequiredFilters()
        {
            var items = CreateNewFilterModel().GetItems();
            return items.Where(x => x.IsRequired).Select(x => new ConfigurationFilterItem
            {
                IsRequired = x.IsRequired,
                PropertyPath = x.Name
            });
        }

        /// <summary>
        /// Starts from a fresh model so the profile prefilter is always set. It then loads the
        /// saved filter, which may be null, and lays the posted values over it, so request values
        /// win over stored ones.
        /// </summary>
        protected TFilterModel GetQFModel(TFilterEntity filter, TFilterModel qf, bool isNew = true)
        {
            var filterModel = CreateNewFilterModel();
            filterModel.Init(filter, isNew);
            if (qf != null)
            {
                filterModel.Extend(qf);
            }
            return filterModel;
        }
        #endregion
        #region Unused

        [NonAction]
        public IEnumerable<EntityFilterParameters> GetPredefinedFiltersList()
        {
            Logger.LogFilter("Not implemented call via GetPredefinedFiltersList()");

            return Enumerable.Empty<EntityFilterParameters>();

        }

        #endregion
    }
}
