/*
 * Defines the validation and editability rules for cash flows. The validator combines field rules,
 * two instance rules that are tagged for the delete scope, and one instance rule that records each
 * failed check on the validation context before returning. The editability builder marks fields
 * read-only from the flow's status, reconciliation state, generator, balance flags and XEye lock.
 * Several checks are lifted while a matching context on the ambient IOprnContext is active.
 */
using System;
using System.Globalization;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.XEye;

using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.GeneralSetup.BL;

using _SR = BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.BL.Data
{
	public class CashFlowValidator : CashEntryValidatorBase<CashFlow, CashFlow, RcnBnkFlow2Flow, CashFlowOrigin>
	{
		/// <summary>
		/// A null flow has no generator, so a flow without a ParentFlow passes the parent half of
		/// the delete check.
		/// </summary>
		private static bool IsFlowGeneratedByTransaction(CashFlow cf) => cf?.Generator != null;

		public CashFlowValidator()
		{
			Define(x => x.FlowCode).NotNullable();
			DefineComparison(x => x.Number).Compare(Relation.GreaterThan, 0);
			Define(x => x.TrnCurrency).NotNullable();

			// Deletion is refused when the flow or its parent was produced by a generator, unless
			// the transaction edit context is active.
			ValidateInstance
				.By((cf, _) => IocContainer.Get<IOprnContext>().IsContextActive(TransactionModificationContext.Edit) ||
							   (!IsFlowGeneratedByTransaction(cf) && !IsFlowGeneratedByTransaction(cf.ParentFlow)))
				.WithMessage(_SR.ValidationErrCannotDeleteBalCashFlows).WithTags(ValidationScopeBoxed.DeleteArr);

			// A flow on an intercompany account that has a ParentFlow cannot be deleted on its
			// own. A flow without account (a card posted without it) is refused by the account's own rule.
			ValidateInstance.By((cf, _) => cf.Account?.IsIntercoAccount() != true || cf.ParentFlow == null)
				.WithMessage(_SR.ValidationErrCannotDeleteIntercoCashFlows).WithTags(ValidationScopeBoxed.DeleteArr);

			// Each check records its own invalid members and clears isValid without returning
			// early, so every failed check in this rule is reported together.
			ValidateInstance.By((cf, validationContext) =>
			{
				#region AMOUNT XOR TRANAMOUNT

				var isValid = true;
				// When the account currency equals the transaction currency, both amounts must
				// match and both fields are flagged. For example, with a EUR account, EUR
				// TrnCurrency, TrnAmount 100 and Amount 99, the rule adds two entries.
				if (cf.Account != null && cf.TrnCurrency != null && cf.Account.Master.Currency.Id == cf.TrnCurrency.Id
					&& cf.TrnAmount != cf.Amount)
				{
					validationContext.AddInvalid<CashFlow, object>(_SR.ValidationErrEqualAmountsForSameCurrency, p => p.TrnAmount);
					validationContext.AddInvalid<CashFlow, object>(_SR.ValidationErrEqualAmountsForSameCurrency, p => p.Amount);

					isValid = false;
				}

				#endregion

				#region DIRECTION REQUIREMENTS

				// A debit flow needs a subcategory direction of Debit or Undefined, and a credit
				// flow needs Credit or Undefined. The check runs only when TrnAmount is zero or
				// above. A missing FlowCode or subcategory gives null, which matches neither, so
				// it fails. For example, IsDebit with a Credit subcategory and TrnAmount 50 is
				// refused.
				if (((cf.IsDebit && cf.FlowCode?.FlowSubcategory?.Direction != TrxDirection.Debit && cf.FlowCode?.FlowSubcategory?.Direction != TrxDirection.Undefined)
					|| (cf.IsDebit == false && cf.FlowCode?.FlowSubcategory?.Direction != TrxDirection.Credit && cf.FlowCode?.FlowSubcategory?.Direction != TrxDirection.Undefined)) && cf.TrnAmount >= 0)
				{
					// The message names the flow's side first and then the code's direction, and
					// shows a null direction as Undefined.
					validationContext.AddInvalid<CashFlow, object>(string.Format(CultureInfo.InvariantCulture, _SR.ValidationErrCFWrongDirection,
						LocalizationHelper.GetEnumElementCaption(cf.IsDebit ? TrxDirection.Debit : TrxDirection.Credit),
						LocalizationHelper.GetEnumElementCaption(cf.FlowCode?.FlowSubcategory?.Direction == null ? TrxDirection.Undefined : cf.FlowCode.FlowSubcategory.Direction)), p => p.IsDebit);
					isValid = false;
				}

				#endregion

				#region Set Interco Code

				// A full interco setup needs both flow codes and a counterparty company that is
				// not the account's owner. The setup is either the chart with a counterparty
				// company, or both interco accounts. If the account and the counterparty company
				// are both null, the ids compare equal and the same-company error is raised.
				if ((cf.UseIntercoChart && cf.ICntpCmp != null) || (cf.IAcc != null && cf.ICntpAcc != null))
				{
					//CHECK REQUIRED COMPANIES
					if (cf.Account?.Master.AccOwner.Id == cf.ICntpCmp?.Id)
					{
						validationContext.AddInvalid<CashFlow, object>(_SR.ValidationErrSameCntrpCompany, p => p.ICntpCmp);
						isValid = false;
					}
					//CHECK FLOW CODE ON APROPRIATE FLOW
					if (cf.ICrCode == null)
					{
						validationContext.AddInvalid<CashFlow, object>(string.Format(CultureInfo.InvariantCulture, _SR.ValidationErrRequired, _SR.CreditFlowCode), p => p.ICrCode);
						isValid = false;
					}
					if (cf.IDbCode == null)
					{
						validationContext.AddInvalid<CashFlow, object>(string.Format(CultureInfo.InvariantCulture, _SR.ValidationErrRequired, _SR.DebitFlowCode), p => p.IDbCode);
						isValid = false;
					}
				}
				else if (cf.IAcc != null && cf.ICntpAcc == null)
				{
					// With only an own interco account, just the code for the opposite side is
					// required: a credit code for a debit flow, and a debit code for a credit
					// flow.
					if (cf.IsDebit && cf.ICrCode == null)
					{
						validationContext.AddInvalid<CashFlow, object>(string.Format(CultureInfo.InvariantCulture, _SR.ValidationErrRequired, _SR.CreditFlowCode), p => p.ICrCode);
						isValid = false;
					}
					else if (!cf.IsDebit && cf.IDbCode == null)
					{
						validationContext.AddInvalid<CashFlow, object>(string.Format(CultureInfo.InvariantCulture, _SR.ValidationErrRequired, _SR.DebitFlowCode), p => p.IDbCode);
						isValid = false;
					}
				}
				else if (cf.IAcc == null && cf.ICntpAcc != null)
				{
					// A counterparty account without an own interco account is refused.
					validationContext.AddInvalid<CashFlow, object>(_SR.ValidationErrIntercoAccRequired, p => p.IAcc);
					isValid = false;
				}

				var cpx = IocContainer.Get<IOprnContext>();
				// The chart's counterparty company may stay empty only while reconciliation, CPW
				// editing or an XEye operation is active.
				if (!RcnStatementEx.IsReconciliationContextActive(cf) && !cpx.IsContextActive(CashFlowModificationContext.EditCPW)
					&& !cpx.IsContextActive(EntityWithXEyeModificationContext.XEyeInvolved) && cf.UseIntercoChart && cf.ICntpCmp == null)
				{
					validationContext.AddInvalid<CashFlow, object>(string.Format(CultureInfo.InvariantCulture, _SR.ValidationErrRequired, _SR.IntercoCntrpCmp), p => p.ICntpCmp);
					isValid = false;
				}

				#endregion
				#region Coherencies

				// The own interco account must belong to the flow account's company, and the
				// counterparty account to a different one. With no flow account, any own interco
				// account fails and any counterparty account passes.
				if (cf.IAcc != null && cf.IAcc.Master.AccOwner.Id != cf.Account?.Master.AccOwner.Id)
				{
					validationContext.AddInvalid<CashFlow, object>(_SR.ValidationErrIntercoAccCmpDiff, p => p.IAcc);
					isValid = false;
				}
				if (cf.ICntpAcc != null && cf.ICntpAcc.Master.AccOwner.Id == cf.Account?.Master.AccOwner.Id)
				{
					validationContext.AddInvalid<CashFlow, object>(_SR.ValidationErrIntercoCntrpAccCmpSame, p => p.ICntpAcc);
					isValid = false;
				}

				#endregion

				return isValid;
			});
		}
	}

	public class CashFlowRecEditability : MiroLin.BL.Validation.Editability.EntityEditabilityBuilder<CashFlow>
	{
		protected override MiroLin.BL.Validation.Editability.IEntityEditabilityBuilderInitial<CashFlow> Configure()
		{
			// The rules are registered with ranking numbers. Actual flows outside reconciliation
			// lock all fields. Status follows CashFlowStatusIsReadonlyRule. The descriptive fields
			// get a rule that is never read-only, registered with the same number as the status
			// rule. The XEye lock applies only to edit-locked entities, spares XEyeState itself,
			// and is lifted by transaction editing.
			return this
				.SetRule2BeReadOnly(Term(t => !t.IsReconciliationContextActive() && t.Status == CashFlowStatus.Actual), 0).ApplyAlways().ForAllFields()
					.WithExplainMessage(_SR.ValidationErrUpdateReconciledSt)
				.SetRule2BeReadOnly(Term(CashFlowStatusIsReadonlyRule), 1).ApplyAlways().ForFields(t => t.Status)
					.WithExplainMessage(_SR.ValidationErrUpdateReconciledSt)
				.SetRule2BeReadOnly(Term(_ => false), 1).ApplyAlways().ForFields(t => t.BudgetCode, t => t.Description, t => t.Reference, t => t.Number, t => t.FlowCode)
					.WithExplainMessage(_SR.ValidationErrUpdateReconciledSt)
				.SetRule2BeReadOnly(Term(t => t.IsBalanceFlagsReadOnly()), int.MaxValue).ApplyAlways().ForFields(t => t.UseInBalanceTrn, t => t.UseInBalanceVal)
					.WithExplainMessage(MiroLin.Tech.BL.SR.ValidationErrBalanceFlagsChanged)
				.SetRule2BeReadOnly(Term(e => e.XEyeState == XEyeState.EditLocked && !IocContainer.Get<IOprnContext>().IsContextActive(TransactionModificationContext.Edit)), int.MaxValue - 99)
					.ApplyIf(e => XEyeStateHlp.IsEditLocked(e.XEyeState)).ForAllFieldsExcept(t => t.XEyeState)
					.WithExplainMessage(MiroLin.BL.SR.XEye_LockedByXE);
		}

		public static bool CashFlowStatusIsReadonlyRule(CashFlow cashFlow)
		{
			if (cashFlow == null)
				throw new ArgumentNullException(nameof(cashFlow));

			if (cashFlow.IsReconciliationContextActive())
				return false;

			// A missing account counts as non-interco. Such flows lock status only while the flow
			// is NotReconciled.
			if (cashFlow.Account?.Master.IsInterco != true)
				return cashFlow.RecState == MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.NotReconciled;

			// ReSharper disable once PossibleNullReferenceException
			if (cashFlow.Generator is Payment.BalancingTransfer)
			{ // user can only edit cash transaction if he has editing rights
				// A status generated by a balancing transfer is editable only inside a transaction
				// edit context.
				var cxt = IocContainer.Get<IOprnContext>();
				return !(cxt.IsContextActive(TransactionModificationContext.Edit)
					|| cxt.IsContextActive(TransactionModificationContext.EditByCashFlowUpdate));
			}

			if (cashFlow.Generator is Intercompany.IntercoPayment) // we allow edit of intercompany transactions through intercompany chart only
				return false;

			// A child flow's status is editable only in the EditWithInterco context.
			if (cashFlow.ParentFlow != null)
				return !IocContainer.Get<IOprnContext>().IsContextActive(CashFlowModificationContext.EditWithInterco);

			return cashFlow.RecState == MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.NotReconciled;
		}
	}

	/// <summary>
	/// Binds the generic interco editability builder to CashFlow without changes.
	/// </summary>
	public class CashFlowIntercoEditability : CashFlowIntercoEditability<CashFlow>
	{ }
}
