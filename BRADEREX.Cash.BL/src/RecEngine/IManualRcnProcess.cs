/*
 * Declares a manual reconciliation process between bank transactions and cash flows. It exposes
 * its mode, critical errors, confirmation actions and confirmation flags. It runs discrepancy and
 * pre-reconciliation validation on the two entity lists and adds multi-account confirmations from
 * either entities or ids.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using System;

namespace BRADEREX.Cash.BL.RecEngine
{
    public interface IManualRcnProcess
    {
        ManRecMode Mode { get; }

        IList<string> CriticalErrors { get; }

        void DoDiscrValidationWithConfirm(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow>  ent2List);

        void DoPrerecValidation(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow>  ent2List);

        IList<ConfirmationAction> ConfirmationActions { get; }
        ManRecConfirmations ConfirmationFlags { get; }

        /// <summary>
        /// Called with the result, the discrepancy limit repository, an optional reconciliation
        /// date and a flag for accepting pre-reconciled items.
        /// </summary>
        void OnReconciled(ICashDiscrepancyLimitRepository discLimitRepo, RcnBnkFlowResult res, DateTime? rcnDate,
            bool acceptPreReconciled);

        void AddMultiAccountConfirmation(IReadOnlyCollection<BankTransaction> ent1List, IReadOnlyCollection<CashFlow>  ent2List);
        void AddMultiAccountConfirmation(long[] ent1Ids, long[] ent2Ids);
    }
}
