/*
 * Validates every interest term. Currency is required, and DateEnd is checked against StartDate
 * with the NullableGreaterOrEqualTo relation, so an end before the start is refused. The whole
 * instance is then checked by passing its Steps to StepsValidationHelper<decimal>.ValidateOrder.
 * The concrete validators only close the generic types.
 */
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace BRADEREX.Cash.BL.Setup
{
	public abstract class InterestTermBaseValidator<TOwner, TStp> :
				BestMatchTriangleValidator<TOwner, long, Account2Cash>
		where TOwner : InterestTermBase<TOwner, long, TStp>
		where TStp : InterestRateStep<int, TOwner>
	{
		protected InterestTermBaseValidator()
		{
			Define(x => x.Currency).NotNullable();
			DefineRelation(x => x.DateEnd, Relation.NullableGreaterOrEqualTo, x => x.StartDate);
			ValidateInstance.By((term, validationContext) =>
				StepsValidationHelper<decimal>.ValidateOrder(term.Steps, validationContext));
		}
	}
}
