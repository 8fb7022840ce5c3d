/*
 * Validates a GeneralFee. Code must be unique and non-empty, and Currency and FlowSubcategory are
 * required. Fixed and unit costs must be positive when set, and minimum and maximum costs must be
 * non-negative, with the minimum not above the maximum. An instance check also requires some
 * pricing, a debit subcategory and steps that StepsValidationHelper accepts.
 */
using BRADEREX.Cash.BL.Helpers;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using static MiroLin.BL.Validation.CustomValidation.Core.Relation;
using MiroLin.BL;
using MiroLin.Tools;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Валидатор для объекта <see cref="GeneralFee"/>
	/// </summary>
	public class GeneralFeeValidator : ValidationDefEx<GeneralFee>
	{
		public GeneralFeeValidator()
		{
			DefineUniqueIndex(x => x.Code, null);
			Define(x => x.Code).NotNullableAndNotEmpty();
			Define(x => x.Currency).NotNullable();
			Define(x => x.FlowSubcategory).NotNullable();

			DefineComparison(x => x.FixedCost).Compare(NullableGreaterThan, 0m);
			DefineComparison(x => x.UnitCost).Compare(NullableGreaterThan, 0m);

			DefineComparison(x => x.MinimumCost).Compare(NullableGreaterOrEqualTo, 0m);
			DefineComparison(x => x.MaximumCost).Compare(NullableGreaterOrEqualTo, 0m);

			DefineRelation(x => x.MinimumCost, NullableLessOrEqualToNullable, x => x.MaximumCost);
			ValidateInstance.By((fee, validationContext) =>
			{
				// A null FeeSteps does not raise this error, because null?.Count compared with 0
				// is false; only an empty collection with both costs unset is rejected.
				if (!fee.FixedCost.HasValue && !fee.UnitCost.HasValue && fee.FeeSteps?.Count == 0)
				{
					validationContext.AddInvalid(SR.FeeAllFieldsAreEmpty);
					return false;
				}

				// Only subcategories with Debit direction are accepted.
				if (fee.FlowSubcategory.Direction != GeneralSetup.BL.TrxDirection.Debit)
				{
					validationContext.AddInvalid(SR.InvalidDirection);
					return false;
				}

				// The step order check runs only after both earlier checks pass, and its result
				// becomes the instance result.
				return StepsValidationHelper<decimal>.ValidateOrder(fee.FeeSteps, validationContext);
			});
		}
	}
}
