using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BRADEREX.Cash.BL.Helpers
{
	/// <summary>
	/// Class that is used to calculate fee value based on fee steps of <see cref="Commission"/> and <see cref="GeneralFee"/>.
	/// </summary>
	/// <typeparam name="TContainer"> Type, thats container of steps.</typeparam>
	/// <typeparam name="TId"> Identification Type of container, that contains step items.</typeparam>
	/// <typeparam name="TStep">Type of Steps.</typeparam>
	public abstract class FeeStepCalculator<TContainer, TId, TStep>
		where TId : IEquatable<TId>
		where TStep : Setup.FeeStep<TId, TContainer, decimal>
	{
		/// <summary>
		/// Gets fee value based on Level calculation type.
		/// </summary>
		/// <param name="element">Fee step item.</param>
		/// <param name="amount">Transaction value amount.</param>
		protected abstract decimal GetLevelValue(TStep element, decimal amount);
		/// <summary>
		/// Gets fee value of a single step based on Step calculation type.
		/// </summary>
		/// <param name="curItem">Current fee step.</param>
		/// <param name="prevItem">Previous fee step.</param>
		/// <param name="amount">Transaction value amount.</param>
		protected abstract decimal GetStepValue(TStep curItem, TStep prevItem, decimal amount);

		/// <summary>
		/// Returns list of steps ordered by ceiling value.
		/// </summary>
		/// <typeparam name="TFeeStep">Type of Step.</typeparam>
		/// <typeparam name="TCeiling">Type of Ceiling value.</typeparam>
		/// <param name="feeSteps">List of steps.</param>
		/// <returns>Ordered list of steps.</returns>
		protected virtual IList<TFeeStep> GetOrderedFeeStepsList<TFeeStep, TCeiling>(IEnumerable<TFeeStep> feeSteps)
			where TFeeStep : Setup.FeeStep<TId, TContainer, TCeiling>
			where TCeiling : struct, IComparable
		{
			// Steps with a ceiling come first in ascending order and open-ended steps come last.
			// For example, ceilings {null, 500, 100} sort to 100, 500, null.
			return feeSteps.OrderBy(s => !s.Ceiling.HasValue).ThenBy(s => s.Ceiling).ToList();
		}

		/// <summary>
		/// Converts fee/tax rateValue to the actual value after dividing.
		/// </summary>
		/// <param name="rateValue">Rate to convert</param>
		protected static decimal ConvertRate(decimal rateValue)
		{
			// Rates are stored as percentages, so 2.5 becomes 0.025.
			return rateValue / 100M;
		}
		/// <summary>
		/// Returns calculated rate value of appropriate fee step.
		/// </summary>
		/// <param name="currentCeiling">Current step ceiling.</param>
		/// <param name="previousCeiling">Previous step ceiling.</param>
		/// <param name="trnAmount">Transaction amount.</param>
		/// <param name="rate">Rate of current Fee Step.</param>
		protected virtual decimal GetStepRangeByRate(decimal? currentCeiling, decimal? previousCeiling, decimal trnAmount, decimal rate)
		{
			rate = ConvertRate(rate);
			// The first step has no lower bound and covers 0 up to its ceiling. For example, a
			// ceiling of 100 with a rate of 1% and an amount of 250 gives 1.
			if (previousCeiling == null)
			{
				// If currentCeiling is null here, the comparison is false and the full amount is
				// charged at this rate.
				return trnAmount > currentCeiling ? rate * currentCeiling.Value : rate * trnAmount;
			}
			// An open-ended step, or an amount that falls inside this band, is charged only on the
			// part above the previous ceiling. For example, bands 100 to 500 at 2% with an amount
			// of 250 give 3.
			if (currentCeiling == null || (trnAmount > previousCeiling && trnAmount <= currentCeiling))
				return rate * (trnAmount - previousCeiling.Value);
			// An amount above this band is charged on the whole band width.
			if (trnAmount > currentCeiling)
				return rate * (currentCeiling.Value - previousCeiling.Value);

			// An amount at or below the previous ceiling takes nothing from this band.
			return 0;
		}

		/// <summary>
		/// Returns a step with appropriate Ceiling value.
		/// </summary>
		/// <param name="steps">List of steps.</param>
		/// <param name="amount">Transaction amount.</param>
		/// <typeparam name="TFeeStep">Type of Steps.</typeparam>
		/// <typeparam name="TCeiling">Ceiling value type.</typeparam>
		public virtual TFeeStep GetAppropriateStep<TFeeStep, TCeiling>(IEnumerable<TFeeStep> steps, TCeiling amount)
			where TFeeStep : Setup.FeeStep<TId, TContainer, TCeiling>
			where TCeiling : struct, IComparable
		{
			var orderedSteps = GetOrderedFeeStepsList<TFeeStep, TCeiling>(steps);
			int index = 0;
			// The first step whose ceiling is at least the amount is chosen; an open-ended step
			// matches any amount. An amount equal to a ceiling stays in that step.
			while (index < orderedSteps.Count && (orderedSteps[index].Ceiling.HasValue && Nullable.Compare<TCeiling>(amount, orderedSteps[index].Ceiling) > 0))
				index++;
			try
			{
				// When no step matches, or the list is empty, the index is past the end and the
				// indexer failure is reported as an argument error.
				return orderedSteps[index];
			}
			catch (ArgumentOutOfRangeException exception)
			{
				throw new ArgumentException("No appropriate step was found", "steps", exception);
			}
			
		}

		/// <summary>
		/// Calculates fee/tax value based on Step calculation type.
		/// </summary>
		/// <param name="feeSteps">List of fee steps.</param>
		/// <param name="amount">Transaction amount.</param>
		protected virtual decimal CalculateByStep(IEnumerable<TStep> feeSteps, decimal amount)
		{
			var orderedSteps = GetOrderedFeeStepsList<TStep, decimal>(feeSteps);
			decimal feeSum = decimal.Zero;
			for (int i = 0; i < orderedSteps.Count; i++)
			{
				// Summing stops once the amount fits under the previous ceiling, so bands above
				// the amount add nothing.
				if (i > 0 && amount <= orderedSteps[i - 1].Ceiling)
					break;
				// The first step gets a null previous step and is charged from zero.
				feeSum += GetStepValue(orderedSteps[i], i > 0 ? orderedSteps[i - 1] : default(TStep), amount);
			}
			return feeSum;
		}
		/// <summary>
		/// Calculates fee/tax value based on Level calculation type.
		/// </summary>
		/// <param name="feeSteps">List of fee steps.</param>
		/// <param name="amount">Transaction amount.</param>
		protected virtual decimal CalculateByLevel(IEnumerable<TStep> feeSteps, decimal amount)
		{
			var appropriateStep = GetAppropriateStep(feeSteps, amount);
			return GetLevelValue(appropriateStep, amount);
		}

		/// <summary>
		/// Calculates fee/tax value based on selected calculation type.
		/// </summary>
		/// <param name="feeSteps">List of fee steps.</param>
		/// <param name="amount">Transaction amount.</param>
		/// <param name="calcType">Calculation type - Level or Step.</param>
		public virtual decimal Calculate(IEnumerable<TStep> feeSteps, decimal amount, Setup.FeeCalculationType calcType)
		{
			switch (calcType)
			{
				case Setup.FeeCalculationType.Level:
					return CalculateByLevel(feeSteps, amount);
				case Setup.FeeCalculationType.Step:
					return CalculateByStep(feeSteps, amount);
				default:
					// Only Level and Step are supported; any other value throws.
					throw new ArgumentException("Invalid calculation type", "calcType");
			}
		}
	}
}
