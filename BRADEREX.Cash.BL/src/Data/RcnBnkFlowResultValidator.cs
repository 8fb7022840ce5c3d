/*
 * Validates RcnBnkFlowResult with the generic result rules and supplies only the message used when
 * such a result already exists.
 */
using System;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class RcnBnkFlowResultValidator : RcnResultBaseValidator<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>
    {
        /// <summary>
        /// The resource text is read when the message is requested, not when the validator is
        /// created.
        /// </summary>
        protected override Func<string> MessageIfSuchResultExists => () => SR.ValidationErrSomeReconciled;
    }
}
