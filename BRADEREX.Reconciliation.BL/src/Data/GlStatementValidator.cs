/*
 * Adds two rules to the base reconciliation statement validation: the GL type must be set, and on
 * insert and update the origin must not be Balancing, so balancing rows fail validation when they
 * are saved through this validator.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementValidator : RecStatementValidatorBase<GlStatement, RcnBnkGl2Gl, GlAccount2Rec, GlAccount, GlStatementOrigin>
	{
		public GlStatementValidator()
		{
			Define(x => x.GlTp).NotNullable();

			Define(x => x.Origin)
				.Satisfy(o => o != StatementOriginRec.Balancing)
				.WithMessage(SR.ValidationErrEditBalanceSt)
				.WithTags(ValidationScope.Insert, ValidationScope.Update);
		}
	}
}
