using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    public abstract class BaseImportExportController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseGridExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>
        where TEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
    {
        protected BaseImportExportController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper) : base(gridControllerHelper) { }
        #region Выгрузка в Excel

        /// <summary> Формирование ЭМ выгрузки в Excel для текущего объекта/таблицы </summary>
        protected GridExcelModel<TId> GetExcelModel(DataSourceRequest request, GridFilterModel filterModel, string filterId, string viewId, out EntityViewParameters guiParamsView, out EntityFilterParameters guiParamsFilter, ExcelSettings excelSettings)
        {
            // Checked first so a missing setting fails before any view or filter is loaded.
            if (excelSettings is null) throw new ArgumentNullException(nameof(excelSettings));

            var layoutModel = BaseGridModel.Instance<TModel>(SavedConfigSuffix, ContextDependentFilters);
            guiParamsView = PrepareViewParamsToExcelExport(viewId, request, excelSettings); // параметры отображения;
            // The view parameters must be prepared first, because the predefined filter and the
            // client filter helper are both built from them.
            guiParamsFilter = PrepareFilterParamsToExcelExport(filterId, filterModel, guiParamsView, out var filterParamsExist); // параметры фильтра;

            // способ загрузки данных
            Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> dataLoader =
                ((IStartTaskInFilterMode)MasterController).StartInFilterMode() && !filterParamsExist
                    ? ((_, __, ___) => new List<object>())
                    : ((entityType, parametersView, parametersFilter) => 
                        layoutModel.GetEntitiesByParameters(
                            entityType: entityType, 
                            parametersView: parametersView, 
                            parametersFilter: parametersFilter, 
                            pageNum: 1, 
                            takeAll: true, 
                            showMode: GridShowMode.Auto).Item1
                        );

            // получение фильтров для столбцов
            IReadOnlyCollection<EntityFilterParameter> currentFilters;
            // In quick-filter mode every merged filter is exported and then marked as belonging to
            // the filtering row, so the saved parameters passed to the Excel model agree with the
            // expression built from them; otherwise only filters already in the filtering row
            // reach the column filter expression.
            if (filterModel.QuickFilterMode)
            {
                currentFilters = guiParamsFilter.Filters.ToList();
                guiParamsFilter.Filters.ForEach(f => f.InFilteringRow = true);
            }
            else
                currentFilters = guiParamsFilter.Filters.Where(f => f.InFilteringRow).ToList();

            // The filter expression is built only from currentFilters and the filter id, with no
            // filter parameters object, so filters outside the filtering row are left out of it
            // unless quick-filter mode is on.
            return new GridExcelModel<TId>(guiParamsView, guiParamsFilter,
                MasterController.FilterExpressionString(
                    filterParametersId: guiParamsFilter.Id,
                    filterParameters: null,
                    filters: ConfigurationFilterItem.ConvertToConfigurationFilterList(currentFilters).ToArray()),
            dataLoader, excelSettings, GetEntityTp(),
            excelSettings is { IncludeDetails: true, DetailsFilter.Count: > 0, } ? GetLinksForDetails(guiParamsView, excelSettings) : Array.Empty<Func<List<string>, DetailGridParameters>>());
        }

        /// <summary>Подготовка параметров для выгрузки в Excel</summary>
        /// <param name="viewId">ID вида, если он был сохранен</param>
        /// <param name="request">Объект, <see cref="DataSourceRequest">прилетевший с клиента для загрузки данных</see></param>
        /// <param name="excelSettings">Настройки выгрузки в Excel</param>
        private EntityViewParameters PrepareViewParamsToExcelExport(string viewId, DataSourceRequest request, ExcelSettings excelSettings)
        {
            var layoutModel = BaseGridModel.Instance<TModel>(SavedConfigSuffix, ContextDependentFilters);
            // загружаем либо переданный параметр отображения, либо предопределенный
            var parametersView = GridControllerHelper.LoadTaskSettingsView(viewId) ?? layoutModel.GetPredefinedSettingsView(GridShowMode.Grid, true, viewId);

            // подготовка параметров для выгрузки в Excel
            ExcelExportHelper.PrepareMainViewParams(parametersView, excelSettings, layoutModel.CalcFieldsCfgFactory);
            // если не был передан параметр Request, то выходим
            if (request == null) return parametersView;

            // Sorting sent by the client replaces the order from the saved or predefined view for
            // the export, so the file follows what the user sees on screen.
            var sortHelper = new SortingParametersHelper(entityType: EntityType, parametersContainer: parametersView);
            sortHelper.SetKendoSortingItems(request.Sorts);
            return parametersView;
        }

        /// <summary>Подготовка параметра фильтрации для выгрузки в Excel</summary>
        /// <param name="filterId">ID если был сохранен</param>
        /// <param name="filterModel">Объект, <see cref="GridFilterModel">полученный с клиента</see>. Необходим для построения параметров фильтрации</param>
        /// <param name="viewParams">Параметры отображения</param>
        /// <param name="filterParamsExist">Флаг: параметры фильтрации найдены</param>
        private EntityFilterParameters PrepareFilterParamsToExcelExport(string filterId, GridFilterModel filterModel, EntityViewParameters viewParams, out bool filterParamsExist)
        {
            if (filterModel == null) throw new ArgumentNullException(nameof(filterModel));

            var layoutModel = BaseGridModel.Instance<TModel>(SavedConfigSuffix, ContextDependentFilters);
            var loadedFilter = GridControllerHelper.LoadTaskSettingsFilter(filterId);

            // Порядок загрузки фильтра:
            // - пробуем загрузить фильтр, пришедший с клиента
            // - если его нет, то пробуем загрузить предопределённый фильтр
            // - к загруженному фильтру цепляем параметры фильтра, полученные с клиента. Параметры merge.
            var filter = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<EntityFilterParameters, EntityFilterParameters>(loadedFilter) ?? layoutModel.GetPredefinedFilter(GridShowMode.Grid, true, filterId, viewParams);
            // The flag is taken before merging with the client filter, so it is true only when a
            // saved or predefined filter was found; a filter built solely from the client does not
            // count, which lets the filter-mode start in GetExcelModel export an empty sheet.
            filterParamsExist = filter != null;
            var filterClient = MasterController.GetFilterHelperForFilterModel(filterModel, filterId, viewParams).ConfigurationParameters;
            // With no saved or predefined filter the client filter is returned as is; otherwise
            // the client parameters are merged into the loaded one.
            filter = filter != null ? filter.MergeFilters(filterClient) : filterClient;

            // additionalFilterRules - параметр, который мы можем получить от клиента и который необходим для определения фильтрации 
            if (Request.Params.AllKeys.Contains("additionalFilterRules"))
            {
                var drilldownRules = Request.Params["additionalFilterRules"];

                // к фильтрам/filter добавить фильтры из drilldown, который пришел от клиента
                layoutModel.FillAdditionalFiltersByExistingOne(viewParams, filter, drilldownRules);
            }
            return filter;
        }

        /// <summary>Загрузка параметров, заносимых в модель для выгрузки</summary>
        /// <param name="viewParams">Параметры вида</param>
        /// <param name="settings">Параметры выгрузки в Excel</param>
        private IReadOnlyList<Func<List<string>, DetailGridParameters>> GetLinksForDetails(EntityViewParameters viewParams, ExcelSettings settings)
        {
            return ExcelExportHelper.GetLinksForDetails(
                detailsGrids: ExcelExportHelper.GetDetailConfigForExcel(viewParams),
                viewFunc: GetDetailViewParams,
                filterFunc: GetDetailFilterParams,
                aggregateFiltersFunc: BaseGridModel.GetColumnsAggregateFilters,
                settings: settings
            );
        }

        /// <summary>Загрузка параметров отображения детали</summary>
        /// <param name="detailGrid">Конфигурация детального представления для Excel</param>
        private EntityViewParameters GetDetailViewParams(DetailGridModelForExcel detailGrid)
        {
            // The detail entity's controller is found by its type name and must implement
            // IGetDetailFilterViewById; if it does not, the cast throws an InvalidCastException.
            return ((IGetDetailFilterViewById)ControllerTools.GetControllerInstance(ControllerTools.GetCachedControllerHandlerInfo(detailGrid.EntityType.FullName).ControllerType.UnderlyingSystemType))
                .GetDetailViewParamsById(detailGrid.UrlModel.ViewId.ToStringInvariant());
        }

        /// <summary>Загрузка параметров фильтрации детали</summary>
        /// <param name="detailGrid">Конфигурация детального представления для Excel</param>
        /// <param name="viewParams">Параметры отображения</param>
        private EntityFilterParameters GetDetailFilterParams(DetailGridModelForExcel detailGrid, EntityViewParameters viewParams)
        {
            // Same lookup as for the view parameters; the filter is built against the detail view
            // parameters passed in.
            return ((IGetDetailFilterViewById)ControllerTools.GetControllerInstance(ControllerTools.GetCachedControllerHandlerInfo(detailGrid.EntityType.FullName).ControllerType.UnderlyingSystemType))
                .GetDetailFilterParamsById(detailGrid.UrlModel.FilterId.ToStringInvariant(), viewParams);
        }
        #endregion
    }
}
