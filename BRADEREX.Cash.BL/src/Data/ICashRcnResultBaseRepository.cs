/*
 * Declares the cash reconciliation result repository. It closes the generic base repository over
 * bank transactions on one side and cash flows on the other, both keyed by long, together with
 * their link, rule, process, balance, account and origin types, and it also includes the
 * unreconcilable-result contract. The members it adds cover accepting a proposition, reconciling
 * pairs of ids and versions, and reconciling by creating or replacing cash flows.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.RecEngine;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public interface ICashRcnResultBaseRepository : IRcnResultBaseRepository<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnEngineStat, CashRcnProcess, CashRcnRule, AccountBalanceBnk, AccountBalanceCf, Account2Cash, Account2Cash, BankTransactionOrigin, CashFlowOrigin, RcnBnkFlowResultRights>, IRcnResultBaseUnreconcilableRepository<RcnBnkFlowResult>
    {
        RcnBnkFlowResult AcceptPropositionResult(long id, DateTime? rcnDate, int ver, ManRecMode recMode,long copySchemeId,long targetCfId);
        /// <summary>
        /// The out parameter returns an IManualRcnProcess along with the result. targetCfId
        /// defaults to 0 and confirmationFlags to None, so callers may leave them out.
        /// </summary>
        RcnBnkFlowResult ValidateAndReconcileStatements(IdVerPair<long>[] idspairs1, IdVerPair<long>[] idspairs2, DateTime rcnDate, ManRecMode recMode, out IManualRcnProcess manRecContext, long copySchemeId, long targetCfId = 0, ManRecConfirmations confirmationFlags = ManRecConfirmations.None);
        IReadOnlyCollection<RcnBnkFlowResult> ReconcileByCreation(IReadOnlyCollection<RcnByCreationCashFlowExtended> entsExt2, long[] ids1, DateTime rcnDate, IManualRcnByCreationProcess manualRcnProcess, bool groupResultsByAccount = false);
        /// <summary>
        /// Unlike ReconcileByCreation, this method takes the bank transactions and the cash flows
        /// to remove as entities rather than as ids.
        /// </summary>
        IReadOnlyCollection<RcnBnkFlowResult> ReconcileByReplace(IReadOnlyCollection<RcnByCreationCashFlowExtended> entsExt2, IReadOnlyCollection<BankTransaction> ids1, IReadOnlyCollection<CashFlow> cfIds2Remove, DateTime rcnDate, ManualRcnByReplaceProcess manualRcnProcess);
    }
}
