using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
	/// <summary>
	///     Validations rules for Interco <see cref="CashFlow" />'s
	/// </summary>
	/// <typeparam name="T">Type of the <see cref="CashFlow" /> to which the editability rules apply.</typeparam>
	public abstract class CashFlowIntercoEditability<T> : EntityEditabilityBuilder<T> where T : CashFlow
	{
		/// <summary>
		///     Determines whether system prohibits editing the specified cash flow.
		///     Editing is never prohibited while the reconciliation context is active.
		///     For a cash flow of an Interco account that has a parent flow, editing is prohibited
		///     unless the <see cref="CashFlowModificationContext.EditWithInterco" /> context is active
		///     and the supplied <paramref name="isReadOnly" /> check holds.
		/// </summary>
		/// <param name="t">The object to check.</param>
		/// <param name="isReadOnly">
		///     The validation Func that has been used in the rule where this method call takes place
		///     (<see cref="EntityEditabilityBuilder{T}.SetRule2BeReadOnly" />).
		/// </param>
		/// <returns>A value indicating whether system prohibits editing the specified cash flow.</returns>
		internal static bool IsEditingIntercoProhibited(T t, Func<T, bool> isReadOnly)
		{
			// Reconciliation takes precedence over every other check, so flows stay fully editable
			// while it runs.
			if (t.IsReconciliationContextActive())
				return false;

			// "!= true" treats a null account the same as a non-interco account. Only flows with
			// both an interco account and a parent flow are restricted.
			if (t.Account?.IsIntercoAccount() != true || t.ParentFlow == null)
				return false;

			var editWithinterco = IocContainer.Get<IOprnContext>().IsContextActive<CashFlowModificationContext>(CashFlowModificationContext.EditWithInterco);
			// Editing is prohibited only when the EditWithInterco context is inactive and the
			// supplied check returns true.
			return !editWithinterco && isReadOnly.Invoke(t);
		}

		/// <summary>
		///     Configures the validation.
		/// </summary>
		/// <returns>IConfiguredBuilder.</returns>
		protected override IEntityEditabilityBuilderInitial<T> Configure()
		{
			// The check passed here always returns true, so the result depends only on
			// reconciliation, account, parent flow and the EditWithInterco context.
			var r = SetRule2BeReadOnly(Term(t => IsEditingIntercoProhibited(t, _ => true)))
                .ApplyAlways();

			// These four fields stay editable even when the rule makes the rest of the flow
			// read-only.
			return r.ForAllFieldsExcept(
				s => s.BudgetCode,
				s => s.Reference,
				s => s.Description,
				s => s.FlowCode
			).WithExplainMessage(SR.IntercoCashFlowEditErr);
		}
	}
}
