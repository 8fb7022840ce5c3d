using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.RecEngine;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using Newtonsoft.Json.Converters;

namespace BRADEREX.Cash.Web.Controllers.ManualRcn
{
    /// <summary>
    /// Shared base for the cash manual reconciliation screens (manual reconciliation, entry search): grid A shows
    /// bank transactions, grid B cash flows, and results are stored as bank-to-flow reconciliation results.
    /// </summary>
    public abstract class BaseManualRcnController<TBaseEntity, TBaseEntityIndexModel, TEntityAController,
        TIndexModelA, TEntityBController, TIndexModelB, TRcnResultController, TRcnInfoModel> :
        BaseTwoGridRecController<TBaseEntity, long, TBaseEntityIndexModel, RcnBnkFlowResultRights, BankTransaction, long,
        TEntityAController, TIndexModelA, BankTransactionRights, CashFlow, long, TEntityBController, TIndexModelB, CashFlowRights,
        RcnBnkFlowResult, RcnBnkFlow2Bnk, RcnBnkFlow2Flow, CashRcnEngineStat, CashRcnProcess, CashRcnRule, AccountBalanceBnk, AccountBalanceCf,
        Account2Cash, Account2Cash, BankTransactionOrigin, CashFlowOrigin, RcnBnkFlowResultVM, TRcnResultController, TRcnInfoModel>
        where TBaseEntity : BnkFlowBaseStatement
        where TBaseEntityIndexModel : BaseReadOnlyModel<TBaseEntity, long>
        where TEntityAController : BaseGridController<BankTransaction, long, TIndexModelA, BankTransactionRights>
        where TIndexModelA : BaseReadOnlyModel<BankTransaction, long>
        where TEntityBController : BaseGridController<CashFlow, long, TIndexModelB, CashFlowRights>
        where TIndexModelB : BaseReadOnlyModel<CashFlow, long>
        where TRcnResultController : BaseEntityController<RcnBnkFlowResultVM, long>, IControllerWithLayouts, ALRIMEX.Web.Main.Controllers.Reconciliation.IRcnResultController<long, long, long>
        where TRcnInfoModel : RcnInfoModel, new()
    {
        private readonly Lazy<CashReconciliationApprovalMessageSettings> _reconciliationApprovalMessage;
        private readonly Lazy<CashChangePreRecApprovalMessageSettings> _changePreRecApprovalMessageSettings;

        protected BaseManualRcnController(Lazy<IBaseGridControllerHelper<TBaseEntity, long>> gridControllerHelper,
            ICashRcnResultBaseRepository rcnResultRepo, ICommentRepository commentRepo,
            IReconciliationSharedStatementHelper<TBaseEntity, long> sharedStatementHelper,
            Lazy<CashReconciliationApprovalMessageSettings> reconciliationApprovalMessage,
            Lazy<CashChangePreRecApprovalMessageSettings> changePreRecApprovalMessageSettings, Lazy<ICopySchemeRepository> copySchemeRepo)
            : base(gridControllerHelper, rcnResultRepo, commentRepo, sharedStatementHelper)
        {
            _reconciliationApprovalMessage = reconciliationApprovalMessage;
            _changePreRecApprovalMessageSettings = changePreRecApprovalMessageSettings;
            CopySchemeRepo = copySchemeRepo;
        }

        /// <summary>The copy schemes, for the screens that copy reconciled entries.</summary>
        protected Lazy<ICopySchemeRepository> CopySchemeRepo { get; }

        protected override bool ShowPopupWithRcnDate => false;

        protected override bool GetReconciliationApprovalMessageSettings() => _reconciliationApprovalMessage.Value.Value;

        protected override bool GetPreRecChangeApprovalMessageSettings() => _changePreRecApprovalMessageSettings.Value.Value;

        /// <summary>The reconcile dialog offers the reconciliation copy schemes of bank transactions to cash flows.</summary>
        protected override ReconcileDialogModel FillReconcileModal()
        {
            return new ReconcileDialogModel
            {
                CopySchemes = CopySchemeRepo.Value.GetForEntities(typeof(BankTransaction), typeof(CashFlow)).Where(s => s.CopySchemeType == CopySchemeType.Reconciliation).ToList()
            };
        }

        /// <summary>
        /// Reconciles through the Cash repository's manual process, in the posted mode (recMode), copy scheme (copySchemeId),
        /// target cash flow of the Keep mode (targetCfId) and confirmations given (confirmationFlags). When the process asks for
        /// confirmations (e.g. a discrepancy over the account's limit), nothing is reconciled and they are answered with the
        /// status "confirm", to be posted again with their flags.
        /// </summary>
        public override ActionResult ReconcileStatements(IdVerPair<long>[] AStatements, IdVerPair<long>[] BStatements, string rcnDate)
        {
            Logger.LogMessage(SR.Reconcile + " on " + GetAHrefForReferer());
            var reconciliationDate = !string.IsNullOrEmpty(rcnDate)
                ? (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(rcnDate)
                : DateTimeHelper.UtcToday;
            T Posted<T>(string name) => (T)(ValueProvider.GetValue(name)?.ConvertTo(typeof(T)) ?? default(T));
            IdVerPair<long>[] Side(IdVerPair<long>[] pairs) => (pairs ?? new IdVerPair<long>[0]).Where(p => p != null).ToArray(); // a side posted empty is no statement

            string returnJsonString = DoActionWithJsonStatus(() =>
            {
                var result = ((ICashRcnResultBaseRepository)RcnResultRepo).ValidateAndReconcileStatements(Side(AStatements), Side(BStatements), reconciliationDate,
                    Posted<ManRecMode>("recMode"), out IManualRcnProcess process, Posted<long>("copySchemeId"), Posted<long>("targetCfId"), Posted<ManRecConfirmations>("confirmationFlags"));
                return JSON.SerializeObject(result != null
                        ? new { status = "succeed", Message = SR.ManualRcnResMsg, process.ConfirmationActions }
                        : new { status = "confirm", Message = string.Join(" ", process.ConfirmationActions.Select(a => a.Msg)), process.ConfirmationActions },
                    new StringEnumConverter());
            });
            return Content(returnJsonString, "application/json");
        }
    }
}
