/*
 * Serves a report filter page and turns a submitted filter into a downloadable report file. The
 * GET Index loads a stored filter by id, while the POST Index builds a new filter from a list of
 * account ids. Both log the page open and render through ReportFilterView, which gathers the
 * filter list, toolbar actions and redirect URL before showing the ReportFilter view. GetReport
 * validates the filter and asks the subclass's helper for one of two streams: a full report from
 * TemplateName, or an empty report carrying the validation messages. It returns the stream as a
 * file titled by ReportTitle; any exception there is logged and turned into a redirect back to
 * Index with an error flag in TempData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.Controllers;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Controllers
{
    /// <summary>
    /// Контроллер для формирования отчета по фильтру. Тип фильтра должен унаследоваться BaseReportFilter.
    /// </summary>
    /// <typeparam name="TFilterEntity">Тип фильтра</typeparam>
    /// <typeparam name="TAccount">Тип аккаунта, к которому привязан текущий отчет.</typeparam>
    /// <typeparam name="TCardModel">Тип настройщика карточки</typeparam>
    public abstract class BaseReportController<TFilterEntity, TAccount, TCardModel, TFRContainer> :
        BaseConfiguredFilterController<TAccount, long, TFilterEntity, TCardModel, TFRContainer>, MiroLin.Web.Controllers.BaseController.IReportController<TFilterEntity>
        where TFilterEntity : BaseReportFilter<TAccount, TFRContainer>, new()
        where TAccount : Entity<long>
        where TFRContainer : FunctionalRightsContainer
        where TCardModel : BaseViewModelConfigurator<TFilterEntity>, IFilterModel
    {
        /// <summary>
        /// Passed to FileHelper as the response title, and used as the leading text of both the
        /// open and the create log messages.
        /// </summary>
        protected abstract string ReportTitle { get; }
        /// <summary>
        /// Used only when validation returns no results; the empty error report is built without
        /// it.
        /// </summary>
        protected abstract string TemplateName { get; }

        /// <summary>
        /// Получить экземпляр помощника для построения отчета.
        /// </summary>
        /// <param name="filter">Фильтр на основании которого будет создан отчет</param>
        /// <returns><see cref="IReportModelHelper"/></returns>
        protected abstract IReportModelHelper GetReportModelHelper(TFilterEntity filter);

        protected BaseReportController(Lazy<IBaseFilterControllerHelper<TAccount, long, TFilterEntity, TCardModel>> helper)
            : base(helper)
        {
        }

        /// <summary>
        /// Makes the base controller use the account type, not the filter type, as the entity type
        /// when it saves filters.
        /// </summary>
        protected override Type EntityTypeForFilterSaving => typeof(TAccount);

        /// <summary>
        /// Configuration requests go back to Index with the same filterId, so the report page is
        /// also where its filter is configured.
        /// </summary>
        public override ActionResult FilterConfiguration(string filterId)
        {
            return RedirectToAction("Index", new { filterId });
        }

        /// <summary>
        /// Menu entry point: loads the filter for filterId from FilterRepo, logs the open without
        /// an account count and renders the filter page.
        /// </summary>
        [MenuEntry]
        [ActionTypeActivityLog(ActionType.NA)]
        public ViewResult Index(long? filterId)
        {
            var filter = FilterRepo.GetFilter(filterId);
            LogReportFilterOpen();
            return ReportFilterView(filter);
        }

        [ActionTypeActivityLog(ActionType.NA)]
        [HttpPost]
        public ViewResult Index(long[] ids = null)
        {
            // With no ids the call falls back to the GET overload with filterId 0, so the filter
            // comes from FilterRepo instead of from the accounts.
            if (ids == null)
                return Index(0);

            // Keeps only the accounts whose Id appears in ids. Ids that match no account add
            // nothing, and a repeated id still gives one account. The query runs when the HashSet
            // below is filled.
            var queryData = IocContainer.Get<IRepositoryExtended<TAccount, long>>().Queryable.Where(x => ids.Contains(x.Id));

            // The filter starts from its parameterless defaults and carries only the chosen
            // accounts; it is not loaded from FilterRepo.
            var filter = new TFilterEntity
            {
                Accounts = new HashSet<TAccount>(queryData)
            };
            // The logged count is ids.Length, not the number of accounts found, so unknown or
            // repeated ids are still counted.
            LogReportFilterOpen(ids);
            
            return ReportFilterView(filter);
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.Report)]
        public ActionResult GetReport(TFilterEntity filter)
        {
            // Checked outside the try block so that a null filter throws instead of being
            // redirected; the catch block reads filter.Id.
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            try
            {
                var modelsHelper = GetReportModelHelper(filter);

                // Any validation result switches to the empty report, even one with a blank
                // message. ToErrorString drops blank messages, so the error text passed on can be
                // empty.
                var validationResults = Validate(filter).AsReadOnlyCollection();

                var stream = validationResults.Count > 0 
                    ? modelsHelper.GetEmptyReportStream(validationResults.ToErrorString(), filter.OutputFormat)
                    : modelsHelper.GetReportStream(TemplateName, filter.OutputFormat);

                var outputFormatDescriptor = OutputFormatTypesHelper.GetDescriptor(filter.OutputFormat);

                // Logged only after a stream was obtained, so a build that throws is never
                // recorded as created.
                LogReportCreation(filter);

                return FileHelper.GetFileWithHeadersResponse(stream, outputFormatDescriptor, ReportTitle, true);
            }
            catch (Exception ex)
            {
                LogTools.GetLogger("Reports").Error("Failed to build report", ex);

                // TempData survives the redirect, so the next request can read ShowErrorMessage.
                // For an unsaved filter, filter.Id is whatever the posted filter holds.
                TempData["ShowErrorMessage"] = true;
                return RedirectToAction("Index", new { filterId = filter.Id });
            }
        }

        public override ActionResult UpdateFiltersList(long filterId)
        {
            // Both flags are put into ViewData before the base method runs, so the rendering it
            // does can see them.
            ViewData["ConfigSelectOnly"] = true;
            ViewData["FilterButtonDisabled"] = true;
            return base.UpdateFiltersList(filterId);
        }

        /// <summary>
        /// Called from ReportFilterView just before PrepareViewModel; it does nothing unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual void InitializeScripts()
        {
        }

        /// <summary>
        /// Shared rendering path for both Index overloads. It rejects a null filter, then asks
        /// FilterHelper for the selectable filters for filter.Id together with GetRequiredFilters,
        /// and builds the toolbar through GetUserActionsModel.
        /// </summary>
        protected ViewResult ReportFilterView(TFilterEntity filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            var filters = FilterHelper.GetFiltersForList(ControllerContext, filter.Id, GetRequiredFilters());
            var userActionModel = GetUserActionsModel();

            var model = new ReportFilterModel<TFilterEntity>(filter, filters, userActionModel);
            ViewData["RedirectUrl"] = GetRedirect();

            InitializeScripts();
            PrepareViewModel(typeof(TCardModel));
            return View("ReportFilter", model);
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Report button; the page calls the client getReport function on the report filter
            // module.
            model.AddToolBarAction(() => GetReport(null))
                .SetClientFunction("braderex.moduleData[\"braderex.reportFilter\"].instance.getReport")
                .SetDisplayText(() => SR.GetReport);

            // Adds nothing when no report job handler matches TFilterEntity.
            FillBatchTasksActions(model);

            model.AddToolBarAction(() => SaveFilter(null), default(ActionSelectionType), false, null, null, ButtonType.Primary)
                .SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.save")
                .SetActionHtmlClasses("hidden save-portlet-filter")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.Save);

            model.AddToolBarAction(() => UpdateFilter(null), default(ActionSelectionType), false, null, null, ButtonType.Primary)
                .SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.update")
                .SetActionHtmlClasses("hidden filter-action-update")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.Save);

            model.AddToolBarAction(() => NoAction(), default(ActionSelectionType), false, null, null, ButtonType.Primary)
                .SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.updateFilterAction")
                .SetActionHtmlClasses("btn-update")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.Save);

            model.AddToolBarAction(() => NoAction(), default(ActionSelectionType), false, null, null, ButtonType.Primary,
                    null, false, true, int.MinValue + 1, int.MinValue + 4, null, () => SaveFilter(null))
                .SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.saveAsFilterAction")
                .SetActionHtmlClasses("btn-save-as")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.SaveAs);

            // Delete has no client function of its own. It opens a confirmation dialog, and only
            // that dialog's Yes button calls the client delete function.
            model.AddToolBarAction(() => DeleteFilter(0), default(ActionSelectionType), false, null, null, ButtonType.Secondary)
                .SetActionHtmlClasses("filter-action-delete")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.Delete)
                .SetDialogChoosing(true, true)
                .SetDialogText(() => SR.AreYouSureYouWantToDelete)
                .SetDialogButton(() => SR.Yes, false, "braderex.moduleData[\"braderex.configuredFilter\"].instance.delete", ButtonOrderPriority.Major);

            model.AddToolBarAction(() => NoAction(), default(ActionSelectionType), false, null, null, ButtonType.Secondary)
                .SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.cancelFilterAction")
                .SetActionHtmlClasses("hidden cancel-portlet-save-as")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.Cancel);
        }

        private void FillBatchTasksActions(UserActionsModel model)
        {
            // SingleOrDefault throws if more than one handler for TFilterEntity is a
            // BaseReportJobHandler of it; with none, no batch button is added.
            var jobHandler = JobHandlerHelper.GetJobHandlersForType(typeof(TFilterEntity))
                .SingleOrDefault(x => x is BaseReportJobHandler<TFilterEntity>);

            if (jobHandler == null)
                return;

            // Params is a JSON string built from the handler's parameter metadata, execution
            // caption, assembly-qualified type name and PreprocessParamsOnServer flag. Cardinality
            // is always Multiple and allowInBatchTask is always true.
            model.AddToolBarAction(() => RunBatchTaskWithParams(null, null), default(ActionSelectionType), false, null, null, ButtonType.Secondary)
                .SetClientFunction("braderex.moduleData[\"braderex.reportFilter\"].runInBatchTask")
                .SetSubGroupName(() => SR.Filter)
                .SetDisplayText(() => SR.RunInBatchTask)
                .SetActionHtmlClasses("filter-action-runinbatchtask btn-primary")
                .Params = JSON.SerializeObject(new
                {
                    paramsMeta = jobHandler.ParamsMetaData.ToList(),
                    cardinality = HeavyJobCardinality.Multiple.ToStringEnum(),
                    executionCaption = jobHandler.ExecutionCaption,
                    helperType = jobHandler.GetType().AssemblyQualifiedName,
                    preprocessParamsOnServer = jobHandler.PreprocessParamsOnServer,
                    allowInBatchTask = true
                });
        }

        /// <summary>
        /// Example: with ReportTitle "Balances" and three ids the message is "Balances for 3
        /// account(s) on " followed by the referer link. With null or empty ids the count part is
        /// left out.
        /// </summary>
        private void LogReportFilterOpen(long[] ids = null)
        {
            var message = ReportTitle;
            if (!ids.IsNullOrEmpty())
                message += $" for {ids.Length.ToStringInvariant()} account(s)";
            message += $" on {GetAHrefForReferer()}";
            Logger.LogOpenMessage(message);
        }

        /// <summary>
        /// Writes the create message as format plus title plus " report", then a second line with
        /// the account count only when the filter has accounts.
        /// </summary>
        private void LogReportCreation(TFilterEntity model)
        {
            Logger.LogCreateMessage(model.OutputFormat.ToStringEnum() + " " + ReportTitle + " report");
            if (!model.Accounts.IsNullOrEmpty())
            {
                Logger.LogMessage("For " + model.Accounts.Count.ToStringInvariant() + " account(s)");
            }
        }
    }
}
