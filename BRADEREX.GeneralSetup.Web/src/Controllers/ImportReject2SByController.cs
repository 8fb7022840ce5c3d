/*
 * Serves the grid, edit card, deletion and reimport actions for rejected import records, shown as
 * ImportReject2SBy rows whose Master is the stored ImportReject. Grid actions run through the base
 * edit controller, with client scripts added and, in SelectAll, an extra filter by the structure
 * saved in the view. Reimport actions load ImportReject entities, then either run
 * RejectsReimportHelper inside one transaction or queue a batch job through FileImportHelper.
 * Their answer is JSON or a redirect whose URL filters the grid by the batch hash. The two
 * GetRejects overloads pick the rejects a batch works on, and GetStructureTreeModel builds filter
 * tree nodes whose Ids encode the structure field each node reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.ImportExport;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Filtering;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using MiroLin.Tools;


namespace BRADEREX.GeneralSetup.Web.Controllers
{
    [DisplayResource(typeof(MiroLin.Tech.BL.SR))]
    [DisplayEntityName("EntityName_ImportReject", typeof(MiroLin.Tech.BL.SR))]
    public class ImportReject2SByController : BaseEditController<ImportReject2SBy, ImportReject2SBy, long, ImportReject2SByIndexModel, ImportRejectCardModel, ImportRejectRights>
    {
        /// <summary>
        /// When a caller passes this filter id, AddBatchJob and GetBatchSize choose rejects by
        /// matching the corrected field values instead of by a saved filter or the selected ids.
        /// </summary>
        private const long SelectedRecordsFilterId = -3;

        /// <summary>
        /// Property path of Master.FixedData, used as the first '#'-separated segment of every
        /// structure field node Id built in GetStructureTreeModel.
        /// </summary>
        private static readonly string _import2SByPropertyPathPrefix = PropertyPathInfo.Create<ImportReject2SBy, string>(e => e.Master.FixedData);

        public ImportReject2SByController(
            Lazy<IBaseEditControllerHelper<ImportReject2SBy, ImportReject2SBy, long>> editControllerHelper
            ) : base(editControllerHelper)
        {
        }

        [MenuEntry(false, true)]
        public override ActionResult Index(
            string filterId,
            string viewId,
            ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode showMode = ALRIMEX.Web.Main.Models.ReadOnlyModel.GridShowMode.Grid,
            int page = 1,
            int pageSize = -1,
            string filterValue = null,
            string filterPropertyPath = null,
            string filterOperator = null,
            bool filterEncoded = false,
            GridFilterModel filterModel = null,
            string filter = null
            )
        {
            // Passes every argument unchanged to the base Index; the override adds the MenuEntry
            // attribute.
            return base.Index(filterId, viewId, showMode, page, pageSize, filterValue, filterPropertyPath, filterOperator, filterEncoded, filterModel, filter);
        }

        protected override Type EntityViewParametersType
        {
            // Returned as the configurator type for this grid's view parameters, paired with the
            // VM built in GetEntityViewParameters.
            get { return typeof(ImportReject2SByViewParametersVmConfigurator); }
        }


        protected override EntityViewParameters GetEntityViewParameters(EntityViewParameters pars)
        {
            // Wrapping the base parameters in ImportReject2SByViewParametersVM is what lets
            // SelectAll read a Structure from a saved view.
            var newVM = new ImportReject2SByViewParametersVM();
            newVM.Initialize(pars);
            return newVM;
        }

        private void BaseInitializeScripts()
        {
            ViewData.AddGridScript("gridImportReject");

            var structureTreeVariables = new
            {
                StructureTreeUrl = ControllerTools.GetControllerActionLink<ImportReject2SByController>(t => t.GetStructureTreeModel(0, false), null),
                StructureIdField = new PropertyPathInfo((Expression<Func<Structure, long>>)(e => e.Id)).PropertyPath_AsFieldName,
                StructureEditorId = "Structure_SSL_Id"
            };
            // Runs on document ready and hands the tree URL, the Structure Id field name and the
            // editor element id to the gridImportReject module instance, which it looks up under
            // that key in braderex.moduleData.
            ViewData.AddCustomGridScript("structureUrl", $"$(function(){{braderex.moduleData['braderex.gridImportReject'].instance.setStructureTreeVariables({JSON.SerializeObject(structureTreeVariables)})}})");
        }

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            // Base scripts are added first, then the structure tree variables.
            BaseInitializeScripts();
        }

        [ReadOnlyContext]
        public override ActionResult LayoutConfiguration(string layoutId, bool showGridInLayoutConfiguration = false)
        {
            // The layout configuration page gets the same structure tree variables as the index
            // page, plus an onViewOpened call on the same module instance.
            BaseInitializeScripts();
            ViewData.AddCustomGridScript("onViewOpened", "$(function(){braderex.moduleData['braderex.gridImportReject'].instance.onViewOpened();})");

            return base.LayoutConfiguration(layoutId, showGridInLayoutConfiguration);
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // ReimportChecked(null) is only an expression that names the action; the toolbar entry
            // allows multiple selection and is sent as a POST.
            model
                .AddToolBarAction(() => ReimportChecked(null), ActionSelectionType.Multiple, false, ControllerNamespace, ControllerName)
                .SetActionHtmlClasses("action-emphasize")
                .SetUsePostMethod();

            base.FillActions(model);

            // Runs after the base call, so any Clone or Create entry in the base list is dropped
            // and the toolbar offers no way to clone or create a reject.
            model.RemoveAction(() => Clone(default));
            model.RemoveAction(() => Create());
        }

        public override ActionResult SelectAll(GridFilterModel filterModel, string viewId, string filterId, string filter, string additionalFilterRules, ConfigurationFilterItem[] dependantFilters,
            string preFiltersJSON)
        {
            // The structure filter is added only when viewId parses as a long, the saved view
            // exists and its Structure Id is above zero; in any other case the base SelectAll gets
            // the arguments unchanged.
            if (long.TryParse(viewId, out long baseViewId))
            {
                EntityViewParameters baseView;
                baseView = IocContainer.Get<IRepository<EntityViewParameters, long>>().Get(baseViewId);
                if (baseView != null)
                {
                    var filterView = GetEntityViewParameters(baseView) as ImportReject2SByViewParametersVM;
                    if (filterView?.Structure?.Id > 0)
                    {
                        var structure = IocContainer.Get<IRepository<Structure, long>>().Get(filterView.Structure.Id);
                        if (structure != null)
                        {
                            // A null dependantFilters becomes an empty list, so the added
                            // structure code filter is then the only dependant filter.
                            var dependantFiltersList = (dependantFilters ?? Array.Empty<ConfigurationFilterItem>()).ToList();
                            // Limits select-all to rejects whose Master.UsedStructure.Code equals
                            // the code of the structure chosen in the view.
                            dependantFiltersList.Add(new ConfigurationFilterItem(PropertyPathInfo.Create<ImportReject2SBy, string>(e => e.Master.UsedStructure.Code), structure.Code));
                            dependantFilters = dependantFiltersList.ToArray();
                        }
                    }
                }
            }
            return base.SelectAll(filterModel, viewId, filterId, filter, additionalFilterRules, dependantFilters, preFiltersJSON);
        }

        #region Reimport

        [AcceptVerbs(HttpVerbs.Post)]
        [DisplayEntityName("ReimportChecked", typeof(MiroLin.Tech.BL.SR))]
        [ActionTypeActivityLog(ActionType.ListChange)]
        public virtual ActionResult ReimportChecked(long[] ids)
        {
            var rejRep = IocContainer.Get<IRepositoryExtended<ImportReject, long>>();
            // Every id is loaded with extenders; an empty id array leaves the list empty and the
            // action returns EmptyResult.
            var rejects = ids.Select(id => rejRep.GetWithExtenders(id)).ToList();
            if (rejects.Count <= 0)
            {
                return new EmptyResult();
            }

            // The first reject's structure, read at the revision that reject was imported with,
            // fixes the entity type for the whole batch.
            var usedStructure = AuditHelper.GetAuditedEntity<Structure, long>(rejects[0].Entity.UsedStructure.Id, rejects[0].Entity.UsedStructRev);
            var type = usedStructure.EntityType;
            // Rejects whose structure has a different entity type are dropped here, so they are
            // neither reimported nor counted in the totals below.
            rejects = rejects.Where(r => r.Entity.UsedStructure.EntityType == type).ToList();
            // One new operation, created with the import operation code for that entity type,
            // records the whole batch.
            var operation = OperationRegistry.NewOperation(OperationRegistry.GetOperationCodesDef(type).CodeIM);

            // A fresh hash tags this batch; MakeBatchAnswer later filters the grid by
            // Master.BatchHash equal to it.
            var batchHash = Guid.NewGuid();
            var importHelper = ImportHelper.GetImportHelperFor(type);
            int importedCnt = 0, updatedCnt = 0, ignoredCnt = 0;
            // The three contexts wrap both the transaction and AfterBatchDone and are disposed in
            // reverse order once the batch ends.
            using (FileImportContextHelper.AddReimportContext())
            using (FileImportContextHelper.AddImportContext())
            using (FileImportHelper.RejectsRightsON())
            {
                try
                {
                    // The reimports, the statistics update and EndOperation share one transaction.
                    IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                    {
                        (importedCnt, updatedCnt, ignoredCnt) = RejectsReimportHelper.ReimportBatch(importHelper, rejects: rejects, batchHash, run: operation);
                        // Rejected count is what remains after the other outcomes: with 10
                        // rejects, 6 imported, 2 updated and 1 ignored, 1 is recorded as rejected.
                        operation = importHelper.UpdateOperationStatistics(
                            operation: operation,
                            OperationStatistics.OperationCodeEnum.FilesImportRejected,
                            doneCnt: importedCnt,
                            updCnt: updatedCnt,
                            rejectedCnt: rejects.Count - importedCnt - updatedCnt - ignoredCnt,
                            ignoredCnt: ignoredCnt,
                            entityCode: usedStructure.Code
                            );
                        OperationRegistry.EndOperation(operation);
                    });
                }
                finally
                {
                    // Inside finally, so the import helper's batch cleanup runs even when the
                    // transaction throws.
                    importHelper.AfterBatchDone();
                }
            }

            // Removes the action name from the lowercased request path, so
            // "/App/ImportReject2SBy/ReimportChecked" becomes "/app/importreject2sby/", the list
            // URL the answer points to.
            var baseUrl = Request.CurrentExecutionFilePath.ToLowerInvariant().Replace("ReimportChecked".ToLowerInvariant(), "");
            return MakeBatchAnswer(rejects.Count, importedCnt, updatedCnt, batchHash, usedStructure.Code, baseUrl);
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.ListChange)]
        public virtual ActionResult ReimportBatch(Dictionary<string, string> correctedFieldsValues, int runAsUserId, long id, long[] selectedIds = null, long filterId = 0)
        {
            // Same flow as EditBatch; only the job function passed to AddBatchJob differs.
            return AddBatchJob(FileImportHelper.AddReimportBatchJob, correctedFieldsValues, runAsUserId, id, selectedIds, filterId);
        }

        
        [HttpPost]
        [ActionTypeActivityLog(ActionType.ListChange)]
        public virtual ActionResult EditBatch(Dictionary<string, string> correctedFieldsValues, int runAsUserId, long id, long[] selectedIds = null, long filterId = 0)
        {
            return AddBatchJob(FileImportHelper.AddEditBatchJob, correctedFieldsValues, runAsUserId, id, selectedIds, filterId);
        }

        /// <summary>
        /// AddJobFunc receives the chosen reject ids, the corrected values and the user the job
        /// will run as. When it is null, no job is queued but the redirect URL is still returned.
        /// </summary>
        protected virtual ActionResult AddBatchJob(Action<long[], Dictionary<string, string>, MiroLin.Tech.BL.Users.User> AddJobFunc, Dictionary<string, string> correctedFieldsValues, int runAsUserId, long id, long[] selectedIds = null, long filterId = 0)
        {
            if (AddJobFunc != null)
            {
                var runAs = IocContainer.Get<IRepository<MiroLin.Tech.BL.Users.User, int>>().Get(runAsUserId);
                // With the sentinel filter id, ids come from rejects that share the edited
                // reject's field values; otherwise they come from the saved filter or the
                // selection, narrowed to the same reasons hash.
                var rejIds = filterId == SelectedRecordsFilterId ? GetRejects(id, correctedFieldsValues, onlyWithRejectReasons: true).Select(r => r.Id).ToArray() : GetRejects(id, selectedIds, filterId).Select(r => r.Id).ToArray();
                AddJobFunc(rejIds, correctedFieldsValues, runAs);
            }

            return Json(new
            {
                Url = Request.Params["RedirectUrl"] ?? GetRedirect()
            });
        }

        protected virtual ActionResult MakeBatchAnswer(int totalCnt, int importedCnt, int updatedCnt, Guid batchHash, string structCode, string baseUrl)
        {
            // Anything neither imported nor updated counts as failed, ignored rejects included.
            // Total 5 with 3 imported and 2 updated leaves 0, so the plain list URL is used; any
            // failure opens the list filtered to this batch.
            var url = totalCnt - importedCnt - updatedCnt > 0 ? GetUrl<ImportReject2SBy, Guid>(r => r.Master.BatchHash, batchHash, baseUrl) : baseUrl;
            if (!Request.IsAjaxRequest())
            {
                // Plain form posts are redirected; AJAX callers get JSON with messages and the
                // same URL.
                return Redirect(url);
            }
            else
            {
                var msgs = new List<string>()
                {
                    String.Format(Cult.Inv(), MiroLin.Tech.BL.SR.BatchReimportImportedCount, importedCnt.ToStringInvariant(), updatedCnt.ToStringInvariant(), totalCnt.ToStringInvariant())
                };
                // ErrMsgs stays null when nothing failed, so the client shows only the success
                // line.
                var errMsgs = totalCnt - importedCnt - updatedCnt <= 0 ? null : new List<string>()
                {
                    String.Format(Cult.Inv(), MiroLin.Tech.BL.SR.BatchReimportFailedCount, (totalCnt - importedCnt - updatedCnt).ToStringInvariant(), totalCnt.ToStringInvariant())
                };
                return Json(new
                {
                    Msgs = msgs,
                    ErrMsgs = errMsgs,
                    Url = url,
                    Result = totalCnt == importedCnt + updatedCnt ? "imported_ok" : "ok"
                });
            }
        }

        protected static string GetUrl<T, TRet>(Expression<Func<T, TRet>> filterPropertyPathExpression, object filterValue, string baseUrl)
        {
            var ppi = new PropertyPathInfo(filterPropertyPathExpression);
            // Without a base URL, the list task link of the expression's root entity type is used.
            baseUrl = baseUrl ?? ControllerTools.GetListTaskLink(ppi.RootEntityType.FullName);
            return GetUrl(baseUrl, filterValue?.ToString(), ppi.PropertyPathWithRoot);
        }

        protected static string GetUrl(string baseUrl, string filterValue, string filterPropertyPath)
        {
            // Value and path are UTF-8 Base64 encoded, e.g. "abc" becomes "YWJj", and
            // filterEncoded=true marks them as encoded for the Index action.
            string url =
                String.Format(
                    "?filterValue={0}&filterPropertyPath={1}&filterEncoded=true",
                    Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(filterValue)),
                    Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(filterPropertyPath))
                    );
            // A trailing '/' is trimmed so the query string follows the path directly, then the
            // whole URL is path-encoded.
            return HttpUtility.UrlPathEncode(baseUrl.TrimEndChar('/') + url);
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.ListChange)]
        public ActionResult CheckReimport(long id, Dictionary<string, string> correctedFieldsValues)
        {
            var rej = IocContainer.Get<IRepository<ImportReject, long>>().GetWithExtenders(id);
            // A missing reject or entity returns null instead of a JSON result.
            if (rej?.Entity == null)
            {
                return null;
            }

            var fixedData = rej.Entity.FixedData ?? "";
            // Corrections are applied only when the dictionary has entries and its first key is
            // non-empty; otherwise the stored FixedData is checked as it is.
            if (correctedFieldsValues?.Count > 0 && !String.IsNullOrEmpty(correctedFieldsValues.First().Key))
            {
                // The structure is read at the reject's own revision so the corrected values land
                // in the layout the row was imported with.
                var struc = AuditHelper.GetAuditedEntity<Structure, long>(rej.Entity.UsedStructure.Id, rej.Entity.UsedStructRev);
                using (var configurator = new EngineConfigurator(struc))
                {
                    var processedStruct = configurator.GetProcessedStruct();
                    fixedData = RejectsReimportHelper.ApplyCorrectedValues(rej.Entity.FixedData, correctedFieldsValues, struc, processedStruct);
                }
            }
            // The third argument, true, asks RejectsReimportHelper for a check-only run.
            return Json(RejectsReimportHelper.Reimport(rej, fixedData, true));
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.Plugin)]
        public ActionResult GetBatchSize(long id, long[] selectedIds = null, long filterId = 0, Dictionary<string, string> correctedFieldsValues = null)
        {
            return Json(new
            {
                Size = filterId == SelectedRecordsFilterId ? GetRejects(id, correctedFieldsValues, onlyWithRejectReasons: true).Count() : GetRejects(id, selectedIds, filterId).Count
            });
        }

        /// <summary>
        /// Starts from an ad-hoc filter with a random code. A positive filterId swaps in the saved
        /// filter; otherwise selected ids plus the current id form an In list, e.g. selected 4 and
        /// 7 with id 9 give "4,7,9". With no filter id and no selection only the hash rule is
        /// applied, and a missing saved filter yields an empty list.
        /// </summary>
        private static IReadOnlyCollection<ImportReject2SBy> GetRejects(long id, long[] selectedIds = null, long filterId = 0)
        {
            var rep = IocContainer.Get<IRepositoryExtended<ImportReject2SBy, long>>();
            var rej = rep.Get(id);

            var filter = new EntityFilterParameters() { Code = Guid.NewGuid().ToString(), EntityPathSuffix = "ImportReject2SBy" };
            if (filterId > 0)
            {
                filter = IocContainer.Get<IRepository<EntityFilterParameters, long>>().Get(filterId);
            }
            else if (selectedIds?.Length > 0)
            {
                filter.AddFilter<ImportReject2SBy, long>(r => r.Id, FilterOperator.In, String.Join(",", selectedIds) + "," + id.ToStringInvariant());
            }
            if (filter == null)
            {
                return new List<ImportReject2SBy>();
            }

            if (rej != null)
            {
                // Narrows the result to rejects whose Master has the same reasons hash as the
                // current reject.
                filter.AddFilter<ImportReject2SBy, long>(r => r.Master.ReasonsHash, FilterOperator.Equal, rej.Master.ReasonsHash.ToString());
            }
            return rep.GetByFilter(filter);
        }

        private static IEnumerable<ImportReject> GetRejects(long id, Dictionary<string, string> correctedFieldsValues, bool onlyWithRejectReasons = true)
        {
            var rep = IocContainer.Get<IRepositoryExtended<ImportReject, long>>();
            var rej = rep.Get(id);
            // An unknown reject, no corrected values, or an empty first key all yield an empty
            // list.
            if (rej == null || !(correctedFieldsValues?.Count > 0) || String.IsNullOrEmpty(correctedFieldsValues.First().Key))
            {
                return new List<ImportReject>();
            }

            // Reads the current reject's values for the fields being corrected; other rejects must
            // hold these same values to join the batch.
            var fieldsValues = RejectsReimportHelper.GetRejectFieldValues(rej, correctedFieldsValues.Keys);

            // поля по которым будем искать
            var fieldsLookupValues = fieldsValues.Select(kvp => (kvp.Key, kvp.Value)).ToList();
            // Deleted and imported rejects are left out, and the structure and its revision must
            // match the current reject's.
            var rejectsQueryable = rep.Queryable
                .Where(r => r.State != RejectState.Deleted && r.State != RejectState.Imported)
                .Where(r => r.UsedStructure.Id == rej.UsedStructure.Id && r.UsedStructRev == rej.UsedStructRev);

            if (onlyWithRejectReasons)
            {
                // Keeps the current reject's reason property names that are among the corrected
                // keys: reasons on A and B with keys B and C give [B]. If the list is empty,
                // Contains never matches and the query returns no rejects.
                var relevantPropNames = rej.Reasons.Where(r => fieldsLookupValues.Any(f => f.Key == r.PropertyName)).Select(p => p.PropertyName).ToList();
                rejectsQueryable = rejectsQueryable.Where(r => r.Reasons.Any(rr => relevantPropNames.Contains(rr.PropertyName)));
            }
            return RejectsReimportHelper.FilterRejectsByFieldsValues(rejectsQueryable, fieldsLookupValues);
        }

        #endregion Reimport

        [HttpGet]
        [ActionTypeActivityLog(ActionType.ItemUpdate)]
        public override ActionResult Edit(long id)
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl());
            // Registers this action with its id as a redirection target; the out value is
            // discarded.
            TryAddRedirection(MethodBase.GetCurrentMethod(), new object[] { id }, out _);

            // после переимпорта ообщения перемещаются в архив
            var rej = IocContainer.Get<IRepository<ImportReject, long>>().GetWithExtenders(id);
            if (rej?.Entity == null)
            {
                // A reject that cannot be loaded answers 404; deleted or imported ones, and any
                // without a structure, open in read-only Details.
                return HttpNotFound();
            }
            if (rej.Entity.State == RejectState.Deleted || rej.Entity.State == RejectState.Imported)
            {
                return Details(id);
            }
            if (rej.Entity.UsedStructure != null)
            {
                // The reimport card edits the row against its structure.
                return PartialView("RejectReimportCard", new ImportRejectReimportModel(rej.Entity));
            }
            else
            {
                return Details(id);
            }
        }

        [ValidateInput(false)]
        [HttpPost]
        [ActionTypeActivityLog(ActionType.ItemUpdate)]
        public override ActionResult Edit(long id, EntityWithExtenders<ImportReject2SBy, long> entityWithExtenders)
        {
            Logger.LogSaveMessage(GetAHrefForReferer());

            var rep = IocContainer.Get<IRepository<ImportReject, long>>();
            var rej = rep.GetWithExtenders(id);
            // Only FixedData is overwritten, taken from the first raw form value;
            // Request.Unvalidated skips request validation for it, which the ValidateInput
            // attribute also turns off for the action.
            rej.Entity.FixedData = Request.Unvalidated.Form.GetValues("FixedData")[0];
            rep.Update(rej);

            string redirect = GetRedirect();
            // The client receives the redirect URL as JSON after the save.
            return GetSecureJsonResult(new { Url = redirect });
        }

        public override ActionResult ChangeByBatch(long[] ids)
        {
            Logger.LogMessage("Change selected by batch");

            // после переимпорта ообщения перемещаются в архив
            if (ids == null || ids.Length == 0)
                return null;

            // The first id is the reject being edited; the remaining ids can only join it.
            var _id = ids[0];
            var rep = IocContainer.Get<IRepository<ImportReject, long>>();
            var rej = rep.GetWithExtenders(_id);
            if (rej?.Entity == null)
                return HttpNotFound();
            if (rej.Entity.State == RejectState.Deleted || rej.Entity.State == RejectState.Imported)
            {
                return Details(_id);
            }

            // When no other id remains, the call becomes a plain single-reject Edit.
            ids = ids.Where(id => id != _id).ToArray();
            if (ids.Length == 0)
                return Edit(_id);

            // для selected с тем же ReasonsHash будут взяты разные варианты,
            // например для id = 1, 2, 3 будут взяты id = 1, 3, а id = 2 будет подменён редактируемым
            var withSameHashIds = rep.Queryable.Where(r => r.ReasonsHash == rej.Entity.ReasonsHash && ids.Contains(r.Id)).Select(r => r.Id).ToArray();
            // Both counts add one for the edited reject: 5 ids give 4 others, and if 2 of those
            // share its hash the message reports 3 of 5.
            string notAllHashSelectedMessage = withSameHashIds.Length == ids.Length ? string.Empty : string.Format(Cult.Inv(), SR.NotAllRejectsSelectedDueToHash, (withSameHashIds.Length + 1).ToStringInvariant(), (ids.Length + 1).ToStringInvariant());

            if (rej.Entity.UsedStructure != null)
            {
                // The card gets only the ids that share the reasons hash, plus the warning text,
                // which is empty when all of them matched.
                return PartialView("RejectReimportCard", new ImportRejectReimportModel(rej.Entity, withSameHashIds, notAllHashSelectedMessage));
            }
            return Details(_id);
        }

        [HttpPost]
        [DisplayEntityName("Reimport", typeof(MiroLin.Tech.BL.SR))]
        [ActionTypeActivityLog(ActionType.ListChange)]
        public ActionResult Reimport(long id, string fixedData, bool checkOnly)
        {
            var rej = IocContainer.Get<IRepository<ImportReject, long>>().GetWithExtenders(id);
            // The posted row data is URL-decoded before RejectsReimportHelper parses it; checkOnly
            // comes from the client unchanged.
            fixedData = HttpUtility.UrlDecode(fixedData);
            return Json(RejectsReimportHelper.Reimport(rej, fixedData, checkOnly));
        }

        protected override bool DeleteEntity(EntityWithExtenders<ImportReject2SBy, long> entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Deletion acts on the underlying ImportReject and only changes its state; the record
            // stays in the repository.
            var rej = entity.Entity.Master;
            switch (rej.State)
            {
                case RejectState.Deleted:
                    // Deleted and imported rejects cannot be deleted; both cases throw a
                    // validation error.
                    throw new ValidationException(MiroLin.Tech.BL.SR.RejectIsAlreadyDeleted_NoDelete);
                case RejectState.Imported:
                case RejectState.ImportedWithEdit:
                    throw new ValidationException(MiroLin.Tech.BL.SR.RejectIsAlreadyImported_NoDelete);
                case RejectState.New:
                case RejectState.ReimportFailed:
                case RejectState.Permanent:
                    {
                        // Deletable states need an incoming file, because that file's reject
                        // counter is adjusted below.
                        if (rej.IncomingFile == null)
                        {
                            throw new ValidationException(MiroLin.Tech.BL.SR.RejectWithoutFile_NoDelete);
                        }

                        rej.State = RejectState.Deleted;
                        rej.IncomingFile.NumberOfEntitiesRejected--;
                        // When the file's last reject is removed, the file becomes
                        // ImportedWithRejects and its error message is cleared.
                        if (rej.IncomingFile.NumberOfEntitiesRejected == 0)
                        {
                            rej.IncomingFile.FileState = IncomingFileState.ImportedWithRejects;
                            rej.IncomingFile.ErrorMessage = "";
                        }
                        IocContainer.Get<IRepository<ImportReject, long>>().Update(rej);
                        break;
                    }
            }

            // Any state not listed in the switch falls through unchanged, and the method still
            // returns true.
            return true;
        }

        [HttpGet]
        public JsonResult GetStructureTreeModel(long structureId, bool b = false)
        {
            var structure = IocContainer.Get<IRepositoryExtended<Structure, long>>().Get(structureId);
            // The reject helper is requested for IEntity and gives the structure's row fields in
            // their ordered layout.
            var structureHelper = ImportRejectHelperBase.GetImportRejectHelperFor(typeof(IEntity));
            var fieldsPaths = structureHelper.GetOrderedStructureRowField(structure);

            List<TreeListNode> nodes = new List<TreeListNode>();

            // A single group node holds every field node; the fields link to it through Parent
            // instead of being nested.
            var rowFieldsNode = new TreeListNode
            {
                FullName = SR.StructureFields,
                PropertyName = SR.StructureFields,
                NonHieroglyphName = SR.StructureFields,
                Id = "structure_fields",
                RelationType = EntityTreeItemRelationType.FilterGroup,
                Expanded = false,
                HasChildren = true
            };
            nodes.Add(rowFieldsNode);

            // One-based start position of each fixed-width field. It grows by the Length of every
            // field, listed or not, so lengths 3 and 5 start at 1 and 4.
            int fixedPos = 1;
            for (int i = 0; i < fieldsPaths.Count; i++)
            {
                var field = fieldsPaths[i];
                // Only Property fields of the structure's default row type become nodes.
                if (field.FieldType == StructureFieldType.Property && field.RowType == structure.DefaultRowType)
                {
                    // Fixed rows encode start position and length; variable rows encode the
                    // field's index among all ordered fields and the delimiter; any other row type
                    // throws.
                    var structurePPIAdditionalValue = structure.DefaultRowType switch
                    {
                        StructureRowType.Fixed => ImportRejectHQLFilterHelper.GetStructurePPIAdditionalValue("FIXED", fixedPos.ToStringInvariant(), field.Length.ToStringInvariant()),
                        StructureRowType.Variable => ImportRejectHQLFilterHelper.GetStructurePPIAdditionalValue("VARBL", i.ToStringInvariant(), structure.DefaultDelimiter),
                        _ => throw new NotImplementedException("Structure row type not implemented"),
                    };

                    nodes.Add(new TreeListNode
                    {
                        FullName = field.LocalizedName,
                        PropertyName = field.LocalizedFriendlyName,
                        NonHieroglyphName = field.LocalizedFriendlyName,
                        Id = String.Join(
                            "#",
                            _import2SByPropertyPathPrefix,
                            "STRUCTURE_FIELD_PATH=" + field.Path,
                            "STRUCTURE_ID=" + structure.Id.ToStringInvariant(),
                            structurePPIAdditionalValue
                            ),
                        Parent = rowFieldsNode,
                        Type = field.GetFieldDataType(),
                        SqlTypeName = field.GetFieldDataType()?.GetType().Name.ToLowerInvariant(),
                        RelationType = EntityTreeItemRelationType.Property,
                        AdditionalData = new Dictionary<string, object>
                        {
                            {"checkbox", true},
                            {"is-structure-field", true}
                        }
                    });
                }

                fixedPos += field.Length;
            }


            // The group node and its fields go back as one flat JSON list.
            return Json(nodes);
        }
    }
}
