using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Helpers
{
	/// <summary>
	/// Helper class to calculate commission fee based on <see cref="Commission"/> fee steps.
	/// </summary>
	public sealed class CommissionStepCalculator : FeeStepCalculator<Commission, int, RateStep>
	{
		/// <inheritdoc />
		protected override decimal GetLevelValue(RateStep element, decimal amount)
		{
			// Level mode charges the single matching step's rate on the whole amount.
			return ConvertRate(element.Rate) * amount;
		}

		/// <inheritdoc />
		protected override decimal GetStepValue(RateStep curItem, RateStep prevItem, decimal amount)
		{
			// Step mode charges this step's rate only on the part of the amount inside its band.
			return GetStepRangeByRate(curItem.Ceiling, prevItem?.Ceiling, amount, curItem.Rate);
		}
	}
}
