/*
 * Builds two always-applied editability rules for transaction generators. The first covers all
 * fields with a constant-false condition, the lowest int order value and an empty message. The
 * second makes currency, amount, date and transaction type read-only once any cash flow is Actual.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL.Validation.Editability;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public class TransactionCashFlowsGenerator_Editability<T, TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTrType> : EntityEditabilityBuilder<T>
        where T : CashFlowsGenerator, IBaseTransaction<TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTrType>
        where TGeneralInfo : TransactionGeneralInfo<TTrType>, new()
        where TParticipants : TransactionParticipants, new()
        where TProperties : TransactionProperties, new()
        where TAdditionalInfo : TransactionAdditionalInfo, new()
        where TTrType : BaseTransactionType
    {
        #region overrides

        protected override IEntityEditabilityBuilderInitial<T> Configure()
        {
            // Example: a transaction with one Actual flow and one flow of another status matches
            // the second rule, so TrnCcy, TrnAmount, TrnDate and Type show
            // SR.TransactionCashFlowIsActual; with no Actual flows that rule does not match.
            return this.SetRule2BeReadOnly(this.Term(_ => false), Int32.MinValue).ApplyAlways()
                .ForAllFields().WithExplainMessage("")//Всё заблокировано за правилом выше, но явно указать что поля недоступны требуется
                .SetRule2BeReadOnly(this.Term(t => t.CashFlows.Any(f => f.Status == CashFlowStatus.Actual)), 0).ApplyAlways().ForFields(
                    t => t.Properties.TrnCcy,
                    t => t.Properties.TrnAmount,
                    t => t.Properties.TrnDate,
                    t => t.GeneralInfo.Type
                    ).WithExplainMessage(SR.TransactionCashFlowIsActual);
        }
        #endregion overrides
    }
}
