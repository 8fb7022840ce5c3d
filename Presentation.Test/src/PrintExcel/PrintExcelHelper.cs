/*
 * Rewrites the stored parameters of every heavy job whose handler is
 * RunEndPointPrintToExcelHandler so that they refer to newly generated view and filter settings.
 * MigrateParamsStructure parses each job's DataBag as raw JSON, rewrites the code of the job's
 * internal view and replaces a predefined filter ID with a saved filter. UpdatePredefinedSettings
 * deserializes the same bag into PrintToExcelParameters and rebuilds the view, filter and detail
 * settings from the entity's index model. Both run with functional right checks disabled for their
 * using block, wrap each job in its own DoInTransaction call, and log a warning and continue when
 * a job throws.
 */
namespace Presentation.Test.PrintExcel {
    using AutoMapper;

    using Castle.Core.Logging;

    using MiroLin.BL;
    using MiroLin.BL.Logging;
    using MiroLin.Tech.BL.BatchTasks;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.ExportImport.Excel;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tools;
    using MiroLin.Web;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Controllers.Tools;
    using ALRIMEX.Web.Main.Controllers;
    using ALRIMEX.Web.Main.Extensions;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    using Newtonsoft.Json.Linq;

    using System;
    using System.Linq;

    public static class PrintExcelHelper {

        /// <summary>
        /// The logger is created on first access through Logger rather than when the type is
        /// initialized.
        /// </summary>
        private static readonly Lazy<ILogger> _logger = new Lazy<ILogger>(() => LogTools.GetLogger(typeof(PrintExcelHelper)));
        private static ILogger Logger => _logger.Value;

        public static void MigrateParamsStructure() {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck()) {

                // Выбор всех задач типа RunEndPointPrintToExcelHandler
                var jobs = IocContainer.Get<IHeavyJobRepository>().Queryable
                    .Where(j => j.HandlerName == typeof(RunEndPointPrintToExcelHandler).FullName)
                    .ToList();

                // Each job gets its own try block and transaction, so one malformed DataBag only
                // produces a warning and the remaining jobs still run.
                foreach (var job in jobs) {
                    try {
                        IocContainer.Get<ISessionHelper>().DoInTransaction(() => {

                            var jobParams = JObject.Parse(job.DataBag);

                            // The view code is rewritten first; SavePredefinedFilter then loads
                            // the view again by the same ViewParamsId after that update.
                            UpdateViewCodeFormat(jobParams);
                            SavePredefinedFilter(jobParams, job);
                        });
                    } catch (Exception ex) {
                        Logger.Warn("Error happened while migrating params structure for RunEndPointPrintToExcelHandler task with ID '" + job.Id.ToStringInvariant() + "' " + Environment.NewLine + "Error: " + ex.Message + " " + Environment.NewLine + "StackTrace: " + ex.StackTrace);
                    }
                }
            }
        }

        private static void UpdateViewCodeFormat(JObject jobParams) {
            var viewRepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

            // A missing ViewParamsId key gives a null token here, and the resulting exception ends
            // this job's transaction and is logged by the caller.
            long viewId = ((JValue)jobParams["ViewParamsId"]).ToObject<long>();

            var view = viewRepo.Get(viewId);
            if (view == null) {
                return;
            }

            // Works on a mapped copy of the stored view and writes that copy back through Update.
            EntityViewParameters newView = mapper.Map<EntityViewParameters, EntityViewParameters>(view);
            var viewCodeParts = newView.Code.Split('_');

            // Only internal views whose code is exactly the handler name plus a GUID are changed.
            // For example, RunEndPointPrintToExcelHandler_<guid> splits into two parts and passes,
            // while an already converted three-part code fails the length check, so a second run
            // leaves it untouched.
            if (!newView.IsInternal || viewCodeParts.Length != 2 || viewCodeParts[0] != "RunEndPointPrintToExcelHandler" || !Guid.TryParse(viewCodeParts[1], out _)) {
                return;
            }
            // Inserts the invariant string form of zero as a middle segment, giving
            // RunEndPointPrintToExcelHandler_0_<guid>; UpdatePredefinedSettings later reads
            // segment one of this code as the viewer ID.
            newView.Code = "RunEndPointPrintToExcelHandler_" + 0L.ToStringInvariant() + "_" + viewCodeParts[1];
            viewRepo.Update(newView);
        }

        private static void SavePredefinedFilter(JObject jobParams, HeavyJob job) {
            // filterIdProp is the token inside jobParams itself, so assigning its Value later
            // changes the JSON that is written back into DataBag.
            var filterIdProp = (JValue)jobParams["filterId"];
            long filterId = ((JToken)filterIdProp).ToObject<long>();
            // Jobs whose filter ID is not a predefined one keep their DataBag unchanged.
            if (!EntityProjectionSettingParameters.IsPredefinedeId(filterId)) {
                return;
            }

            var jobRepo = IocContainer.Get<IHeavyJobRepository>();

            var viewRepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

            long viewId = jobParams["ViewParamsId"].ToObject<long>();

            var view = viewRepo.Get(viewId);
            if (view == null) {
                return;
            }

            var newView = mapper.Map<EntityViewParameters, EntityViewParameters>(view);

            // Returning on a missing index model leaves the job as it was, and GetIndexModel has
            // already logged the error.
            var goodsIndex = GetIndexModel(newView.EntityPath);
            if (goodsIndex == null) {
                return;
            }

            // Builds the predefined filter in task-parameter mode against the copied view, then
            // saves it under the view's profile; its Id is what the job references afterwards.
            var filter = goodsIndex.GetPredefinedFilter(GridShowMode.TaskParams, true, filterId.ToStringInvariant(), newView);

            ExcelExportHelper.SaveFilterParamsToDB(filter, newView.Profile);
            filterIdProp.Value = filter.Id;
            job.DataBag = jobParams.ToString();
            jobRepo.Update(job);
        }

        public static void UpdatePredefinedSettings() {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck()) {

                var jobRepo = IocContainer.Get<IHeavyJobRepository>();
                var viewRepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();
                var filterRepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
                // The repositories, handler and mapper are resolved once and shared by all jobs,
                // and the handler does the typed deserialization and serialization of DataBag.
                var jobHandler = (RunEndPointPrintToExcelHandler)JobHandlerHelper.GetJobHandler(typeof(RunEndPointPrintToExcelHandler).FullName);
                var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

                // Выбор всех задач типа RunEndPointPrintToExcelHandler
                var jobs = jobRepo.Queryable
                    .Where(j => j.HandlerName == typeof(RunEndPointPrintToExcelHandler).FullName)
                    .ToList();

                foreach (var job in jobs) {
                    try {
                        IocContainer.Get<ISessionHelper>().DoInTransaction(() => {

                            var jobParams = jobHandler.DeserializeParamsTyped<PrintToExcelParameters>(job.DataBag);

                            // A bag that deserializes to null is logged as an error, and the job
                            // is skipped without changes.
                            if (jobParams == null) {
                                Logger.Error("Deserialized params are null for RunEndPointPrintToExcelHandler job with ID '" + job.Id.ToStringInvariant() + "'");
                                return;
                            }

                            IColumnsConfig indexModel = null;
                            EntityViewParameters newView = null;
                            EntityFilterParameters newFilter = null;

                            var view = viewRepo.Get(jobParams.ViewParamsId);
                            if (view == null) {
                                Logger.Warn("View with ID '" + jobParams.ViewParamsId.ToStringInvariant() + "' not found for RunEndPointPrintToExcelHandler job with ID '" + job.Id.ToStringInvariant() + "'");
                                return;
                            }

                            // Only mapped copies of the stored view and filter are passed on, and
                            // their Profile and Id are used later; the loaded originals are only
                            // read.
                            var newView_ = mapper.Map<EntityViewParameters, EntityViewParameters>(view);

                            // Если настройки внутреннего представления и фильтра были необходимы для задачи, они гарантированно подгружались при открытии страницы задачи
                            // Поэтому можно безопасно взять модель индекс, получить предопределенные представление и фильтр, найти в них настройки и применить их к задаче
                            // Если индекс не существует, то его представления не могли подгрузиться
                            if (newView_.IsInternal) {
                                indexModel = GetIndexModel(newView_.EntityPath);
                                if (indexModel != null) {
                                    // Takes the second underscore-separated segment of the code;
                                    // for RunEndPointPrintToExcelHandler_0_<guid> that is 0. A
                                    // code with no underscore throws, and the job is then logged
                                    // and skipped.
                                    string viewerId = newView_.Code.Split('_')[1];
                                    newView = indexModel.GetPredefinedSettingsView(GridShowMode.TaskParams, true, viewerId, isNewSort: false); // Использование просмотрщика которым создавалась задача
                                }
                            }

                            var filter = filterRepo.Get(jobParams.filterId);
                            if (filter == null) {
                                Logger.Warn("Filter with ID '" + jobParams.filterId.ToStringInvariant() + "' not found for RunEndPointPrintToExcelHandler job with ID '" + job.Id.ToStringInvariant() + "'");
                                return;
                            }

                            var filter_ = mapper.Map<EntityFilterParameters, EntityFilterParameters>(filter);

                            if (filter_.IsInternal) {
                                // The index model found for the view is reused. The filter's own
                                // EntityPath is used only when the view gave none, because the
                                // view was not internal or its lookup failed.
                                indexModel ??= GetIndexModel(filter_.EntityPath);
                                if (indexModel != null) {
                                    string filterId = filter_.Code.Split('_')[1];
                                    newFilter = indexModel.GetPredefinedFilter(GridShowMode.TaskParams, true, filterId, newView ?? newView_); // Использование представления, которое было в задаче изначально
                                }
                            }

                            // When neither setting was regenerated there is nothing to save, so
                            // the DataBag is not rewritten.
                            if (newView == null && newFilter == null) {
                                return;
                            }

                            // Если у исходного представления были агрегаты для колонок,
                            // то они сгенерятся только если представление создавал просмотрщик
                            // С другой стороны, в прошлом старались не сохранять агрегаты в представлении если задача была создана просмотрщиком
                            // И в таком случае мы получим представление без вычислений
                            // А также существующий функционал позволяет выгружать вместо стандартных вычислений - собственные агрегирующие фильтры
                            // Поэтому сохраняем вычисления в список самостоятельно (На самом деле, как раз так будет даже лучше, потому что такой вариант обратно совместим с относительно новыми версиями сервера)
                            if (newView != null) {
                                jobParams.ColsAggrFilters = BaseGridModel.GetColumnsAggregateFilters(newView);

                                // Сохранение представления для последующего чтения при выгрузке
                                ExcelExportHelper.SaveViewParamsToDB(newView, newView_.Profile);
                                // Points the job at the newly saved view, and only then deletes
                                // the old copy by its Id.
                                jobParams.ViewParamsId = newView.Id;
                                viewRepo.Delete(newView_.Id);

                                // Old detail views and filters are deleted and the map is cleared
                                // before UpdateDetailsConfigs adds fresh entries keyed by filter
                                // property path, so old keys cannot clash with the rebuilt ones.
                                // This cleanup happens only when a new view was produced.
                                if (jobParams.DetailsConfigs?.Count > 0) {
                                    foreach (DetailConfigData detailConfig in jobParams.DetailsConfigs.Select(c => c.Value)) {
                                        viewRepo.Delete(detailConfig.ViewId);
                                        filterRepo.Delete(detailConfig.FilterId);
                                    }
                                    jobParams.DetailsConfigs.Clear();
                                }

                                UpdateDetailsConfigs(newView, jobParams);
                            }

                            if (newFilter != null) {
                                // Сохранение фильтра
                                ExcelExportHelper.SaveFilterParamsToDB(newFilter, filter_.Profile);
                                // The job now refers to the saved filter and the old filter record
                                // is removed. The description is SR.SelectAll when the filter has
                                // no items; otherwise it is built from the items cast to
                                // ConfigurationFilterItem.
                                jobParams.filterId = newFilter.Id;
                                filterRepo.Delete(filter_.Id);

                                // Установка дополнительной информации по фильтру для страницы задачи
                                jobParams.FilterExpressionStr = (newFilter.Filters.Count == 0)
                                ? SR.SelectAll
                                : ReadOnlyController.BuildFilterExpression.BuildConfigurationFilterDescription(newFilter.Filters.Select(f => (ConfigurationFilterItem)f).ToList(), newFilter.GetEntityType());
                            }

                            // Reached only when at least one setting was regenerated; the
                            // serialized typed parameters replace the whole DataBag.
                            job.DataBag = jobHandler.SerializeParamsTyped(jobParams);
                            jobRepo.Update(job);
                        });
                    } catch (Exception ex) {
                        // Any exception from the transaction, including the BLException thrown by
                        // UpdateDetailsConfigs, ends up here and is logged with its stack trace,
                        // and the loop goes on to the next job.
                        Logger.Warn("Error happened while updating predefined settings for RunEndPointPrintToExcelHandler task with ID '" + job.Id.ToStringInvariant() + "': " + Environment.NewLine + "Error: " + ex.Message + " " + Environment.NewLine + "StackTrace: " + ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Return index model by entity full name.
        /// </summary>
        private static IColumnsConfig GetIndexModel(string entFullName) {
            // Returns null after logging when no controller is found for the entity name. The
            // callers in this class skip on null, except UpdateDetailsConfigs, which throws.
            var controllerInfo = ControllerTools.GetCachedControllerHandlerInfo(entFullName);
            if (controllerInfo == null) {
                Logger.Error("Controller component was not found for " + entFullName);
                return null;
            }

            var taskIndexAttribute = ControllersMetadata.GetTaskControl(controllerInfo.ControllerType.UnderlyingSystemType);

            // The controller's task attribute supplies the saved config suffix, which is passed to
            // BaseGridModel.Instance together with the controller's index model type.
            return (IColumnsConfig)BaseGridModel.Instance(controllerInfo.ControllerType.GetControllerIndexModelType(), taskIndexAttribute.SavedConfigSuffix);
        }

        /// <summary>
        /// Обновление настроек подробной детализации для задачи выгрузки
        /// </summary>
        /// <param name="entityViewParams">Параметры представления для подбора</param>
        /// <param name="jobParams">Параметры задачи</param>
        private static void UpdateDetailsConfigs(EntityViewParameters entityViewParams, PrintToExcelParameters jobParams) {

            // Only detail grids whose filter property path appears in DetailsFilter are processed,
            // so details the job did not request are not saved.
            var sortedDescriptors = ExcelExportHelper
               .GetDetailConfigForExcel(entityViewParams)
               .Grids
               .Where(gr => jobParams.DetailsFilter.Contains(gr.GetFilterPropertyPath()));

            foreach (var grDescr in sortedDescriptors) {
                var indexModel = GetIndexModel(grDescr.EntityType.FullName);
                if (indexModel == null) {
                    // Unlike the other lookups, a missing index model here is an error, and it
                    // abandons the whole job through the caller's catch.
                    throw new BLException("Index model not found for " + grDescr.EntityType.FullName);
                }

                var viewId = grDescr.UrlModel.ViewId;
                // Detail view and filter are built in View mode, not TaskParams, and the filter is
                // built against that detail view.
                var detailView = indexModel.GetPredefinedSettingsView(GridShowMode.View, true, viewId.ToStringInvariant());

                var filterId = grDescr.UrlModel.FilterId;
                var detailFilter = indexModel.GetPredefinedFilter(GridShowMode.View, true, filterId.ToStringInvariant(), detailView);

                if (detailView.Columns.Any(c => c.AggregateFilterId.HasValue)) {
                    // Adds the detail's aggregate filters to the job's set. When a set exists the
                    // union is taken, so {A} with {A, B} gives {A, B}; when none exists, the
                    // detail's own set is used.
                    jobParams.ColsAggrFilters = jobParams.ColsAggrFilters?.Union(BaseGridModel.GetColumnsAggregateFilters(detailView)).ToHashSet() ?? BaseGridModel.GetColumnsAggregateFilters(detailView);
                }

                // Сохранение представления для последующего чтения при выгрузке
                ExcelExportHelper.SaveViewParamsToDB(detailView, entityViewParams.Profile);
                // Both are saved under the top-level view's profile, and their Ids are recorded in
                // DetailsConfigs, which is created on first use.
                ExcelExportHelper.SaveFilterParamsToDB(detailFilter, entityViewParams.Profile);

                (jobParams.DetailsConfigs ??= new()).Add(grDescr.GetFilterPropertyPath(), new DetailConfigData() {
                    ViewId = detailView.Id,
                    FilterId = detailFilter.Id
                });

                // Искать подробную детализацию в подробностях подробностей мудрено, а учитывая, что можно включать выгрузку сразу нескольких подробностей,
                // разумно считать подробные детализации последних этапов 
                if (entityViewParams.EntityPath != detailView.EntityPath && detailView.Details.Count > 0) {
                    // The recursion passes the same jobParams, so nested details add to the same
                    // aggregate set and map. The EntityPath check keeps a detail of the same
                    // entity from recursing into itself.
                    UpdateDetailsConfigs(detailView, jobParams);
                }
            }
        }
    }
}
