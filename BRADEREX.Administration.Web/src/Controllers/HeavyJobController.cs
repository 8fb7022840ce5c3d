/*
 * An MVC controller that adds job-specific behaviour to the generic edit controller base for
 * `HeavyJob` entities. New jobs get the default batch-task user, and the `ReceiveJob` action gets
 * the same access rule as the repository's `Update`. Deleting a job runs in one transaction; for
 * Excel-print jobs, the delete also removes internal view and filter settings named in the job's
 * JSON parameters. `PauseJob` and `ResumeJob` load a job by id and return its trigger state as
 * JSON. The parameter-control actions find a job handler in the IoC container, read values from
 * its deserialized parameters and render single- or multi-select lookup partial views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Configuration;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Serialization;
using MiroLin.Extensions.Enums;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Lookups;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Tools.JSON;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using Newtonsoft.Json;
using BRADEREX.Administration.Web.Models.HeavyJob;
using NHibernate.Criterion;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Controllers
{
    public class HeavyJobController : BaseEditController<HeavyJob, HeavyJob, long, HeavyJobIndexModel, ConfiguredCardModel<HeavyJobViewModelConfigurator>, HeavyJobRights>
    {
        #region Constructors

        public HeavyJobController(Lazy<IBaseEditControllerHelper<HeavyJob, HeavyJob, long>> controllerHelper) : base(controllerHelper) { }

        #endregion

        #region Methods

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            // The assignment comes after the base call, so it replaces any `GridScripts` value the
            // base set with this single script.
            ViewData["GridScripts"] = new List<string> { "heavyJobGrid" };
        }

        protected override object GetEntityForCreate()
        {
            var entityWithExtender = CreateNewTemplateWithExtenders();
            // If there is no default batch-task user, the null-conditional leaves `User` null
            // rather than throwing.
            entityWithExtender.Entity.User = BatchTasksHelper.GetDefaultBatchTaskUser()?.Entity;
            return entityWithExtender;
        }

        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null) 
                throw new ArgumentNullException(nameof(configurator));
            base.ConfigSecurity(configurator);
            // `ReceiveJob` gets no rule of its own; callers need whatever right the repository's
            // `Update` method requires.
            configurator.For<HeavyJobController>(x => x.ReceiveJob())
                                     .TheSameAsRepositoryMethod<IRepository<HeavyJob, long>>(x => x.Update(0L));
        }

        #region Methods overrides

        protected override bool DeleteEntity(EntityWithExtenders<HeavyJob, long> entity)
        {
            if (entity == null) 
                throw new ArgumentNullException(nameof(entity));

            var res = false;
            // The base delete and the cleanup of projection settings run inside one
            // `DoInTransaction` call, so they share a single transaction.
            IocContainer.Get<ISessionHelper>().DoInTransaction((() =>
            {
                res = base.DeleteEntity(entity);                

                var task = entity.Entity;
                // Cleanup runs only if the base delete returned true and the job's handler name
                // equals the full type name of the Excel print handler.
                if (!res || task.HandlerName != typeof(RunEndPointPrintToExcelHandler).FullName) return;

                // The error callback marks every error handled, so a malformed `DataBag` yields a
                // partial or null result instead of an exception; a null result ends the cleanup
                // at the next check.
                var taskParams = JsonConvert.DeserializeObject <PrintToExcelParameters>(task.DataBag, new JsonSerializerSettings { 
                                                          Converters = new List<JsonConverter> { new FlagsConverter(), new LookupConverter(), new ListConverter<string>() },
                                                          Error = (_, err) => { err.ErrorContext.Handled = true; }
                                   });
                if (taskParams == null) return;
                var viewRepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();
                var filterRepo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
                // The top-level view and filter ids are cleaned first, then the same is done for
                // each detail configuration.
                RemoveInternalProjection(taskParams.ViewParamsId, ref viewRepo);
                RemoveInternalFilter(taskParams.filterId, ref filterRepo);
                // When `DetailsConfigs` is null, `?.Count` gives null and `null > 0` is false, so
                // the loop is skipped.
                if (taskParams.DetailsConfigs?.Count > 0)
                { 
                    // Only the `Value` of each entry is used, and each one carries its own view id
                    // and filter id.
                    foreach (var detailConfig in taskParams.DetailsConfigs.Select(c => c.Value))
                    {
                        RemoveInternalProjection(detailConfig.ViewId, ref viewRepo);
                        RemoveInternalFilter(detailConfig.FilterId, ref filterRepo);
                    }
                }
            }));

            // `res` is still false if the base delete failed.
            return res;
        }

        [HttpPost]
        public virtual ActionResult ReceiveJob()
        {
            // Access to this action is governed by the rule set in `ConfigSecurity`.
            return Json(BatchTasksHelper.GetNextJob());
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.SelectionEntities)]//it seems to be wrongly used, but to prevent doubling of activity log records left as is
        public virtual JsonResult PauseJob(long id)
        {
            // An unknown id does not raise an error; the client gets `success` false and an empty
            // state.
            var task = IocContainer.Get<IHeavyJobRepository>().Get(id);
            if (task != null)
            {
                Logger.LogMessage($"Pause {task.HandlerName} task");
                task.Pause();
                // The state is read after `Pause`, so the client gets the state that follows the
                // pause.
                return Json(new {success = true, state = task.GetJobTriggerState(true)});
            }

            return Json(new {success = false, state = ""});
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.GetList)]
        public virtual JsonResult GetBatchTasksUsers()
        {
            // Users are keyed by code, with the id as an invariant-culture string; `ToDictionary`
            // throws if two users share a code.
            var users = BatchTasksHelper.GetAvailableBatchTaskUsers().ToDictionary(kvp => kvp.Code, kvp => kvp.Id.ToStringInvariant());
            var defaultUserCode = BatchTasksHelper.GetDefaultBatchTaskUser()?.Entity?.Code;
            return Json(new { users, defaultUser = new { code = defaultUserCode } }); 
        }

        [ActionTypeActivityLog(ActionType.GetList)]
        public virtual ContentResult GetTimeZones()
        {
            var timeZones = TimeZonesHelper.GetTimeZones();
            var defValue = IocContainer.Get<DefaultBatchTaskTimeZoneSetting>().Value.Value;
            // The JSON is built by hand so the camel-case resolver applies, for example
            // `TimeZones` properties become `timeZones`; the body is sent as UTF-8 with a JSON
            // content type.
            return new ContentResult
            {
                ContentType = "application/json",
                Content = JSON.SerializeObject(new
                {
                    timeZones,
                    defValue,
                }, new JsonSerializerSettings {ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()}),
                ContentEncoding = System.Text.Encoding.UTF8
            };
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [ActionTypeActivityLog(ActionType.SelectionEntities)]//it seems to be wrongly used, but to prevent doubling of activity log records left as is
        public virtual JsonResult ResumeJob(long id)
        {
            var task = IocContainer.Get<IHeavyJobRepository>().Get(id);
            if (task != null)
            {
                // Same flow as `PauseJob`: a missing id gives `success` false and an empty state.
                Logger.LogMessage($"Resume {task.HandlerName} task");
                task.Resume();
                return Json(new { success = true, state = task.GetJobTriggerState(true) });
            }

            return Json(new { success = false, state = "" });
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public virtual ActionResult GetCustomParamControl(string paramType, string handlerType, string propertyName, string propertyType, string taskParamsJson, bool editable)
        {
            // `&&` binds tighter than `||`. The result is empty when `paramType` is empty, or when
            // the container knows the handler neither by the given string nor by the full name of
            // the type it resolves to. An unresolvable type name gives null through `?.FullName`.
            if (string.IsNullOrEmpty(paramType) || !IocContainer.HasImplementationWithName(handlerType) && !IocContainer.HasImplementationWithName(Type.GetType(handlerType, throwOnError: false)?.FullName))
                return new EmptyResult();

            // `Replace` removes every occurrence of the prefix. For example,
            // `Entity.DataBag.Region` becomes `Region`, a path relative to the parameters object,
            // while the full name is still passed on as the field name.
            var shortPropName = propertyName.Replace("Entity.DataBag.", string.Empty);
            // Any `paramType` other than `Lookup` or `Multi` falls through to the empty result.
            switch (paramType)
            {
                case "Lookup": return GetBatchTaskSingleSelectParamControl(handlerType, shortPropName, propertyName, propertyType, taskParamsJson, editable);
                case "Multi": return GetBatchTaskMultiSelectParamControl(handlerType, shortPropName, propertyName, propertyType, taskParamsJson, editable);
            }

            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public virtual ActionResult GetBatchTaskSingleSelectParamControl(string handlerType, string propertyName, string propertyFullName, string propertyType, string taskParamsJson, bool editable)
        {
            // The handler check is repeated because this action can also be called directly, not
            // only through `GetCustomParamControl`.
            if (!IocContainer.HasImplementationWithName(handlerType) && !IocContainer.HasImplementationWithName(Type.GetType(handlerType, throwOnError: false)?.FullName))
                return new EmptyResult();

            // Any exception inside the try, including an unresolvable or null `propertyType`,
            // returns plain text in the form `TypeName: message` instead of a view.
            try
            {
                // The handler name as given is tried first. Otherwise the full name of the type it
                // resolves to is used, so an assembly-qualified name still finds the handler
                // registered under the full name.
                var handler = IocContainer.HasImplementationWithName(handlerType)
                    ? IocContainer.Get<IJobHandler>(handlerType)
                    : IocContainer.Get<IJobHandler>(Type.GetType(handlerType, throwOnError: false)?.FullName);
                // `Type.GetType` returns null for an unknown name; in that case the model falls
                // back to the handler's job entity type.
                var propType = Type.GetType(propertyType);
                var taskParams = handler.DeserializeParams(taskParamsJson);
                object id = null;
                var code = "";

                if (taskParams != null)
                {
                    id = new PropertyPathInfo(taskParams.GetType(), propertyName)
                        .GetPropertyValueForEntityObject(taskParams, false).UnProxy();
                    // For an entity with a code, the lookup gets its id and code. Any other value
                    // stays as the id, and the display text comes from the handler.
                    if (id is IEntityWithCode enCode)
                    {
                        id = enCode.Id;
                        code = enCode.Code;
                    }
                    else
                        code = handler.GetJobEntityText(taskParamsJson);
                }

                // `code ?? ""` covers a null text from `GetJobEntityText`; with no parameters the
                // model gets a null id and an empty code.
                var model = new MiroLin.Web.ViewModelConfiguration.ComponentBuilders.SingleSelectLookupModel(propertyFullName
                    , propType ?? handler.GetJobEntityType(), id?.ToString(), code ?? "", editable);

                return PartialView("_SingleSelectLookupPartial", model);
            }
            catch (Exception e) { return Content(e.GetType().Name + ": " + e.Message); }
        }

        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public virtual ActionResult GetBatchTaskMultiSelectParamControl(string handlerType, string propertyName, string propertyFullName, string propertyType, string taskParamsJson, bool editable)
        {
            if (!IocContainer.HasImplementationWithName(handlerType) && !IocContainer.HasImplementationWithName(Type.GetType(handlerType, throwOnError: false)?.FullName))
                return new EmptyResult();

            try
            {
                var handler = IocContainer.HasImplementationWithName(handlerType)
                    ? IocContainer.Get<IJobHandler>(handlerType)
                    : IocContainer.Get<IJobHandler>(Type.GetType(handlerType, throwOnError: false)?.FullName);
                var propType = Type.GetType(propertyType);
                var entities = new List<object>();
                var taskParams = handler.DeserializeParams(taskParamsJson);

                // With no deserialized parameters the list stays empty. A null or non-enumerable
                // property value throws, and the catch below reports it.
                if (taskParams != null)
                {
                    var propValue = new PropertyPathInfo(taskParams.GetType(), propertyName)
                        .GetPropertyValueForEntityObject(taskParams, false);
                    // Each element is copied as an object, so the model gets the selected entities
                    // without regard to their collection type.
                    foreach (var entity in (System.Collections.IEnumerable)propValue)
                        entities.Add(entity);
                }

                var model = new MiroLin.Web.ViewModelConfiguration.ComponentBuilders.MultiSelectLookupModel(propertyFullName
                    , propType ?? handler.GetJobEntityType(), null, entities, editable);

                return PartialView("MultiSelectLookup", model);
            }
            catch (Exception e) { return Content(e.GetType().Name + ": " + e.Message); }
        }

        #endregion

        /// <summary>
        /// The view is deleted only when it exists and is marked internal, so non-internal views
        /// named in the job's parameters are kept.
        /// </summary>
        static void RemoveInternalProjection(long viewId, ref IEntityProjectionSettingsRepository<EntityViewParameters> viewRepo) 
        {
            var view = viewRepo.Get(viewId);
            if (view != null && view.IsInternal)
                viewRepo.Delete(view);
        }

        /// <summary>
        /// Same rule as for views: only an existing, internal filter is deleted.
        /// </summary>
        static void RemoveInternalFilter(long filterId, ref IEntityProjectionSettingsRepository<EntityFilterParameters> filterRepo) 
        {
            var filter = filterRepo.Get(filterId);
            if (filter != null && filter.IsInternal)
                filterRepo.Delete(filter);
        }

        #endregion
    }
}
