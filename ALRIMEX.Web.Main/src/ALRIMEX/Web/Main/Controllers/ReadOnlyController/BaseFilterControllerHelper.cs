/*
 * Supplies the shared logic behind filter and grid controllers for one entity type. It works out
 * which entity type access rights are checked against, and loads or deletes the current user's
 * saved layout and filter settings within the SavedConfigSuffix scope. It turns those settings
 * into list items for the UI, with a synthetic default entry at index 0 and predefined entries
 * after it. It also builds filter items from index parameters, id lists, grouping keys and
 * pre-filter JSON. Init should run before any call that reads SavedConfigSuffix, and setting
 * repositories are resolved from IocContainer on each call.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;
using Castle.Core.Logging;
using FastEnumUtility;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Logging;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.PDF;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using ALRIMEX.Web.Main.Models.TaskModel;
using Telerik.Windows.Documents.Model;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{
    /// <summary>
    /// Adds saved-filter handling on top of the base grid helper: TFilterParameters is the stored
    /// form of a filter, and TFilterModel is the optional bound model that reflection reads in
    /// place of the parameters when the container supplies one.
    /// </summary>
    public class BaseFilterControllerHelper<TEntity, TId, TFilterParameters, TFilterModel> : BaseModuleGridControllerHelper<TEntity, TId>, 
        IBaseFilterControllerHelper<TEntity, TId, TFilterParameters, TFilterModel>, IDisposable, IBaseModuleGridControllerHelper<TEntity, TId>
        where TEntity : IEntity<TId> 
        where TId : IEquatable<TId> 
        where TFilterParameters : BaseEntityFilterParameters, new() 
        where TFilterModel : class, IFilterModel
    {
        /// <summary>
        /// A static field in a generic class exists once per closed generic type, so each
        /// TEntity/TFilterParameters combination shares its own logger instance.
        /// </summary>
        private static readonly ILogger _log = LogTools.GetCurrentClassLogger();

        /// <summary>
        /// Kept lazy so that no session is created until a method actually reads SessionHelper;
        /// Dispose sets it to null.
        /// </summary>
        private Lazy<ISessionHelper> _sessionHelper;

        protected ISessionHelper SessionHelper
        {
            // After Dispose this throws NullReferenceException, because the Lazy wrapper itself
            // has been dropped.
            get { return _sessionHelper.Value; }
        }

        /// <summary>
        /// Scopes every repository and predefined-view lookup in this helper; it stays null until
        /// Init or the setter assigns it.
        /// </summary>
        public string SavedConfigSuffix { get; set; }

        /// <summary>
        /// Caches the result of GetEntityType; null means not yet computed.
        /// </summary>
        private Type _entityType = null;

        /// <summary>
        /// Only stores the lazy wrappers, so neither the session nor the session storage is created
        /// during construction.
        /// </summary>
        public BaseFilterControllerHelper(Lazy<ISessionHelper> sessionHelper, 
            Lazy<IMvcSessionStorage> mvcSessionStorage)
        {
            _sessionHelper = sessionHelper;
            this.MvcSessionStorage = mvcSessionStorage;
        }
        
        public void Init(string savedConfigSuffix)
        {
            SavedConfigSuffix = savedConfigSuffix;
        }

        /// <summary>
        /// Get-only, so the constructor is the only place it is assigned.
        /// </summary>
        public Lazy<IMvcSessionStorage> MvcSessionStorage { get; }

        /// <summary>
        /// Drops the reference only; the session helper itself is not disposed here, and later use
        /// of SessionHelper fails.
        /// </summary>
        public virtual void Dispose()
        {
            _sessionHelper = null;
        }

        /// <summary>
        /// Every use goes through GetEntityType, so the view-to-business-entity resolution is
        /// computed at most once per instance.
        /// </summary>
        protected Type EntityType => GetEntityType();

        /// <summary>
        /// The first call decides the type and caches it. For example, if TEntity is a view class
        /// deriving from the business entity returned by GetBusinessEntityTypeFromViewModel, that
        /// base type is used; otherwise TEntity stays. There is no locking, so concurrent first
        /// calls each compute the same value.
        /// </summary>
        public Type GetEntityType()
        {
            if (_entityType != null)
                return _entityType;

            _entityType = typeof(TEntity);
            
            // Если сущность - это представление, то нам нужно определить её бизнес-сущность,
            // по которой считать права доступа
            Type viewBEType = _entityType.GetBusinessEntityTypeFromViewModel();
            if (viewBEType != null)
            {
                // Если бизнес-сущность зависима от представления (TEntity), а не наоборот,
                // то не подменяем тип сущности
                if (_entityType.IsSubclassOf(viewBEType))
                {
                    _entityType = viewBEType;
                }
            }

            return _entityType;
        }

        /// <summary>
        /// Thin wrapper that exposes the helper's two storage keys for a type to derived classes.
        /// </summary>
        protected void GetEntityKeysForSaving(Type tp, out string entityPath, out string entityPath1)
        {
            EntityProjectionSettingsHelper.GetEntityKeysForSaving(tp, out entityPath, out entityPath1);
        }
        
        /// <summary>
        /// Deletes model
        /// </summary>
        /// <param name="modelId">id of model</param>
        /// <returns>
        /// Null if success, error otherwise
        /// </returns>
        public string DeleteConfiguration<TParameters, TFRContainer>(
            long modelId, Action afterDeleteAct = null)
            where TParameters : EntityProjectionSettingParameters, new()
            where TFRContainer : FunctionalRightsContainer
        {
            // Success yields String.Empty, so callers test for an empty string rather than null.
            string errorMessage = String.Empty;

            // Predefined ids are rejected before any repository or transaction is touched.
            if (EntityProjectionSettingParameters.IsPredefinedeId(modelId))
            {
                errorMessage = SR.DefaultConfigCannotDelete;
                return errorMessage;
            }

            try
            {
                var rep = IocContainer.Get<IEntityProjectionSettingsRepository<TParameters>>();

                // The delete and afterDeleteAct run inside the same DoInTransaction delegate, the
                // callback directly after the delete.
                SessionHelper.DoInTransaction(
                    () =>
                    {
                        rep.Delete(modelId);
                        afterDeleteAct?.Invoke();
                    });

                //нужно очищать только кеш региональных настроек
                UserCultureLocalizationHelper.ClearRegionaSettingsCache();
                
                // The cache-clearing steps run only if the transaction call returned without
                // throwing; an exception jumps past all of them.
                rep.ClearProjectionSettingsQueryCache(isCreation: false, id: modelId);

                /*При экспорте могли создаться новые таски*/
                MenuModel.ClearUserMenusCache();
                CacheOfTaskItems.ClearUserTasks();
            }
            catch (Exception ex)
            {
                // Any exception is turned into a display message and returned, so callers never
                // see the exception itself, and the caches stay as they were.
                errorMessage = ex.GetMessageToDisplay(true);
            }

            return errorMessage;
        }

        /// <param name="configurationId">id конфигурации</param>
        public TParameters LoadTaskSettings<TParameters>(string configurationId)
            where TParameters : EntityProjectionSettingParameters, new()
        {
            // Returns the single matching configuration, or the first default one by profile type
            // then code, or null when none qualifies.
            return GetTaskSettingsLoader<TParameters>(configurationId).FirstOrDefault();
        }

        /// <param name="configurationId">id конфигурации</param>
        protected IReadOnlyCollection<TParameters> GetTaskSettingsLoader<TParameters>(string configurationId)
            where TParameters : EntityProjectionSettingParameters, new()
        {
            long configId;

            // The current user's settings are fetched first, even when the id then leads to an
            // empty result.
            IReadOnlyCollection<TParameters> availableSettingsLoader = IocContainer
                .Get<IEntityProjectionSettingsRepository<TParameters>>()
                .GetSettingsForCurrentUser(EntityType, SavedConfigSuffix);

            // For example, "42" keeps only the setting with Id 42, while "0" or a predefined id
            // yields an empty collection. A non-numeric value, including null or empty, falls
            // through to the default-settings branch.
            if (long.TryParse(configurationId, out configId))
            {
                if (EntityProjectionSettingParameters.IsPredefinedeId(configId) || configId == 0)
                    return Array.Empty<TParameters>();

                availableSettingsLoader = availableSettingsLoader
                    .Where(x => x.Id == configId)
                    .ToList();
            }
            else
            {
                // Several defaults can exist, so ordering by Profile.Type and then Code makes the
                // choice made by FirstOrDefault deterministic.
                availableSettingsLoader = availableSettingsLoader
                    .Where(x => x.IsDefault)
                    .OrderBy(x => x.Profile.Type)
                    .ThenBy(x => x.Code)
                    .ToList();
            }

            return availableSettingsLoader;
        }

        /// <summary>
        /// Writes query-cache and second-level-cache counters for the session at debug level; a
        /// null session throws before anything is logged.
        /// </summary>
        protected void PrintCacheStatisticsToLog(ISessionHelper session, string queryDisplayName)
        {
            if (session == null)
                throw new ArgumentNullException(nameof(session));

            _log.DebugFormat(Cult.Inv(), 
                   "\n--- Query statistics for: " + queryDisplayName + " ---\n"
                   + "Queries put in cache: {0}\nQueries not found in cache: {1}\nQueries retrieved from cache: {2}\n"
                   + "Entities put in cache: {3}\nCache hit count: {4}",
                session.SessionStatistics.QueryCachePutCount.ToStringInvariant(),
                session.SessionStatistics.QueryCacheMissCount.ToStringInvariant(),
                session.SessionStatistics.QueryCacheHitCount.ToStringInvariant(),
                session.SessionStatistics.SecondLevelCachePutCount.ToStringInvariant(),
                session.SessionStatistics.SecondLevelCacheHitCount.ToStringInvariant());
        }

        /// <summary>
        /// Собирает список дефолтных и кастомных лейаутов
        /// </summary>
        /// <typeparam name="TModel"></typeparam>
        /// <param name="controllerContext"></param>
        /// <param name="layoutId"></param>
        /// <returns></returns>
        public IList<TaskConfigurationItem> GetPredefinedLayouts<TModel>(ControllerContext controllerContext, long layoutId)
            where TModel : BaseGridModel
        {
            // Returned empty when HideAllPredefinedLayoutsSettings is on, so no predefined layout
            // is offered.
            List<TaskConfigurationItem> items = new List<TaskConfigurationItem>();

            if(IocContainer.Get<HideAllPredefinedLayoutsSettings>().Value)
                return items;

            // Each predefined view's Key is its id and its Value is its display name.
            var layouts = BaseGridModel.PredifinedInstance(typeof(TModel), SavedConfigSuffix).GetPredefinedViews();
            foreach (var view in layouts)
            {
                // Marked public and predefined; it is selected only when its key equals layoutId.
                var item = new TaskConfigurationItem(controllerContext, view.Key)
                {
                    ConfigurationName = view.Value,
                    Selected = layoutId == view.Key,
                    TaskId = view.Key,
                    ProfileName = "Public",
                    ProfileType = UserProfileType.Public,
                    IsPredefined = true
                };
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Конфигурации
        /// </summary>
        /// <param name="context"></param>
        /// <param name="configId"></param>
        /// <param name="defaultConfigName"></param>
        /// <returns></returns>
        public IList<TaskConfigurationItem> GetSavedConfigurations<TParameters>(
            ControllerContext context, long configId, string defaultConfigName)
            where TParameters : EntityProjectionSettingParameters, new()
        {
            // Resolved per call, so the repository instance is not kept on the helper.
            IEntityProjectionSettingsRepository<TParameters> rep = IocContainer.Get<IEntityProjectionSettingsRepository<TParameters>>();
            List<TaskConfigurationItem> items = new List<TaskConfigurationItem>();

            // Добавление кастомных конфигураций
            items.AddRange(rep.GetSettingsForCurrentUser(EntityType, SavedConfigSuffix)
                .OrderBy(configuration => configuration.Code)
                    .Select(configuration => TaskConfigurationItem.FromParameters<TParameters>(configuration, context, configId))
            );

            // Добавление дефолтной конфигурации
            TaskConfigurationItem defaultConfig = new TaskConfigurationItem(context, 0)
            {
                ConfigurationName = defaultConfigName ?? "DEFVIEW",
                Selected = configId==0,
                TaskId = 0,
                ProfileName = "Public",
                ProfileType = UserProfileType.Public,
                IsPredefined = true,
                IsDefaultConfig = !items.Exists(confItem => confItem.ProfileType == UserProfileType.Public && confItem.IsDefaultConfig)
            };
            // Inserted only after IsDefaultConfig is computed, so the Exists check never sees this
            // entry itself.
            items.Insert(0, defaultConfig);
            return items;
        }

        /// <summary>
        /// Virtual, so derived helpers can change how saved filters are turned into list items.
        /// </summary>
        public virtual IList<TaskConfigurationItem> GetSavedFiltersForList(ControllerContext context, 
            string defaultConfigName, long configId)
        {
            List<TaskConfigurationItem> items = new List<TaskConfigurationItem>();
            // The initial empty list is replaced by the query below, which builds the list from
            // the saved filters.
            IEntityProjectionSettingsRepository<TFilterParameters> rep = IocContainer.Get<IEntityProjectionSettingsRepository<TFilterParameters>>();

            //Фильтры элемента
            items = rep.GetSettingsForCurrentUser(EntityType, SavedConfigSuffix)
                .Select(
                    filter =>
                    {
                        // A layout id is passed as the reference task only when the filter's
                        // DefaultView is Specified; otherwise it is null.
                        TaskConfigurationItem tsItem = TaskConfigurationItem.FromParameters<TFilterParameters>(filter, context,
                            configId, filter.DefaultView == DefaultViewType.Specified ? (long?)filter.LayoutId : null);
                        // Generic entity filters describe themselves through their Filters
                        // collection as path/value pairs.
                        if (filter is EntityFilterParameters entityFilter)
                            tsItem.FilterInfo = entityFilter.Filters.Select(
                                fi => new TaskConfigurationItem.SimpleFilterInfo(fi.PropertyPath, fi.FilterPropertyValue));
                        else
                        {
                            // Other filter types are described by reflection, over the bound
                            // TFilterModel when the container provides one that implements the
                            // initer, otherwise over the parameters object itself.
                            object fltr = filter;
                            if (IocContainer.HasImplementationFor(typeof(TFilterModel)))
                            {
                                if(IocContainer.Get<TFilterModel>() is ISimpleGridFilterModelIniter<TFilterParameters> initedModel)
                                {
                                    // Init(filter, true) fills the model from the saved parameters
                                    // before its properties are read.
                                    initedModel.Init(filter, true); fltr = initedModel;
                                }
                                    
                            }

                            Type tp = fltr.GetType();

                            List<TaskConfigurationItem.SimpleFilterInfo> simpleFilterInfo = new List<TaskConfigurationItem.SimpleFilterInfo>();

                            // Every public instance property, inherited ones included, becomes one
                            // name/value entry in the description.
                            foreach (PropertyInfo propertyInfo in tp.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                            {
                                simpleFilterInfo.Add(
                                    new TaskConfigurationItem.SimpleFilterInfo(
                                        propertyInfo.Name, propertyInfo.GetValue(fltr)));
                            }

                            tsItem.FilterInfo = simpleFilterInfo;
                        }

                        return tsItem;
                    })
                .OrderByDescending(f => f.IsDefaultConfig)
                .ThenBy(f => f.ConfigurationName)
                .ToList();

            // Same synthetic id-0 entry as for configurations, but defaultConfigName is used as
            // given, with no fallback name.
            items.Insert(0, new TaskConfigurationItem(context, 0)
            {
                ConfigurationName = defaultConfigName,
                Selected = configId == 0,
                TaskId = 0,
                ProfileName = "Public",
                ProfileType = UserProfileType.Public,
                IsDefaultConfig = !items.Exists(confItem => confItem.ProfileType == UserProfileType.Public && confItem.IsDefaultConfig),
                RefTaskId = null,
                IsPredefined = true
            }
            );

            // Reading SessionHelper here creates the lazy session if nothing earlier did.
            PrintCacheStatisticsToLog(SessionHelper, "GetAvailableFilters");
            return items;
        }

        /// <summary>
        /// Кастомные фильтры, сохраненные для элемента навигации
        /// </summary>
        /// <param name="controllerContext"></param>
        /// <param name="filterId"></param>
        /// <param name="requiredFilters">Обязательные фильтры</param>
        /// <returns></returns>
        public IList<TaskConfigurationItem> GetFiltersForList(
            ControllerContext controllerContext,
            long filterId,
            IEnumerable<ConfigurationFilterItem> requiredFilters, string indexModel=null)
        {
            // "DEFFLTR" is the name given to the synthetic default filter at index 0.
            IList<TaskConfigurationItem> items = GetSavedFiltersForList(controllerContext, "DEFFLTR", filterId);

            // Marks each item as partial or not, depending on the required filters.
            items.ForEach(x => x.SetIsPartial(requiredFilters));

            if (IocContainer.Get<HideAllPredefinedFiltersSettings>().Value)
            {
                // Guarantees one selected item. For example, if filterId names a predefined filter
                // that is hidden and therefore absent, the synthetic default at index 0 becomes
                // selected. The other branch has no such fallback.
                if (!items.Any(f => f.Selected))
                    items[0].Selected = true;
                return items;
            }

            // Predefined filters for the resolved entity type, the parameters type, the suffix and
            // the optional index model.
            var predefinedFilters = EntityProjectionSettingsHelper
                .GetPredefinedFilters(this.GetEntityType(), typeof(TFilterParameters), SavedConfigSuffix, indexModel);

            foreach (var predefinedFilter in predefinedFilters)
            {
                // Each one is inserted at index 1, so they end up in reverse order: source A, B
                // gives [default, B, A, saved filters…]. Without a Specified view, RefTaskId
                // copies the index-0 entry's value, which GetSavedFiltersForList sets to null.
                items.Insert(1, new TaskConfigurationItem(controllerContext, predefinedFilter.Id)
                {
                    ConfigurationName = predefinedFilter.Code,
                    Selected = filterId == predefinedFilter.Id,
                    TaskId = predefinedFilter.Id,
                    ProfileName = "Public",
                    ProfileType = UserProfileType.Public,
                    IsPredefined = true,
                    RefTaskId = predefinedFilter.DefaultView == DefaultViewType.Specified
                        ? predefinedFilter.LayoutId
                        : items[0].RefTaskId
                });
            }
            
            return items;
        }

        public string BuildFilterExpressionString(List<ConfigurationFilterItem> filters)
        {
            // Builds the readable description against EntityType, so view models are described
            // through their resolved business entity.
            return BuildFilterExpression.BuildConfigurationFilterDescription(filters, EntityType);
        }

        public ConfigurationFilterItem GetIndexFilterParameter(string filterValue, 
                                                               string filterPropertyPath, 
                                                               string filterOperator)
        {
            // Null is returned when the path or value is missing; an empty operator alone does not
            // prevent a filter.
            if (filterPropertyPath.IsNullOrEmpty() || filterValue.IsNullOrEmpty())
                return null;
            
            // The path is parsed by PropertyPathInfo and cast back to a string, so the stored
            // PropertyPath is its normalised form.
            PropertyPathInfo ppi = new PropertyPathInfo(filterPropertyPath);
            ConfigurationFilterItem filter = new ConfigurationFilterItem
            {
                PropertyPath = (string)ppi
            };

            // An operator name that is missing or unparsable leaves Equal in place.
            // FastEnum.TryParse sets the out value to default when it fails, so an unknown name
            // does not keep Equal but yields the enum's default value.
            FilterOperator currentOperator = FilterOperator.Equal;
            if (!filterOperator.IsNullOrEmpty())
                FastEnum.TryParse(filterOperator, out currentOperator);

            // The filter always carries exactly one condition.
            filter.FilterList.Add(new FilterItem { Operator = currentOperator, FilterValue = filterValue });

            return filter;
        }

        public MiroLin.BL.FilterParameter GetIdsFilterParameter(IEnumerable<TId> ids)
        {
            // The path is built from EntityType itself rather than from a property name.
            PropertyPathInfo propertyPathInfo = new PropertyPathInfo(EntityType);
            // Ids are joined with commas using their string form, for example 1, 2, 3 becomes
            // "1,2,3"; a null or empty sequence gives an empty string.
            string propertyValue = ids != null ? string.Join(",", ids) : String.Empty;

            return new MiroLin.BL.FilterParameter(propertyPathInfo)
            {
                Operator = FilterOperator.In, PropertyValue = propertyValue
            };
        }

        /// <param name="guiParamsView">Текущее представление</param>
        /// <param name="groupingLevel">Текущий уровень группировки, соответствует порядку в iEntityViewGroupingParametersOrderable</param>
        /// <param name="groupingKey">Текущая строка группировки</param>
        /// <returns>Возвращает нужные параметры фильтрации для заданного ключа группировки</returns>
        public IList<ConfigurationFilterItem> GetGroupingKeysFilters(EntityViewParameters guiParamsView, short groupingLevel, string groupingKey)
        {
            // Both arguments are required; groupingLevel is checked against the key count instead.
            if (guiParamsView == null)
                throw new ArgumentNullException(nameof(guiParamsView));
            if (groupingKey == null)
                throw new ArgumentNullException(nameof(groupingKey));

            var groupingsKeysFilters = new List<ConfigurationFilterItem>();

            /*Разбиваем ключ группировки*/
            var groupingKeys = groupingKey.Split(';').Select(x => HttpUtility.UrlDecode(x)).ToArray();
            //
            // Если количество ключей в одном секторе-группировке не совпадает с ключом,
            // то разбиение неправильное и группировку применить нельзя
            //
            if (groupingKeys.Length != groupingLevel)
                return groupingsKeysFilters;

            int i = 0;

            // Groupings are taken in their Order sequence, so the i-th grouping is paired with the
            // i-th key part.
            foreach (EntityViewColumnForXGroupParameter group in guiParamsView.Groupings.OrderBy(x => x.Order))
            {
                //Если вышли за рамки текущего поля группировки - заканчиваем построение
                if (i >= groupingLevel)
                    break;
                // The column type and expression name are copied so that the filter compares
                // values the same way the grouped column does.
                ConfigurationFilterItem filter = new ConfigurationFilterItem()
                {
                    PropertyPath = group.PropertyPath,
                    FilterReturnType = group.GetColumnType(),
                    FieldExpressionName = group.ColumnExpression?.Name
                };
                // The literal "NULL_OR_EMPTY" key stands for a null or empty group value. It
                // becomes a Null condition with an empty value instead of an equality test
                // on that text.
                FilterItem item =
                    groupingKeys[i] != "NULL_OR_EMPTY"
                    ?
                    new FilterItem() { Operator = FilterOperator.Equal, FilterValue = groupingKeys[i] }
                    :
                    new FilterItem() { Operator = FilterOperator.Null, FilterValue = String.Empty };

                filter.FilterList.Add(item);

                // If the view has fewer groupings than groupingLevel, fewer filters than key parts
                // are returned.
                groupingsKeysFilters.Add(filter);

                i++;
            }
            
            return groupingsKeysFilters;
        }

        public TFilterModel GetFilterFromJsonTyped(string model)
        {
            // Deserialisation is left to FilterHelper, typed to the helper's filter model.
            return FilterHelper.GetFilterFromJsonTyped<TFilterModel>(model);
        }

        public object GetFilterFromJson(string model)
        {
            // Untyped wrapper for callers that only know the helper through object-based
            // signatures.
            return GetFilterFromJsonTyped(model);
        }

        public ConfigurationFilterItem[] GetPreFilters(ConfigurationFilterItem[] dependantFilters, string preFiltersJSON)
        {
            // Malformed JSON makes Deserialize throw; null or empty JSON is treated as no
            // pre-filters.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            
            List<ConfigurationFilterItem> queryFilters = string.IsNullOrEmpty(preFiltersJSON)
                ? new List<ConfigurationFilterItem>()
                : serializer
                    .Deserialize<List<ConfigurationFilterItem>>(preFiltersJSON);

            var configurationFilterItems = new List<ConfigurationFilterItem>();
            if (dependantFilters != null)
            {
                configurationFilterItems.AddRange(dependantFilters);
            }

            // Dependent filters come first and are followed by those from the JSON; the result is
            // a new array, so the input array is not changed.
            return configurationFilterItems.Concat(queryFilters).ToArray();
        }

        public virtual Telerik.Windows.Documents.Model.PageOrientation GetTelerikPageOrientationFromCustom(MiroLin.Tech.BL.ExportImport.PDF.PageOrientation orientation)
        {
            // Only Portrait and Landscape are mapped; any other value throws
            // NotSupportedException.
            switch (orientation)
            {
                case MiroLin.Tech.BL.ExportImport.PDF.PageOrientation.Portrait:
                    return Telerik.Windows.Documents.Model.PageOrientation.Portrait;
                case MiroLin.Tech.BL.ExportImport.PDF.PageOrientation.Landscape:
                    return Telerik.Windows.Documents.Model.PageOrientation.Landscape;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
