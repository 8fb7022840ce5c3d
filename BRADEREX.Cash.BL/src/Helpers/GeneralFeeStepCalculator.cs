/*
 * Computes general fee step values where a step may carry a fixed amount, a percentage, or both.
 * The level rule and the step rule both pass through ConditionalValue, which adds the fixed part
 * to the part based on the rate.
 */
using System;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Helpers
{
	/// <summary>
	/// Helper class to calculate fee value based on <see cref="GeneralFee"/> fee steps.
	/// </summary>
	public sealed class GeneralFeeStepCalculator : FeeStepCalculator<GeneralFee, int, FeeStepGF>
	{
		/// <inheritdoc />
		protected override decimal GetLevelValue(FeeStepGF element, decimal amount)
		{
			// The lambda runs only when Percentage has a value, so reading Percentage.Value cannot
			// throw.
			return ConditionalValue(element, () => ConvertRate(element.Percentage.Value) * amount);
		}

		/// <inheritdoc />
		protected override decimal GetStepValue(FeeStepGF curItem, FeeStepGF prevItem, decimal amount)
		{
			return ConditionalValue(curItem, () => GetStepRangeByRate(curItem.Ceiling, prevItem?.Ceiling, amount, curItem.Percentage.Value));
		}


		private static decimal ConditionalValue(FeeStepGF element, Func<decimal> getRateDependentAmount)
		{
			if (getRateDependentAmount == null)
				throw new ArgumentNullException("getRateDependentAmount");
			// Example: Amount 5 and percentage 2 on an amount of 300 under the level rule gives 5
			// + 0.02 × 300 = 11. With only Amount 5, the result is 5 whatever the amount.
			if (element.Amount.HasValue)
			{
				if (element.Percentage.HasValue)
				{
					return element.Amount.Value + getRateDependentAmount();
				}
			}
			if (element.Amount.HasValue)
				return element.Amount.Value;

			if (element.Percentage.HasValue)
				return getRateDependentAmount();

			throw new InvalidOperationException("Fee step without amount / percentage. Impossible to make any calculations");
		}
	}
}
