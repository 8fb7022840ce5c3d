/*
 * Validates discrepancy limits. The code must be present and unique, the amount must be above zero
 * and a balancing GL type is required. Business-logic checks reject a duplicate limit and a
 * fixed-amount limit without a currency.
 */
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using  BRADEREX.Reconciliation.BL.Helpers;

namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Лимит ошибок
	/// </summary>
	public class DiscrepancyLimitValidator : ValidationDefEx<DiscrepancyLimit>
	{
		/// <summary>
		/// ctor
		/// </summary>
		public DiscrepancyLimitValidator()
		{
			DefineUniqueIndex(x => x.Code);

			Define(x => x.Code).NotNullableAndNotEmpty();

			DefineComparison(x => x.Amount).Compare(Relation.GreaterThan, decimal.Zero);

			Define(x => x.BalancingGlType).NotNullable();

			// Both checks always run, so one validation pass can report both errors.
			ValidateInstance.ByForBusinessLogicOnly((limit, validationContext) =>
			{
				var isCorrect = true;
				if (IocContainer.Get<IDiscrepancyLimitRepository>().CheckExisting(limit))
				{
					isCorrect = false;
					validationContext.AddInvalid(SR.DiscrLimitExists);
				}
				// A percentage limit may have no currency, but a fixed amount needs one so it can
				// be converted.
				if (!limit.IsPercentage && limit.Currency == null)
				{
					isCorrect = false;
					validationContext.AddInvalid<DiscrepancyLimit, GeneralSetup.BL.Currency>(SR.CurShouldBeDefined, l => l.Currency);
				}
				return isCorrect;
			});
		}
	}
}
