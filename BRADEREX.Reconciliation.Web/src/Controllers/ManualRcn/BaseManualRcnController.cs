/*
 * Shared base for the manual reconciliation screens that pair a bank statement grid (A) with a GL
 * statement grid (B) over one common statement type. It adds index-page scripts, filter-tab
 * layouts, a date check and a toolbar helper on top of the two-grid reconciliation controller. The
 * page scripts are JavaScript globals built from typed property paths and action links, so the
 * client gets field names and URLs from the server. The two approval-message flags come from
 * settings objects but are read only when the base class first asks for them, then cached for the
 * controller's lifetime.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using SR = BRADEREX.Reconciliation.BL.SR;

namespace BRADEREX.Reconciliation.Web.Controllers.ManualRcn
{
    public abstract class BaseManualRcnController<TBaseEntity, TBaseEntityIndexModel, TEntityAController, 
        TIndexModelA, TEntityBController, TIndexModelB, TRcnResultController, TRcnInfoModel> : 
        BaseTwoGridRecController<TBaseEntity, long, TBaseEntityIndexModel, RcnBnkGlResultRights, BnkStatement, long,
        TEntityAController, TIndexModelA, BnkStatementRights, GlStatement, long, TEntityBController, TIndexModelB, GlStatementRights,
        RcnBnkGlResult, RcnBnkGl2Bnk, RcnBnkGl2Gl, RcnEngineStat, RcnProcess, RcnRule, AccountBalance, AccountBalanceGl,
        Account2Rec, GlAccount2Rec, BnkStatementOrigin, GlStatementOrigin, RcnBnkGlResultVM, TRcnResultController,
        TRcnInfoModel>
        where TBaseEntity: BnkGLBaseStatement
        where TBaseEntityIndexModel: BaseReadOnlyModel<TBaseEntity, long>
            where TEntityAController: BaseGridController<BnkStatement, long, TIndexModelA, BnkStatementRights>
            where TIndexModelA: BaseReadOnlyModel<BnkStatement, long>
            where TEntityBController: BaseGridController<GlStatement, long, TIndexModelB, GlStatementRights>
            where TIndexModelB: BaseReadOnlyModel<GlStatement, long>
            where TRcnResultController: BaseEntityController<RcnBnkGlResultVM, long>, IControllerWithLayouts, IRcnResultController<long, long, long>
            where TRcnInfoModel: RcnInfoModel, new()
    {
        /// <summary>
        /// Cached setting flags returned by the two Get…Settings overrides; the Lazy wrappers defer
        /// touching the settings objects until first use.
        /// </summary>
        private readonly Lazy<bool> _reconciliationApprovalMessage;
        private readonly Lazy<bool> _changePreRecApprovalMessageSettings;

        #region Constructors


        protected BaseManualRcnController(Lazy<IBaseGridControllerHelper<TBaseEntity, long>> gridControllerHelper,
            IRcnRcnResultBaseRepository rcnResultRepo, ICommentRepository commentRepo,
            IReconciliationSharedStatementHelper<TBaseEntity, long> sharedStatementHelper, ReconciliationApprovalMessageSettings reconciliationApprovalMessage,
       ChangePreRecApprovalMessageSettings changePreRecApprovalMessageSettings)
            : base(gridControllerHelper, rcnResultRepo, commentRepo, sharedStatementHelper)
        {
            // Each settings Value is captured in a closure and evaluated at most once, on first
            // access, not while the controller is being constructed.
            _reconciliationApprovalMessage = new Lazy<bool>(() => reconciliationApprovalMessage.Value);
            _changePreRecApprovalMessageSettings = new Lazy<bool>(() => changePreRecApprovalMessageSettings.Value);
        }

        #endregion

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            JavascriptHelper.AddGridScript(ViewData, "gridAmountWithCurrency");
            var converter = IocContainer.Get<IReconciliationDirectionConverter>();
            // Builds the rcnDate client object: two date paths (the result's reconciliation date,
            // then the creation time), the popup flag lowercased to a JavaScript literal, the
            // account id path as target, and the link to the action listing reconciliation dates,
            // followed by the two direction symbols.
            var builder = PooledStringBuilder.Get(512).Append("window.rcnDate = window.rcnDate || {};")
                .Append("window.rcnDate.propertyPaths = [")
                    .Append("{ path: \"")
                        .Append(PropertyPathInfo.New<TBaseEntity>(e => e.Results.Result.ReconciliationDate))
                        .Append("\" }, ")
                    .Append("{ path: \"")
                        .Append(PropertyPathInfo.New<TBaseEntity>(e => e.CreationDateTime))
                        .Append("\" } ")
                    .Append("];")
                .Append("window.rcnDate.showPopupWithRcnDate = ").Append(ShowPopupWithRcnDate.ToString().ToLower()).Append(";")
                .Append("window.rcnDate.targetPropertyPath = \"")
                    .Append(PropertyPathInfo.New<TBaseEntity>(e => e.Account.Id)).Append("\";")
                .Append("window.rcnDate.datesUrl = \"")
                    .Append(ControllerTools.GetControllerActionLink<RcnBnkGlResultController>(
                        a =>
                            a.GetRcnDatesList(null, (int?) null, (int?) null, (int?) null, 0)))
                .Append("\";")
                .Append("window.directionIncomeSymbol = \"").Append(converter.GetDirectionIncomeSymbol()).Append("\";")
                .Append("window.directionExpenceSymbol = \"").Append(converter.GetDirectionExpenseSymbol()).Append("\";");
                // GetStringAndRelease hands the pooled builder back, so the builder variable must
                // not be used after this call.
                JavascriptHelper.AddCustomGridScript(ViewData, "rcnDateGridScript", builder.GetStringAndRelease());
            // Maps the boolean direction flag to symbols for the grid: true shows the expense
            // symbol and false the income symbol, the same converter values exposed above.
            JavascriptHelper.AddCustomGridScript(ViewData, "direction",
                $@"
                window.locale = window.locale || {{ }};
                window.locale.direction = window.locale.direction || {{ }};
                window.locale.direction.true = '{converter.GetDirectionExpenseSymbol()}';
                window.locale.direction.false = '{converter.GetDirectionIncomeSymbol()}';
                ");
            // Link to GetLinkedGlTypesForBTC below, sent with the field names of the bank
            // transaction code, the bank entry id and the GL type code, plus the LinkedGlTypes
            // column name and its caption.
            var url = ControllerTools.GetControllerActionLink<ManualRcnController>(a => a.GetLinkedGlTypesForBTC(0));
            JavascriptHelper.AddCustomGridScript(ViewData, "btcLinks",
                $@"
                window.btcLinks = window.btcLinks || {{ }};
                window.btcLinks.getEnt2CodeByBtcUrl = '{url}';
                window.btcLinks.btcPropetyPath = '{
                        PropertyPathInfo.New<BnkStatement>(e => e.StatementTp.Code).PropertyPath_AsFieldName
                    }';
                window.btcLinks.entryIdPropertyPath = '{
                        PropertyPathInfo.New<BnkStatement>(e => e.Id).PropertyPath_AsFieldName
                    }';
                window.btcLinks.ent2CodePropertyPath = '{
                        PropertyPathInfo.New<GlStatement>(e => e.GlTp.Code).PropertyPath_AsFieldName
                    }';
                window.btcLinks.linkedTypesCaption = '{SR.LinkedGlTypes}';
                window.btcLinks.ent2CodeCalcPropertyPath = 'LinkedGlTypes';
                ");
        }

        [ReadOnlyContext]
        public override ActionResult QuickFilterConfigurationTab(string model)
        {
            // The tab is changed only when the result is the partial view facade carrying a
            // GridFilterModel; any other result, or a null model, is returned untouched.
            var tab = base.QuickFilterConfigurationTab(model);
            var filterModel = ((tab as IxnedorPartialViewResultFasade))?.Model as GridFilterModel;
            if (filterModel == null) return tab;

            // Both entity controllers come from the IoC container and are released in the finally
            // block even when loading layouts throws.
            var controllerA = GetRcnEntityController<TEntityAController>();
            var controllerB = GetRcnEntityController<TEntityBController>();

            filterModel.IsMultiGrid = true;
            try
            {
                // Each grid gets the DEFVIEW_REC layouts from its own controller, so grid A lists
                // bank statement layouts and grid B GL statement layouts.
                filterModel.GridAConfiguration.AvailableLayouts = controllerA.GetLayoutList(0, "DEFVIEW_REC");
                filterModel.GridBConfiguration.AvailableLayouts = controllerB.GetLayoutList(0, "DEFVIEW_REC");
            }
            finally
            {
                IocContainer.Release(controllerA);
                IocContainer.Release(controllerB);
            }

            SetViewModelConfiguratorInfo(typeof(EntityFilterParametersRec2VmConfigurator));

            ViewData["EntityAName"] = SR.BnkStatement;
            ViewData["EntityBName"] = SR.GlStatement;

            return tab;
        }

        [ReadOnlyContext]
        public ActionResult ValidateInputedTransactionDate(string trnDateFormula, string rcnDateFormula)
        {
            // The reconciliation date is checked first, so when both formulas are empty the reply
            // carries the date-mandatory message.
            if (string.IsNullOrEmpty(rcnDateFormula)) return Json(new { result = false, errorString = ALRIMEX.Web.Main.SR.RcnDateMandatory });
            if (string.IsNullOrEmpty(trnDateFormula)) return Json(new { result = false, errorString = SR.ResRcnDateValidationMsg });
            
            // Both formulas become concrete dates through the sliding date calculator; result is
            // true when the transaction date is not after the reconciliation date, so equal dates
            // pass. errorString is sent even when result is true, so callers must check result.
            var trnDate = SlidingDateCalculator.CalculateDate(trnDateFormula);
            var rcnDate = SlidingDateCalculator.CalculateDate(rcnDateFormula);
            return Json(new { result = trnDate <= rcnDate, errorString = SR.ResRcnDateValidationMsg });
        }
        protected override bool GetReconciliationApprovalMessageSettings()
        {
            return _reconciliationApprovalMessage.Value;
        }

        protected override bool GetPreRecChangeApprovalMessageSettings()
        {
            return _changePreRecApprovalMessageSettings.Value;
        }

       /// <summary>
       /// Adds a toolbar action routed to this controller with no selection type, placed in the
       /// Manage submenu, marked as not disable-able, with the given dialog text and a client
       /// function defaulting to the manual reconciliation module's reconcileEntitiesNew. Returns
       /// the descriptor for further chaining; a null model throws ArgumentNullException.
       /// </summary>
       protected UserActionDescriptor AddReconciliationButton(UserActionsModel model,
            Expression<Func<ActionResult>> expression, Func<string> dialogText, string approvalMessageJsFunc = "braderex.moduleData[\"braderex.manualRcn\"].reconcileEntitiesNew") 
        {
            if (model == null) throw new ArgumentNullException(nameof(model));

           return model.AddToolBarAction(expression, ActionSelectionType.None,
               controllerNamespace: ControllerNamespace, controllerName: ControllerName)
               .SetSubGroupName(() => MiroLin.Web.SR.Manage).SetPlacement(ActionPlacement.InSubMenu)
               .SetCanBeDisabled(false).SetDialogText(dialogText)
               .SetClientFunction(approvalMessageJsFunc);
        }

       /// <summary>
       /// Returns the GL types linked to a bank entry as plain text; when the repository returns
       /// null the response is an empty string.
       /// </summary>
       public virtual ActionResult GetLinkedGlTypesForBTC(long entryId)
       {

           var repo = IocContainer.Get<IBtc2GlCorrespondenceRepository>();
           var data = repo.GetGlTypesById(entryId) ?? String.Empty;
           return Content(data);
        }

    }
}
