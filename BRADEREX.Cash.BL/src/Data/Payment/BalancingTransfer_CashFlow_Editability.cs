/*
 * Read-only rules for cash flows of a balancing transfer. Account, amounts, currency, transaction
 * date and flow code are locked whenever IsReadOnly holds. The value date is locked only once it
 * is later than one day after DateTime.MinValue, so a value date cleared to MinValue by
 * SetCashFlowDates stays editable.
 */
using System;
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data.Payment
{
	/// <summary>
    /// Editability rules for CashFlow entity within balancing transfer.
    /// </summary>
    public class BalancingTransfer_CashFlow_Editability : EntityEditabilityBuilder<CashFlow>
	{
		protected override IEntityEditabilityBuilderInitial<CashFlow> Configure() =>

			SetRule2BeReadOnly(Term(t => IsReadOnly(t, _ => true)))
				.ApplyAlways()
				.ForFields(t => t.Account, t => t.TrnAmount, t => t.Amount, t => t.TrnCurrency, t => t.TrnDate)
				.WithExplainMessage(SR.TransactionCreatedCashFlowEditErr)

				.SetRule2BeReadOnly(Term(t => IsReadOnly(t, _ => true)))
				.ApplyAlways()
				.ForFields(x => x.FlowCode)
				.WithExplainMessage(SR.TransactionCreatedCashFlowEditErr)

				.SetRule2BeReadOnly(Term(t => IsReadOnly(t, cf => cf.ValueDate > DateTime.MinValue.AddDays(1))))
				.ApplyAlways()
				.ForFields(t => t.ValueDate)
				.WithExplainMessage(SR.TransactionCreatedCashFlowEditErr);

        /// <summary>
        /// Nothing is locked while a reconciliation context is active, for flows with no generator,
        /// or during a transaction Edit context. Otherwise the field-specific predicate decides.
        /// </summary>
        internal static bool IsReadOnly(CashFlow t, Func<CashFlow, bool> isReadOnly)
		{
			return !t.IsReconciliationContextActive() &&
			       t.Generator != null &&
			       !IocContainer.Get<IOprnContext>().IsContextActive(TransactionModificationContext.Edit) &&
			       isReadOnly(t);
		}
	}
}
