/*
 * Builds the view model for an entity grid's filter configuration panel and writes an edited model
 * back into stored filter parameters. A FilterParametersHelper, created in InitConfig for the
 * shown entity type, supplies the filter items and property tree. GetConfigurationModel adds the
 * change handler name, operator map and routes back to the current controller. Saving runs the
 * base mapping, the helper's save and a named validator in turn, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.BL.Filtering;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
   public partial class FilterHelper
      : BaseConfigurationHelper<EntityFilterParameters, GridFilterModel>
   {
      #region Properties

      /// <summary>
      /// Created in InitConfig; GetConfigurationModel, SaveModelToParameters and SetModel all
      /// dereference it, so InitConfig has to run before them.
      /// </summary>
      protected FilterParametersHelper FilterStandardHelper { get; set; }

      #endregion Properties

      protected override void InitConfig(EntityFilterParameters parameters, Type shownEntityType)
      {
         FilterStandardHelper = new FilterParametersHelper(shownEntityType, parameters);
      }

      public override GridFilterModel GetConfigurationModel(ControllerContext context)
      {
         if(context == null)
            throw new ArgumentNullException(nameof(context));

         // The attribute is read from the controller's own type only (inherit is false). With no
         // attribute configData is null, and null == false is false, so only an explicit Sync of
         // false selects the non-sync handler.
         var configData = (QFSyncWithRowFilteringAttribute)context.Controller.GetType().GetCustomAttributes(typeof(QFSyncWithRowFilteringAttribute), false).FirstOrDefault();
         var onFilterValueChangedHandlerName = "braderex.moduleData[\"braderex.configuration\"].instance.onFilterValueChanged";
         if(configData?.Sync == false)
         {
            onFilterValueChangedHandlerName = "braderex.moduleData[\"braderex.configuration\"].instance.onFilterValueNonSyncChanged";
         }

         // Every route dictionary takes the area from DataTokens and the controller from route
         // values, so save, delete, meta and tree requests go to the current controller under a
         // fixed action name.
         return new GridFilterModel
         {
            ConfigurationParameters = ConfigurationParameters,
            Filters = FilterStandardHelper.GetFilterItems(),
            HideOneToMany = !FilterStandardHelper.TreeSettings.IncludeOneToMany,
            EntityAllTree = FilterStandardHelper.GetTreeListItemsOrdered(),
            FilterValueChangedHandler = onFilterValueChangedHandlerName,
            FilterOperatorList = GetFilterOperatorsByTypes(),
            AddNewToOrGroup = GetAddNewToOrGroupVal(),
            SaveConfigurationPath =
               new RouteValueDictionary
               {
                  {"Area", context.RouteData.DataTokens["area"]},
                  {"Controller", context.RouteData.Values["controller"]},
                  {"Action", "SaveFilterConfiguration"}
               },
            SaveFilterAsAlertPath =
               new RouteValueDictionary
               {
                  {"Area", context.RouteData.DataTokens["area"]},
                  {"Controller", context.RouteData.Values["controller"]},
                  {"Action", "SaveFilterConfigurationAsAlert"}
               },
            DeleteConfigurationPath =
               new RouteValueDictionary
               {
                  {"Area", context.RouteData.DataTokens["area"]},
                  {"Controller", context.RouteData.Values["controller"]},
                  {"Action", "DeleteFilterConfiguration"}
               },
            GetFilterItemMetaPath =
               new RouteValueDictionary
               {
                  {"Area", context.RouteData.DataTokens["area"]},
                  {"Controller", context.RouteData.Values["controller"]},
                  {"Action", "GetFilterItemMeta"}
               },
            TreeListDataPath =
               new RouteValueDictionary
               {
                  {"Area", context.RouteData.DataTokens["area"]},
                  {"Controller", context.RouteData.Values["controller"]},
                  {"Action", "GetTreeListData"}
               },
            TreeListLegendPath =
               new RouteValueDictionary
               {
                  {"Area", context.RouteData.DataTokens["area"]},
                  {"Controller", context.RouteData.Values["controller"]},
                  {"Action", "GetLegendForPropertyTree"}
               }
         };
      }

      #region Data

      protected class LazyValueMoq<TValue>
      {
         public LazyValueMoq(Func<TValue> valFunc)
         {
            _valFunc = valFunc;
         }

         private Func<TValue> _valFunc;
         public TValue Value => _valFunc();
      }

      /// <summary>
      /// Value calls the wrapped function on every read and stores nothing, so each read runs
      /// GetBaseFilterOperatorsByType again and builds a new immutable dictionary.
      /// </summary>
      protected static readonly LazyValueMoq<IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>> _baseFilterOperatorsByTypes
         = new LazyValueMoq<IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>>>((() =>
                                                    GetBaseFilterOperatorsByType().ToImmutableDictionary()));

      /// <summary>
      /// Derived helpers may override this to supply other operators; the base version reads the
      /// shared static map.
      /// </summary>
      protected virtual IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> GetFilterOperatorsByTypes()
      {
         return _baseFilterOperatorsByTypes.Value;
      }

      #endregion Data

      protected virtual bool GetAddNewToOrGroupVal()
      {
         return false;
      }

      /// <summary>
      /// The steps short-circuit left to right: base mapping, then model.Filters written into
      /// existing, then validation. Each step reassigns message, so a false result carries the
      /// message of the step that failed.
      /// </summary>
      protected override bool SaveModelToParameters(GridFilterModel model, EntityFilterParameters existing, out string message)
      {
         if(model == null) throw new ArgumentNullException(nameof(model));
         if(existing == null) throw new ArgumentNullException(nameof(existing));

         return base.SaveModelToParameters(model, existing, out message) &&
                FilterStandardHelper.SaveParameters(model.Filters, existing, out message) &&
                ValidateFilter(existing, out message);
      }

      /// <summary>
      /// With no validator registered under the filter's validator name, or a null resolution, the
      /// filter passes and message stays null.
      /// </summary>
      private static bool ValidateFilter(EntityFilterParameters filter, out string message)
      {
         message = null;
         var validatorName = filter.GetValidatorName();
         if(!IocContainer.HasImplementationWithName(validatorName))
            return true;
         var validator = IocContainer.Get<IFilterValidator>(validatorName);
         return validator == null || validator.Validate(filter, out message);
      }

      /// <summary>
      /// A null model leaves the helper's filter items unchanged.
      /// </summary>
      public void SetModel(GridFilterModel model)
      {
         if(model != null)
            FilterStandardHelper.SetFilterItems(model.Filters);
      }

      #region StaticHelpers

      public static string GetFilterValueType(EntityTreeItem filterField,
                                              out IReadOnlyDictionary<string, string> enumValues)
      {
         if(filterField == null)
            throw new ArgumentNullException(nameof(filterField));
         return filterField.Type.GetFilterValueType(filterField.Value, out enumValues, filterField.EntityType,
                                                    filterField.SubEntityType);
      }

      /// <summary>
      /// Same as the overload above, but propPath lets the value type be resolved along that
      /// property path.
      /// </summary>
      public static string GetFilterValueType(EntityTreeItem filterField, PropertyPathInfo propPath,
                                              out IReadOnlyDictionary<string, string> enumValues)
      {
         if(filterField == null)
            throw new ArgumentNullException(nameof(filterField));
         return filterField.Type.GetFilterValueType(filterField.Value, propPath, out enumValues, filterField.EntityType,
                                                    filterField.SubEntityType);
      }

      /// <summary>
      /// The node's Id takes the place of EntityTreeItem.Value.
      /// </summary>
      public static string GetFilterValueType(TreeListNode filterField, PropertyPathInfo propPath,
                                              out IReadOnlyDictionary<string, string> enumValues)
      {
         if(filterField == null)
            throw new ArgumentNullException(nameof(filterField));
         return filterField.Type.GetFilterValueType(filterField.Id, propPath, out enumValues, filterField.EntityType,
                                                    filterField.SubEntityType);
      }

      /// <summary>
      /// Condition filters only need IsFromDetail; other filters also need an indirect-reference
      /// entity type. Example: IsFromDetail true with a non-indirect EntityType gives true for a
      /// condition filter and false otherwise.
      /// </summary>
      public static bool CheckIfFilterCanHasAggregates(EntityTreeItem filter, bool isForCondFilter)
      {
         if(filter == null)
            throw new ArgumentNullException(nameof(filter));
         return isForCondFilter ? filter.IsFromDetail : MappingConvention.IsIndirectReference(filter.EntityType) && filter.IsFromDetail;
      }

      public static bool CheckIfFilterCanHasAggregates(TreeListNode filter, bool isForCondFilter)
      {
         if(filter == null)
            throw new ArgumentNullException(nameof(filter));
         return isForCondFilter
            ? filter.IsFromDetail
            : MappingConvention.IsIndirectReference(filter.EntityType) && filter.IsFromDetail;
      }

      /// <summary>
      /// Returns the current user's filters for fieldPath's root entity plus a DEFFLTR default,
      /// adding a dashboard controller's predefined filters when allowed. Non-empty results are
      /// sorted by Id; an empty array means no allowed task or cached handler matched.
      /// </summary>
      public static IReadOnlyCollection<EntityFilterParameters> GetRootEntityFiltersByFieldPath(string fieldPath)
      {
         var pathInfo = new PropertyPathInfo(fieldPath);

         var root = pathInfo.RootEntityType;

         var userSession = IocContainer.Get<IUserSession>();
         var returned = new EntityFilterParameters[] { };

         // find allowed tasks that contains root entity and find index controller

         var allowedIndexPrefixes =
            userSession.GetTasksAllowed<EntityControllerActionMd>().Where(t => t.EntityType == root).ToList();

         // With several allowed tasks, the one whose controller carries
         // PrincipalEntityControllerAttribute wins, falling back to the first; with zero or one,
         // FirstOrDefault gives that task or null.
         var indexController = allowedIndexPrefixes.Count > 1
                                  ? (allowedIndexPrefixes.Find(t =>
                                                                  t.ControllerType.GetCustomAttributes(typeof(PrincipalEntityControllerAttribute), false).Length >
                                                                  0) ??
                                     allowedIndexPrefixes.FirstOrDefault())
                                  : allowedIndexPrefixes.FirstOrDefault();

         if(indexController == null)
            return returned;

         var uri = (EntityPath: indexController.EntityTypeName, GridUrl: indexController.AreaName + "/" + indexController.ControllerName);

         var info = ControllerTools.GetCachedControllerHandlerInfoByPrefix(uri.GridUrl);
         if(info == null)
            return returned;

         returned = GetUserFilters(uri.EntityPath);
         // If predefined filters are hidden by the setting, or the controller type has no
         // registration, only user filters are returned.
         if(IocContainer.Get<HideAllPredefinedFiltersSettings>().Value)
            return returned.OrderBy(f => f.Id).ToList();

         if(!IocContainer.HasImplementationFor(info.ControllerType))
            return returned.OrderBy(f => f.Id).ToList();

         // The controller is released in finally, whether or not it is a dashboard controller and
         // whether or not the union throws.
         var ctrl = IocContainer.Get(info.ControllerType);
         try
         {
            if(ctrl is IDashboardModelController dashboardCtrl)
               return dashboardCtrl.GetPredefinedFiltersList().Union(returned).OrderBy(f => f.Id).ToList();
         }
         finally
         {
            IocContainer.Release(ctrl);
         }

         return returned.OrderBy(f => f.Id).ToList();
      }

      /// <summary>
      /// Appends a synthetic entry with Id 0 and Code DEFFLTR, so the result is never empty; Union
      /// drops entries equal to one already present.
      /// </summary>
      public static EntityFilterParameters[] GetUserFilters(string entityPath)
      {
         var repo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
         var parameters = repo.GetSettingsForCurrentUser().Where(filter => filter.EntityPath == entityPath);

         var ent = new EntityFilterParameters { Id = 0, Code = "DEFFLTR", EntityPath = entityPath };
         var entityFiltersList = new List<EntityFilterParameters> { ent };

         return parameters.Union(entityFiltersList).ToArray();
      }

      #endregion StaticHelpers

      /// <summary>
      /// Copies the default view and layout fields from ConfigurationParameters onto the base
      /// mapping's result.
      /// </summary>
      public override EntityFilterParameters MapBaseParameters(GridFilterModel model)
      {
          if (model == null)
              throw new ArgumentNullException("model");
          var existing = base.MapBaseParameters(model);
          existing.DefaultView = model.ConfigurationParameters.DefaultView;
          existing.DefaultViewTypeA = model.ConfigurationParameters.DefaultViewTypeA;
          existing.DefaultViewTypeB = model.ConfigurationParameters.DefaultViewTypeB;
          existing.LayoutId = model.ConfigurationParameters.LayoutId;
          existing.LayAId = model.ConfigurationParameters.LayAId;
          existing.LayBId = model.ConfigurationParameters.LayBId;
          existing.FilterType = model.ConfigurationParameters.FilterType;
          return existing;
      }


        /// <summary>
        /// Null or empty input returns null. The filter comes from the model property, else
        /// filterModel, else the whole object; for example, an object with only a filterModel
        /// property yields that inner object.
        /// </summary>
        public static TFilterModel GetFilterFromJsonTyped<TFilterModel>(string model) where TFilterModel : class, IFilterModel
        {
            if (!model.IsNullOrEmpty())
            {
                var jModel = JObject.Parse(model);
                var filter = jModel["model"] ?? jModel["filterModel"] ?? jModel;
                // The error handler marks each error handled, so a member that fails to convert is
                // skipped instead of aborting deserialization.
                return JSON.DeserializeObject<TFilterModel>(
                    filter.ToString(),
                    new JsonSerializerSettings
                    {
                        Error = (s, err) => err.ErrorContext.Handled = true,
                    });
            }
            return null;
        }
    }
}
