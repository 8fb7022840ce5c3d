/*
 * Serves reconciliation results that link statements of an A side (TEnt1) and a B side (TEnt2), as
 * a grid, as resolve screens for propositions, and as JSON endpoints that accept, create, extend,
 * shrink and unreconcile results. The constructor stores the result repository and a lazy helper.
 * Actions read and write results through the repository and turn them into grid rows through the
 * helper, and Dispose clears both. Subclasses provide the filter map from the index model to
 * result properties and may add pre-filters, a reconcile dialog model and a post-fill hook. Sum
 * filters for the grid are rewritten both in the Kendo descriptors and in the raw "filter" request
 * parameter before the base listing runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using Kendo.Mvc;
using FilterOperator = Kendo.Mvc.FilterOperator;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.ReconciliationResult;
using MiroLin.BL.Serialization;
using MiroLin.Web.ViewModelConfiguration;
using CustomTaskController = MiroLin.Web.Controllers.BaseController.CustomTaskController;

namespace ALRIMEX.Web.Main.Controllers.Reconciliation
{
    /// <summary>
    /// Generic base controller for two-sided reconciliation results; TId must be long for
    /// AcceptRcnResult, and the A/B ids are value types so that their default value can mark "no
    /// statement on this side".
    /// </summary>
    public abstract class BaseTwoGridRcnResultController<TEntity, TVMEntity, TId, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link,
        TGridModel, TCardModel, TFRContainer, TRes, TStatisticsBase, TProcess, TRule, TAccBal1, TAccBal2, TAcc1, TAcc2, TOriginEnt1, TOriginEnt2> :
            ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<TEntity, TVMEntity, TId, TGridModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<TCardModel>, TFRContainer>,
            IRcnResultController<TId, TId1, TId2>
        where TEntity : EntityVersioned<TId>, IRcnResultBase, new()
        where TVMEntity : EntityVersioned<TId>, IRcnResultBase, new()
        where TId : IEquatable<TId>
        where TEnt1 : EntityVersioned<TId1>, IRcnStatement<TEnt1, TId1, TRes, TEnt1Link, TOriginEnt1>
        where TId1 : struct, IEquatable<TId1>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2 : EntityVersioned<TId2>, IRcnStatement<TEnt2, TId2, TRes, TEnt2Link, TOriginEnt2>
        where TId2 : struct, IEquatable<TId2>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TGridModel : BaseReadOnlyModel<TVMEntity, TId>
        where TCardModel : ViewModelConfigurator<TVMEntity, TId>
        where TFRContainer : RcnResultRights<TRes>, new()
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TStatisticsBase : RcnEngineStatisticsBase<TProcess, TRule>
        where TProcess : EntityVersioned<long>
        where TRule : EntityVersioned<long>
        where TAccBal1 : MiroLin.Tech.BL.BalanceEngine.AccountBalanceBase<TAcc1>
        where TAccBal2 : MiroLin.Tech.BL.BalanceEngine.AccountBalanceBase<TAcc2>
        where TAcc1 : IEntity<long>
        where TAcc2 : IEntity<long>
        where TOriginEnt1 : IOrigin
        where TOriginEnt2 : IOrigin
    {
        // Prefix of the sum columns as they appear in the raw filter string: the full name of TRes
        // with dots turned into underscores, plus "_Sum". For example "A.B.Res" gives
        // "A_B_Res_Sum", which _List then looks for followed by "1~" or "2~". Being static in a
        // generic class, it is computed once per closed generic type.
        private static readonly string _RESULT_SUM_PREFIX = typeof(TRes).FullName?.Replace(".", "_") + "_Sum";
        // Resolved only on the first read of RcnResultHelper; set to null in Dispose, so reading
        // the helper after disposal throws a NullReferenceException.
        private Lazy<IRcnABResultControllerHelper<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>> _rcnResultHelper;

        // Id and version pair bound from the posted list in DeleteManyRcnResult; Ver is compared
        // with the stored version before deleting.
        public class Id2Ver
        {
            public TId Id { get; set; }
            public int Ver { get; set; }
        }

        // Outcome for one result in the delete actions, serialized to JSON; Success is false when
        // the result is missing or its version has changed.
        public class IdStatusMessage
        {
            public IdStatusMessage(TId id, bool success, string message)
            {
                Id = id;
                Success = success;
                Message = message;
            }

            public TId Id { get; set; }
            public bool Success { get; set; }
            public string Message { get; set; }
        }

        protected IRcnResultBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link,
            TStatisticsBase, TProcess, TRule, TAccBal1, TAccBal2, TAcc1, TAcc2, TOriginEnt1, TOriginEnt2, TFRContainer> RcnResultRepo { get; private set; }

        protected IRcnABResultControllerHelper<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess> RcnResultHelper
        {
            get { return _rcnResultHelper.Value; }
        }

        protected BaseTwoGridRcnResultController(Lazy<IBaseEditControllerHelper<TEntity, TVMEntity, TId>> controllerHelper,
            IRcnResultBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatisticsBase, TProcess, TRule, TAccBal1, TAccBal2, TAcc1, TAcc2, TOriginEnt1, TOriginEnt2, TFRContainer> rcnResultRepo,
            Lazy<IRcnABResultControllerHelper<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>> rcnResultHelper)
            : base(controllerHelper)
        {
            RcnResultRepo = rcnResultRepo;
            _rcnResultHelper = rcnResultHelper;
        }

        protected override void Dispose(bool disposing)
        {
            RcnResultRepo = null;
            _rcnResultHelper = null;
            base.Dispose(disposing);
        }

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            JavascriptHelper.AddGridScript(ViewData, "rcnResult");
        }

        // Builds the JSON list of reconciliation dates. A separator of ',' or ';' splits the ids,
        // empty entries are dropped and each part is trimmed, so "12; 7,,3" gives 12, 7 and 3. A
        // part that isn't a number makes the invariant long converter throw. An empty or null
        // string passes null ids to the repository.
        [ReadOnlyContext]
        public ContentResult GetRcnDatesList(string sAccountIds, int? companyId, int? branchId, int? bankId, int take = 0)
        {
            IEnumerable<long> accountIds = null;
            if (!string.IsNullOrEmpty(sAccountIds))
            {
                var parsedAccountIds = sAccountIds.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToList();
                var longConverter = TypeDescriptor.GetConverter(typeof(long));
                accountIds = parsedAccountIds.Select(s => (long)longConverter.ConvertFromInvariantString(s)).ToArray();
            }

            // A take of zero or less falls back to 10 dates.
            var dates = RcnResultRepo.GetReconciliationDates(accountIds, companyId, branchId, bankId, take > 0 ? take : 10);

            // Dates are formatted with the user's short date format and wrapped as Data of a
            // DataSourceResult so the client can read them as a data source.
            return this.Content(JSON.SerializeObject(new DataSourceResult { Data = dates.Select(x => x.ToString(UserCultureLocalizationHelper.ShortDateFormat)) }), "application/json");
        }

        // Dispatches on the result type. Proposition types go to the matching resolve view.
        // Results already reconciled or cancelled, and missing results, get an explanatory info
        // message and a redirect. Any other type keeps the plain "cannot reconcile" text.
        [DisplayEntityName("ReconcileCancelAction", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult ResolveOrCancelPropositions(long id)
        {
            var proposition = RcnResultRepo.Get(id, EagerLoadingMode.None);
            var defaultMessage = SR.CannotReconcile;

            if (proposition != null)
            {
                switch (proposition.ResTp)
                {
                    case RcnType.ReconProposition:
                        return ResolveRcnPropositions(id);

                    case RcnType.CancellProposition:
                        return ResolveCancelPropositions(id);

                    case RcnType.Reconciliation:
                        defaultMessage += ": " + SR.AlreadyReconciled;
                        break;

                    case RcnType.Cancellation:
                        defaultMessage += ": " + SR.AlreadyCancelled;
                        break;
                }
            }
            else
            {
                defaultMessage += ": " + MiroLin.BL.SR.StaleObjectState;
            }

            // The trailing "!" is appended after every branch that falls through, including the
            // missing-result case.
            TempData["info"] = defaultMessage + "!";
            return RedirectTo(GetRedirect());
        }

        // Hook for the reconcile dialog model; the default returns null, so no dialog model is
        // set.
        protected virtual ReconcileDialogModel FillReconcileModal()
        {
            return null;
        }

        // Hook called after Results and ReconcileModal are both set, so an override sees the
        // complete model.
        protected virtual void OnReconcileModalFilled(Models.ManualReconciliation.RcnResultModel model)
        {
        }

        // Model for resolving one proposition: the constructor's true flag and page 0 mark the
        // proposition mode. Results come from the proposition's own results, paged by the model's
        // page number and page size.
        private Models.ManualReconciliation.RcnResultModel FillRcnResultModel(long propositionId, bool resolveMode)
        {
            var resultModel = new Models.ManualReconciliation.RcnResultModel(SavedConfigSuffix, true, GetModelContext(), typeof(TEnt1), typeof(TEnt2), typeof(TRes), 0)
            {
                ResolveMode = resolveMode,
                ReconcileModal = FillReconcileModal()
            };
            resultModel.Results = RcnResultHelper.GetResultGridItems(RcnResultRepo.GetPropositionResults(propositionId), resultModel.PageNumber, resultModel.PageSize);
            OnReconcileModalFilled(resultModel);
            return resultModel;
        }

        // Model for the filtered results grid; the flag is false and the page comes from the
        // caller, so paging follows the grid's request parameter.
        private Models.ManualReconciliation.RcnResultModel FillRcnResultModel(GridFilterModel filterModel, int page)
        {
            var resultModel = new Models.ManualReconciliation.RcnResultModel(SavedConfigSuffix, false, GetModelContext(), typeof(TEnt1), typeof(TEnt2), typeof(TRes), page)
            {
                ReconcileModal = FillReconcileModal(),
            };
            resultModel.Results = RcnResultHelper.LoadResults(filterModel, resultModel.PageNumber, resultModel.PageSize);
            OnReconcileModalFilled(resultModel);
            return resultModel;
        }

        // Keeps only the filters whose PropertyPath is a key of the map and rewrites that path in
        // place on the caller's items. With the map {"X": "Y"}, an item on "X" comes out on "Y"
        // and an item on "Z" is dropped. The rewrite runs lazily, when the result is enumerated;
        // LoadPropositions enumerates it once through ToList.
        protected virtual IEnumerable<FilterParameter> ConvertFilters(IReadOnlyCollection<ConfigurationFilterItem> filters)
        {
            var ppiMap = GetPPIsFilterMapFromIndexModel2RcnResult();
            return filters.Where(x => ppiMap.ContainsKey(x.PropertyPath)).AsEnumerable().Select(x =>
                {
                    x.PropertyPath = ppiMap[x.PropertyPath];
                    return (FilterParameter)x;
                });
        }

        // Default has no pre-filters; subclasses return filters that LoadPropositions always adds
        // to the user's filters.
        protected virtual IEnumerable<ConfigurationFilterItem> GetPreFilters()
        {
            return new List<ConfigurationFilterItem>();
        }

        // Maps a property path of the index grid model to the matching path on the result entity;
        // filters without an entry are dropped by ConvertFilters.
        protected abstract Dictionary<string, string> GetPPIsFilterMapFromIndexModel2RcnResult();

        protected abstract List<long> GetRecResultsIdsOfRcnJob(long jobId);

        // Opens the resolve screen for a reconcile proposition. An Ajax request gets the partial
        // view; otherwise the full view is rendered inside the card layout. RedirectUrl tells the
        // view where to go after resolving.
        [DisplayEntityName("ReconcileAction", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult ResolveRcnPropositions(long id)
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.ResolvePreReconciled));
            var resultModel = FillRcnResultModel(id, true);
            ViewData["ViewMode"] = true;
            ViewData["Title"] = SR.ResolvePreReconciled;
            ViewData["RedirectUrl"] = GetRedirect();
            return Request.IsAjaxRequest() ? View("_ResolveRcnResult", resultModel) : View("ResolveRcnResult", "_CardFormLayout", resultModel);
        }

        // Same screen and model as ResolveRcnPropositions; only the title and the
        // functional-rights attribute differ, and it can't be overridden.
        [FRSecurity]
        [DisplayEntityName("CancelAction", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Edit)]
        public ActionResult ResolveCancelPropositions(long id)
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.ResolvePreCanceled));
            var resultModel = FillRcnResultModel(id, true);
            ViewData["ViewMode"] = true;
            ViewData["Title"] = SR.ResolvePreCanceled;
            ViewData["RedirectUrl"] = GetRedirect();
            return Request.IsAjaxRequest() ? View("_ResolveRcnResult", resultModel) : View("ResolveRcnResult", "_CardFormLayout", resultModel);
        }

        // Accepts a proposition by id and version and redirects. It works only when TId is long;
        // any other TId throws before anything is done. The target is the RedirectUrl request
        // parameter, or the default redirect when that is absent.
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult AcceptRcnResult(TId id, int ver)
        {
            Logger.LogMessage(GetAHrefForCurrentUrl("Accept result"));
            if (typeof(TId) != typeof(long))
            {
                throw new ArgumentException("Invalid generic type");
            }

            // Converts the generic id to long through its string form, which is possible because
            // of the type check above.
            var guidId = long.Parse(id.ToString());
            var redirectUrl = Request.Params["RedirectUrl"] ?? GetRedirect();
            // The current method is passed to TryDoAction, which uses it for the availability
            // check and for the message when access is denied.
            var method = MethodBase.GetCurrentMethod();

            ActionResult actionResult;
            // On success the accepted result is dropped and the user is redirected. A
            // ValidationException becomes an error result with its display message, and other
            // exceptions are not caught here. Denied availability goes to the other
            // OnExceptionAction overload.
            TryDoAction(method, GetEntityById(id),
                new object[] { guidId },
                _ =>
                {
                    try
                    {
                        AcceptPropositionResult(guidId, null, ver);
                        return RedirectTo(redirectUrl);
                    }
                    catch (ValidationException e)
                    {
                        return OnExceptionAction(id, e.GetMessageToDisplay(), redirectUrl);
                    }
                },
                denyedAvailability => OnExceptionAction(id, method, denyedAvailability, redirectUrl),
                out actionResult);
            return actionResult;
        }

        // Reconciles a proposition for the acceptance and the reconcile actions; a module whose repository reconciles
        // through a process of its own overrides it.
        protected virtual TRes AcceptPropositionResult(long id, DateTime? rcnDate, int ver)
        {
            // A null return is read by ReconcileRcnResult as a stale object, for example when the
            // version has changed.
            return RcnResultRepo.AcceptPropositionResult(id, rcnDate, ver);
        }

        // Tells the client whether to show the reconcile/cancel button for a result. Only
        // proposition types make it visible, and the text follows the type. A missing result or
        // any other type gives visible false and an empty text.
        public virtual ActionResult GetInfoAboutReconcileBtnInPropositions(long resultId)
        {
            var jsonResult = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                var proposition = RcnResultRepo.Get(resultId, EagerLoadingMode.None);
                var visible = false;
                var text = "";
                if (proposition != null && (proposition.ResTp == RcnType.ReconProposition || proposition.ResTp == RcnType.CancellProposition))
                {
                    visible = true;
                    text = proposition.ResTp == RcnType.ReconProposition ? SR.ReconcileAction : SR.CancelAction;
                }
                return JSON.SerializeObject(new { visible, text }, new Newtonsoft.Json.Converters.StringEnumConverter());
            });
            return Content(jsonResult, "application/json");
        }

        // Reconciles a proposition from an Ajax post. An empty date passes null to
        // AcceptPropositionResult, otherwise the string is converted by FilterParameterConverter
        // with no explicit culture. A null result reports failure with the stale object message.
        [HttpPost]
        public virtual ActionResult ReconcileRcnResult(long resultId, string rcnDate, int ver)
        {
            DateTime? reconciliationDate = string.IsNullOrEmpty(rcnDate)
                ? null
                : (DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(rcnDate, (CultureInfo)null);
            var jsonResult = CustomTaskController.DoActionWithJsonStatus(() =>
                JSON.SerializeObject(AcceptPropositionResult(resultId, reconciliationDate, ver) != null ?
                    new { status = "succeed", message = SR.ManualRcnResMsg } :
                    new { status = "failed", message = MiroLin.BL.SR.StaleObjectState }, new Newtonsoft.Json.Converters.StringEnumConverter()));
            return Content(jsonResult, "application/json");
        }

        // Returns the discrepancy of a result as JSON, with the adjusting entry id exposed as Id.
        // Unlike the other JSON actions it isn't wrapped in DoActionWithJsonStatus, so exceptions
        // from the helper propagate.
        public virtual ActionResult GetDiscrepancyForResult(long resultId)
        {
            var (discrepancyType, currency, dateOfAdjustment, discrepancy, adjustingEntryId) = RcnResultHelper.CalculateDiscrepancyByResultId(resultId);
            var jsonResult = JSON.SerializeObject(new
            {
                DiscrepancyType = discrepancyType,
                Currency = currency,
                Discrepancy = discrepancy,
                DateOfAdjustment = dateOfAdjustment,
                Id = adjustingEntryId
            });

            return Content(jsonResult, "application/json");
        }

        // Creates a pre-reconciliation from at most one statement per side. A side whose pair is
        // null or has the default id is passed as null rather than as an array. For example, A id
        // 5 and B id 0 send a one-element A array and a null B. A missing date defaults to today
        // in UTC.
        [HttpPost]
        public virtual ActionResult CreateRcnResult(IdVerPair<TId1> AStatementIdVer, IdVerPair<TId2> BStatementIdVer, string rcnDate)
        {
            var reconciliationDate = !string.IsNullOrEmpty(rcnDate)
                ? (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(rcnDate, (CultureInfo)null)
                : DateTimeHelper.UtcToday;
            var jsonResult = CustomTaskController.DoActionWithJsonStatus(() =>
                JSON.SerializeObject(RcnResultRepo.PreReconcileStatements(
                    AStatementIdVer is null || AStatementIdVer.Id.Equals(default(TId1)) ? null : new[] { AStatementIdVer },
                    BStatementIdVer is null || BStatementIdVer.Id.Equals(default(TId2)) ? null : new[] { BStatementIdVer }, reconciliationDate) != null ?
                        new { status = "succeed", message = SR.ManualPreRcnResMsg } :
                        new { status = "failed", message = SR.OperationFailed }, new Newtonsoft.Json.Converters.StringEnumConverter()));
            return Content(jsonResult, "application/json");
        }

        // Runs the inherited delete inside the UnRec reconciliation context, which the using block
        // removes again once the delete returns or throws.
        public override ActionResult Delete(TId[] ids)
        {
            using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.UnRec, false))
            {
                return base.Delete(ids);
            }
        }

        // Unreconciles several results one by one and counts outcomes. With three items, two
        // deleted and one with a changed version, Success is 2, Error is 1 and Messages holds all
        // three. Status is "succeed" whenever the loop finishes, because per-item failures are
        // reported in Messages. An exception thrown by one item ends the loop for the remaining
        // ones.
        [HttpPost]
        [DisplayEntityName("Unreconcile", typeof(SR))]
        public virtual ActionResult DeleteManyRcnResult(IEnumerable<Id2Ver> entities)
        {
            var jsonResult = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                var result = new List<IdStatusMessage>();
                var success = 0;
                var error = 0;
                foreach (var idVer in entities)
                {
                    var idMessage = DeleteRcnResultImpl(idVer.Id, idVer.Ver);
                    result.Add(idMessage);
                    if (idMessage.Success) { success++; } else { error++; }
                }
                return JSON.SerializeObject(new
                {
                    Status = "succeed",
                    SuccessMessage = String.Format(SR.ManualUnRcnResSuccessCountMsg, success),
                    ErrorMessage = String.Format(SR.ManualUnRcnResErrCountMsg, error),
                    Success = success,
                    Error = error,
                    Messages = result
                }, new Newtonsoft.Json.Converters.StringEnumConverter());
            });
            return Content(jsonResult, "application/json");
        }

        // Deletes one result after an optimistic version check. The entity is loaded with cascade
        // details and first-level relations so that DeleteEntity sees its dependent data. A
        // missing entity or a version different from the posted one returns a failure message
        // without deleting.
        protected virtual IdStatusMessage DeleteRcnResultImpl(TId resultId, int ver)
        {
            var entityWithExtenders = ControllerHelper.GetDBEntityWithExtenders(resultId, (EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations));

            if (entityWithExtenders == null)
            {
                return new IdStatusMessage(resultId, false, SR.EntityNotExist);
            }

            if (ver != entityWithExtenders.Entity.Ver)
            {
                return new IdStatusMessage(resultId, false, MiroLin.Tech.BL.SR.EntityVerHasChanged);
            }

            // The delete runs inside the UnRec context, the same as in Delete, so the same rules
            // apply to single and bulk unreconcile.
            using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.UnRec, false))
            {
                DeleteEntity(entityWithExtenders);
            }
            return new IdStatusMessage(resultId, true, SR.ManualUnRcnResMsg);
        }

        // Single-result variant of DeleteManyRcnResult, returning just one status message.
        [HttpPost]
        public virtual ActionResult DeleteRcnResult(TId resultId, int ver)
        {
            var jsonResult = CustomTaskController.DoActionWithJsonStatus(() =>
                JSON.SerializeObject(DeleteRcnResultImpl(resultId, ver), new Newtonsoft.Json.Converters.StringEnumConverter()));
            return Content(jsonResult, "application/json");
        }

        // Saves a result edited in the card. The delegate returns null on success, so "??"
        // redirects. A non-null result from the exception handling, such as a view with errors, is
        // returned instead. An invalid model state re-renders the validated view with RedirectUrl
        // set.
        [HttpPost]
        public override ActionResult Edit(TId id, EntityWithExtenders<TVMEntity, TId> entityWithExtenders)
        {
            var url = GetRedirect();
            if (ModelState.IsValid)
            {
                return DoActionWithExceptionsHandling(() =>
                {
                    UpdateEntity(ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders));
                    return null;
                }, entityWithExtenders, true) ?? RedirectTo(url);
            }
            ViewData["RedirectUrl"] = url;
            return GetValidatedView(entityWithExtenders);
        }

        // Adds statements to a proposition. Each side follows the same null/default-id rule as
        // CreateRcnResult, and the repository may fill msg with a failure reason. The version is
        // read again after the call so the client can post the current one next time; it is null
        // when the result no longer exists.
        [HttpPost]
        public virtual ActionResult AddStatement(long resultId, IdVerPair<TId1> AStatementIdVer, IdVerPair<TId2> BStatementIdVer)
        {
            string msg = null;
            var jsonResult = CustomTaskController.DoActionWithJsonStatus(() =>
            {
                var res = RcnResultRepo.AddStatementsToPropositionResult(resultId,
                    AStatementIdVer is null || AStatementIdVer.Id.Equals(default(TId1)) ? null : AStatementIdVer,
                    BStatementIdVer is null || BStatementIdVer.Id.Equals(default(TId2)) ? null : BStatementIdVer, ref msg);
                var ver = RcnResultRepo.Get(resultId)?.Ver;
                return JSON.SerializeObject(res != null ?
                    new { status = "succeed", message = SR.StatementAddedSuccessfully, ver = ver } :
                    new { status = "failed", message = msg ?? SR.OperationFailed, ver = ver}, new Newtonsoft.Json.Converters.StringEnumConverter());
            });
            return Content(jsonResult, "application/json");
        }

        // Removes the given statements from a proposition; a null id leaves that side alone in the
        // call, and msg may carry the repository's reason for failure.
        [HttpPost]
        public virtual ActionResult DeleteStatement(long resultId, TId1? entityAId, TId2? entityBId)
        {
            string msg = null;
            var jsonResult = CustomTaskController.DoActionWithJsonStatus(() =>
                JSON.SerializeObject(RcnResultRepo.RemoveStatementsFromPropositionResult(resultId, entityAId, entityBId, ref msg) ?
                    new { status = "succeed", message = SR.StatementRemovedSuccessfully } :
                    new { status = "failed", message = msg ?? SR.OperationFailed }, new Newtonsoft.Json.Converters.StringEnumConverter()));
            return Content(jsonResult, "application/json");
        }

        // Rewrites sum filters before the base listing. For members ending in "_Sum1" or "_Sum2",
        // a value containing " C " in any case is negated and a range operator is mirrored. "100 C
        // EUR" with less-or-equal becomes "-100 EUR" with greater-or-equal, and equality keeps its
        // operator but gets the negated value. The markers " D " and " C " are then removed in
        // both cases.
        [GridAction(EnableCustomBinding = true)]
        [AcceptVerbs(HttpVerbs.Post)]
        [ReadOnlyContext]
        public override ContentResult _List([DataSourceRequest] DataSourceRequest request, string filterId, string viewId)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            var r = Request.Params;
            foreach (var f in request.Filters)
            {
                var desc = f as CompositeFilterDescriptor;
                // Only one level of composite filters is unpacked; nested composites fail the
                // FilterDescriptor cast below and are skipped.
                var iterator = desc == null ? new List<IFilterDescriptor> { f as FilterDescriptor } : desc.FilterDescriptors.ToList();

                foreach (var filter in iterator)
                {
                    var fd = filter as FilterDescriptor;
                    if (fd == null || string.IsNullOrWhiteSpace(fd.Member))
                    {
                        continue;
                    }

                    if (fd.Member.EndsWith("_Sum1", StringComparison.InvariantCulture) || fd.Member.EndsWith("_Sum2", StringComparison.InvariantCulture))
                    {
                        string sum_filter_value = fd.Value.ToString();
                        if (sum_filter_value.IndexOf(" C ", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        {
                            fd.Value = "-" + sum_filter_value;
                            switch (fd.Operator)
                            {
                                case FilterOperator.IsLessThanOrEqualTo:
                                    fd.Operator = FilterOperator.IsGreaterThanOrEqualTo;
                                    break;
                                case FilterOperator.IsGreaterThanOrEqualTo:
                                    fd.Operator = FilterOperator.IsLessThanOrEqualTo;
                                    break;
                                case FilterOperator.IsGreaterThan:
                                    fd.Operator = FilterOperator.IsLessThan;
                                    break;
                                case FilterOperator.IsLessThan:
                                    fd.Operator = FilterOperator.IsGreaterThan;
                                    break;
                            }
                        }
                        // Marker removal runs for every sum filter, also when no " C " was found,
                        // so " D " values keep their sign.
                        fd.Value = fd.Value.ToString().Replace(" D ", " ").Replace(" C ", " ")
                            .Replace(" d ", " ").Replace(" c ", " ");
                    }
                }
            }
            // The same rewrite is applied to the raw filter string of the request, which
            // base._List also reads.
            if (r.AllKeys.Contains("filter"))
            {
                // The request's parameter collection is read-only, so its non-public IsReadOnly
                // flag is cleared by reflection to allow writing the rewritten string back.
                var isroupd = TypeReflection.GetPropertyOrRaise(typeof(NameValueCollection), "IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
                isroupd.SetValue(r, false, null);
                string rFilterStr = r["Filter"];
                // The index found is that of the prefix; the operator starts after the prefix, the
                // digit and "~", hence the length plus 2.
                var crIndex = rFilterStr.IndexOf(_RESULT_SUM_PREFIX + "1~", StringComparison.Ordinal);
                if (crIndex >= 0)
                {
                    rFilterStr = ParseFilterString(rFilterStr, crIndex + _RESULT_SUM_PREFIX.Length + 2);
                }
                var drIndex = rFilterStr.IndexOf(_RESULT_SUM_PREFIX + "2~", StringComparison.Ordinal);
                if (drIndex >= 0)
                {
                    rFilterStr = ParseFilterString(rFilterStr, drIndex + _RESULT_SUM_PREFIX.Length + 2);
                }

                r["Filter"] = rFilterStr;
            }

            return base._List(request, filterId, viewId);
        }

        // Rewrites one "operator~'value'" segment of the raw filter string. For "P1~gt~'5 C EUR'"
        // with operatorStartIndex 3: the value starts at 7, oper is "gt", the value is "5 C EUR",
        // and the result is "P1~lt~'-5 EUR'". If "~'" or the closing quote is not found, the
        // string is returned unchanged.
        private static string ParseFilterString(string filterStr, int operatorStartIndex)
        {
            var valStartIndex = filterStr.IndexOf("~'", operatorStartIndex, StringComparison.Ordinal) + 2;
            if (valStartIndex <= 1) return filterStr;
            // From here valStartIndex is an offset from operatorStartIndex, and valEndIndex below
            // is the value's length.
            valStartIndex -= operatorStartIndex;

            var oper = filterStr.Substring(operatorStartIndex, valStartIndex - 2);
            var valEndIndex = filterStr.IndexOf( "'", operatorStartIndex + valStartIndex, StringComparison.Ordinal) - operatorStartIndex - valStartIndex;
            if (valEndIndex < 0) return filterStr;
            var value = filterStr.Substring(operatorStartIndex + valStartIndex, valEndIndex);
            string preffix;

            // The " C " test runs on the upper-cased value, so lowercase markers are found too.
            // Operators outside the four range cases are left as they were.
            if (value.ToUpperInvariant().IndexOf(" C ", StringComparison.Ordinal) >= 0)
            {
                preffix = "-";
                switch (oper.ToLowerInvariant())
                {
                    case "gt": oper = "lt"; break;
                    case "lt": oper = "gt"; break;
                    case "gte": oper = "lte"; break;
                    case "lte": oper = "gte"; break;
                }
            }
            else
            {
                preffix = "";
            }

            value = value.Replace(" C ", " ").Replace(" D ", " ").Replace(" c ", " ").Replace(" d ", " ");
            // Everything after the value, including its closing quote, is kept from the original
            // string.
            return filterStr.Substring(0, operatorStartIndex) + oper + "~'" + preffix + value + filterStr.Substring(operatorStartIndex + valStartIndex + valEndIndex);
        }

        // Builds the propositions grid for the current index filters. The converted filters and
        // the pre-filters are joined by a set union, so equal entries are kept once. The grid
        // loads 32 rows and filters by id.
        [ReadOnlyContext]
        public virtual ActionResult LoadPropositions(GridFilterModel filterModel, string viewId)
        {
            if (filterModel == null)
            {
                throw new ArgumentNullException(nameof(filterModel));
            }

            var preFilters = GetPreFilters().Select(x => (FilterParameter)x);
            var convertedFilters = ConvertFilters(filterModel.Filters).Union(preFilters).ToList();

            var gridConfigurationModel = GetGridConfiguration(GridShowMode.Grid, "0", viewId: viewId,
                pageSize: 32, useIdFilter: true, filters: convertedFilters);

            gridConfigurationModel.LoadUnsavedConfiguration = true; // take removed standard columns from js, otherwise they will be added again
            var layoutHelper = new LayoutHelper();
            // The layout is built from this grid configuration's view parameters and calculated
            // columns, so it matches what the grid shows.
            layoutHelper.Init(gridConfigurationModel.GetParametersView(), EntityType, gridConfigurationModel.GetAllCalcColumnsWithConfig());

            // convert from FilterParameter instead of pretending that it is the same object
            filterModel.Filters = convertedFilters.ConvertAll(x => (ConfigurationFilterItem)x);
            // The filter model sent back holds the converted filters, so the client continues with
            // result-side property paths.
            gridConfigurationModel.ConfigurationModel = new GridConfigurationModel
            {
                FilterModel = filterModel,
                LayoutModel = GridControllerHelper.ShortenLayoutModelForJson(layoutHelper.GetConfigurationModel(ControllerContext))
            };

            return PartialView("_Grid", gridConfigurationModel);
        }

        // Reloads the results grid for a page taken from "rcnResultGrid-page". If the parameter is
        // missing or is not a number, page stays 0, because TryParse sets its output to 0 on
        // failure.
        [ReadOnlyContext]
        public virtual ActionResult ReloadResults(GridFilterModel filterModel)
        {
            var page = 0;
            if (Request.Params["rcnResultGrid-page"] != null)
            {
               int.TryParse(Request.Params["rcnResultGrid-page"], out page);
            }
            var data = FillRcnResultModel(filterModel, page);
            return PartialView("_RcnResultsGrid", data);
        }

        [ReadOnlyContext]
        public virtual ActionResult ReloadDetails(long resultId)
        {
            // Loads the single result as a grid item; page 0 and size 0 are passed to the helper
            // for the one-result query. A missing result returns null, which MVC renders as an
            // empty response.
            var r = RcnResultHelper.GetResultGridItems(RcnResultRepo.Queryable.Where(x => x.Id == resultId), 0, 0).FirstOrDefault();
            if (r == null)
            {
                return null;
            }
            var data = new RcnResultDetailModel(SavedConfigSuffix, isFromResCard: false, modelContext: GetModelContext(),
                typeA: typeof(TEnt1), typeB: typeof(TEnt2), rcnResultType: typeof(TRes))
            {
                Result = r
            };
            return PartialView("_RcnResultDetails", data);
        }

        // Replaces the standard delete action with a multi-select unreconcile action that posts
        // the selected rows through a client-side function, and removes the clone action. Only the
        // first action whose Url is "Delete" or "Clone" is removed.
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.FillActions(model);

            var rcnResultActionDelete = model.UserActionsList.FirstOrDefault(a => a.Url == "Delete");
            if (rcnResultActionDelete != null)
            {
                model.UserActionsList.Remove(rcnResultActionDelete);
            }
            model.AddToolBarAction(() => DeleteManyRcnResult(null), ActionSelectionType.Multiple, false, null, ControllerName)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage).SetActionHtmlClasses("action-emphasize")
                .SetDialogText(() => SR.DoYouWantToUnreconcileSelected).SetDisplayText(() => SR.Unreconcile)
                .SetDialogTitle(() => SR.Unreconcile).SetClientFunction("braderex.moduleData[\"braderex.rcnResult\"].instance.deleteManyRcnResult")
                .SetUrlWithoutParams(true).SetUsePostMethod(true);

            var copyAction = model.UserActionsList.FirstOrDefault(a => a.Url == "Clone");
            if (copyAction != null)
            {
                model.UserActionsList.Remove(copyAction);
            }
        }

        // Returns an empty result unless a subclass overrides it.
        public virtual ActionResult AccountsOfRcnJobGrid(long jobId, string viewId, string filterId, string tag)
        {
            return new EmptyResult();
        }
    }
}
