/*
 * Makes every user-defined field read-only whenever its owning statement reports IsReadOnly. The
 * rule always applies and is explained with the reconciled-or-cancelled message.
 */
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementUDFEditability : EntityEditabilityBuilder<GlStatementUDF>
	{
		protected override IEntityEditabilityBuilderInitial<GlStatementUDF> Configure()
		{
			return SetRule2BeReadOnly(
				Term(t => t.Id.Owner.IsReadOnly()), 0)
				.ApplyAlways()
				.ForAllFields()
				.WithExplainMessage(SR.ValidationErrSomeReconciledOrCanceled);
		}
	}
}
