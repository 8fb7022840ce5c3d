/*
 * Controller for Converter entities that rewrites a filter on Converter.Ref before it reaches the
 * grid query. When the Ref filter's first value holds a serialized property path,
 * GetRefFiltersFromPropertyPathFilter replaces it with a group of OR filters: one equality filter
 * per matching property path, and one more for the property's type identifier.
 * GetIndexFilterParameters applies this rewrite to the index grid filter, and _ListLookup applies
 * it to the lookup pre-filters before loading entities inside a transaction. Create pre-fills Ref
 * and UsedIn from the query string.
 */
using System;
using System.Collections.Generic;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using BRADEREX.Administration.Web.Models.ExportImport;
using System.Web.Script.Serialization;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// Converter serves as both entity and view type, and its identifier is a long.
    /// </summary>
    public class ConverterController :
        BaseEditController<Converter, Converter, long, ConverterIndexModel, ConfiguredCardModel<ConverterViewModelConfigurator>, ConverterRights>
    {
        #region Constructors
        public ConverterController(Lazy<IBaseEditControllerHelper<Converter, Converter, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
        #endregion

        #region InitializeScripts
        /// <summary>
        /// Проинициализировать скрипты для представления "индпекс" сущности
        /// </summary>
        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            // Runs after the base setup, and the assignment replaces whatever list was stored
            // under "GridScripts" with the single converterGrid script.
            ViewData["GridScripts"] = new List<string> { "converterGrid" };
        }
        #endregion

        #region Methods
        protected override IReadOnlyList<ConfigurationFilterItem> GetIndexFilterParameters(string filterValue, string filterPropertyPath, string filterOperator, GridFilterModel filterModel, string viewId = null)
        {
            // The cast throws InvalidCastException if GridControllerHelper does not implement this
            // filter helper interface.
            ConfigurationFilterItem filter = ((IBaseFilterControllerHelper<Converter, long, EntityFilterParameters, GridFilterModel>)GridControllerHelper).GetIndexFilterParameter(filterValue, filterPropertyPath, filterOperator);
            if (filter == null)
            {
                // An unparseable or absent filter yields an empty array, so the index is not
                // filtered.
                return new ConfigurationFilterItem[0];
            }
            List<ConfigurationFilterItem> res = new List<ConfigurationFilterItem>();
            // Only a filter on Converter.Ref whose first value is non-empty is expanded; every
            // other filter passes through unchanged as a single item.
            if (filter.PropertyPath == new PropertyPathInfo((Expression<Func<Converter, string>>)(e => e.Ref)) && filter.FilterList.Count > 0 && !String.IsNullOrEmpty(filter.FilterList[0].FilterValue))
            {
                filter.IsInOrGroup = true;
                // The original filter is not returned itself; only the filters generated from its
                // path are.
                res.AddRange(GetRefFiltersFromPropertyPathFilter(filter));
            }
            else
            {
                res.Add(filter);
            }
            return res;
        }

        private static List<ConfigurationFilterItem> GetRefFiltersFromPropertyPathFilter(ConfigurationFilterItem pPathFilter)
        {
            List<ConfigurationFilterItem> res = new List<ConfigurationFilterItem>();
            PropertyPathInfo propertyInfo = (PropertyPathInfo)pPathFilter.FilterList[0].FilterValue;
            if (propertyInfo.PropertyRealEntityType != propertyInfo.RootEntityType)
            {
                // For a property reached through a nested entity, the prefix up to that entity is
                // cut off, and the +1 also skips the one-character separator after it. The path is
                // then rebuilt rooted at the real entity type. For example, with a 12-character
                // full path and a 5-character entity prefix, Substring(6) keeps the last 6
                // characters.
                var propertyPathFromRootRemove = propertyInfo.PropertyPathFromRoot.Substring(propertyInfo.PropertyRealEntityPathFromRoot.Length + 1);
                propertyInfo = new PropertyPathInfo(propertyInfo.PropertyRealEntityType, propertyPathFromRootRemove);
            }

            // Path filters are generated only for a property named Code, a string-typed Id, or a
            // property listed as convertible in the root type's export/import config. Because &&
            // binds tighter than ||, the Id check requires the string type, but the convertible
            // check does not.
            if (propertyInfo.PropertyName == "Code" || (propertyInfo.PropertyName == "Id" && propertyInfo.PropertyType == typeof(string)
                || ExportImportFieldsConfigHelper.GetExportImportFieldsConfig(propertyInfo.RootEntityType).GetConvertableProperties().Contains(propertyInfo)))
            {
                // Collects every registered entity type derived from the root type that has a
                // public property of the same name, so a Ref pointing at a subclass path also
                // matches. The root path itself is appended on the next line.
                List<PropertyPathInfo> propertyPathInfos = EntityMetaDataManager.GetEntitiesTypes()
                    .Where(t => (t.IsSubclassOf(propertyInfo.RootEntityType)) && (t.GetProperty(propertyInfo.PropertyName) != null)).Select(t => new PropertyPathInfo(t, propertyInfo.PropertyName)).ToList();
                propertyPathInfos.Add(propertyInfo);
                foreach (PropertyPathInfo pathInfo in propertyPathInfos)
                {
                    // Each path becomes its own equality filter on the source filter's property
                    // path (Converter.Ref). IsInOrGroup makes these filters alternatives rather
                    // than conditions that must all hold.
                    ConfigurationFilterItem configurationPathFilter = new ConfigurationFilterItem
                    {
                        PropertyPath = pPathFilter.PropertyPath,
                        IsInOrGroup = true
                    };
                    configurationPathFilter.FilterList.Add(new FilterItem
                    {
                        FilterValue = (string)pathInfo,
                        Operator = FilterOperator.Equal
                    });
                    res.Add(configurationPathFilter);
                }
            }

            // Added in every case, even when no path filters were generated. It also matches
            // converters whose Ref equals the property type's registered id string, or its full
            // type name when the registry does not contain the type.
            ConfigurationFilterItem configurationTypeFilter = new ConfigurationFilterItem
            {
                PropertyPath = pPathFilter.PropertyPath,
                IsInOrGroup = true
            };
            configurationTypeFilter.FilterList.Add(new FilterItem
            {
                FilterValue = ClassesByIdRegistry.IdByType.ContainsKey(propertyInfo.PropertyType) ? ClassesByIdRegistry.GetIdByTypeAsStr(propertyInfo.PropertyType) : ((Type)propertyInfo.PropertyType).FullName,
                Operator = FilterOperator.Equal
            });
            res.Add(configurationTypeFilter);
            return res;
        }
        
        /// <summary>
        /// Обрабатывает запросы на формирование грида для 'lookup' полей
        /// </summary>
        /// <param name="request">Данные о запрошеннном датасете (используются для получения информации о пэйджинге, сортировке, группировке и т.д.)</param>
        /// <param name="filterId">Идентификатор фильтра (указывает из какого фильтра будет браться информация для заполнения фильтров)</param>
        /// <param name="viewId">Идентификатор представления</param>
        /// <param name="dependantFilters">Фильтры из зависимых полей</param>
        /// <param name="preFiltersJSON">Преднастроенные фильтры лукапа(значения берутся из презентера)</param>
        /// <param name="ids">Список идентификаторов объектов отображаемых\фильтруемых на клиентской стороне по дефолту</param>
        /// <param name="lookupPropertyPath">Фильтр представляющий из себя условие вида: "FilterValue" содержит путь к проверяемому лукауп полю, "Operator" соответствует типу оператора ("Equals" - лукап поле равно "FilterValue, "IsAssigned"- поле присвоено)</param>
        /// <param name="isEditMode">В каком режиме (чтение\редактирование) открыт лукап (задается чтобы определить сортировку в методе)</param>
        /// <param name="takeAll">Выбрать все записи, то есть не обрезать записи по pageSize</param>
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public override ContentResult _ListLookup([DataSourceRequest] DataSourceRequest request, string filterId, string viewId,
            ConfigurationFilterItem[] dependantFilters, string preFiltersJSON, long[] ids, string lookupPropertyPath,
            bool isEditMode = false, bool takeAll = false)
        {
            Response.ContentType = "application/json";
            JavaScriptSerializer ser = new JavaScriptSerializer();
            // A null or empty JSON string gives an empty list; otherwise the list is deserialized
            // with JavaScriptSerializer.
            List<ConfigurationFilterItem> preFilters = String.IsNullOrEmpty(preFiltersJSON) ?
                new List<ConfigurationFilterItem>() :
                ser.Deserialize<List<ConfigurationFilterItem>>(preFiltersJSON);


            // Unlike the index path, this one requires IsInOrGroup to already be set. Find returns
            // only the first such Ref filter, so only that one is expanded.
            ConfigurationFilterItem refFilter = preFilters.Find(f => f.IsInOrGroup && f.PropertyPath == new PropertyPathInfo((Expression<Func<Converter, string>>)(e => e.Ref)) && f.FilterList.Count > 0
                && !String.IsNullOrEmpty(f.FilterList[0].FilterValue));
            if (refFilter != null)
            {
                // The Ref filter is removed and its generated replacements are appended at the end
                // of the list.
                preFilters.Remove(refFilter);
                preFilters.AddRange(GetRefFiltersFromPropertyPathFilter(refFilter));
            }

            ContentResult res = null;
            var sh = IocContainer.Get<ISessionHelper>();
            // The grid query runs inside a transaction from the session helper, and res is
            // captured from the lambda.
            sh.DoInTransaction(() =>
            {
                var dependFiltersList = new List<ConfigurationFilterItem>();

                if (dependantFilters != null)
                {
                    dependFiltersList.AddRange(dependantFilters);
                }

                // Dependant filters come first, followed by the pre-filters, and the entities are
                // loaded in Select mode for the lookup.
                res = GetEntitiesForGrid(request, filterId, viewId, GridShowMode.Select, false, ids,
                    dependFiltersList.Concat(preFilters).ToArray());
            });
            return res;
        }

        public override ActionResult Create()
        {
            // Falls back to reflection when CurrentMethod is not set, so the action builder always
            // gets a MethodBase.
            var mi = CurrentMethod ?? System.Reflection.MethodBase.GetCurrentMethod();

            return CardCreateActionBuilder(mi, InitializeCreate, () =>
            {
                var entityInstance = GetEntityForCreate();

                var converter = entityInstance as EntityWithExtenders<Converter, long>;

                // If the created instance is not an EntityWithExtenders<Converter, long> or has no
                // entity, it is returned without pre-filling.
                if (converter?.Entity == null)
                    return entityInstance;

                string key = "Entity.Ref";

                if (!string.IsNullOrWhiteSpace(Request.QueryString[key]))
                {
                    // The Ref query value may be comma-separated; empty segments are dropped and
                    // the last one is kept. For example, "a,b," gives "b".
                    converter.Entity.Ref = Request.QueryString[key].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Last();
                }

                key = "Entity.UsedIn";

                if (!string.IsNullOrWhiteSpace(Request.QueryString[key]))
                {
                    // The UsedIn query value is parsed into StructureUsageType with FastEnum.
                    converter.Entity.UsedIn = FastEnumUtility.FastEnum.Parse<StructureUsageType>(Request.QueryString[key]);
                }

                return entityInstance;
            }, true);
        }
        #endregion
    }
}
