/*
 * Derives rates, fixed amounts and interest from tiered rate steps, where exactly one step has no
 * ceiling and covers balances above every finite ceiling. CalculateAppliedRate and
 * CalculateFixedAmount compare the absolute balance with the ceilings. The Level type takes the
 * single step that covers the balance, and the Step type combines every tier the balance reaches.
 * CalculateInterest turns a rate and a fixed amount into interest over a 360, 365 or 366 day
 * basis.
 */
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using Castle.Core;
using Castle.Core.Internal;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    [Transient]
    public class InterestCalculator : IInterestCalculator
    {
        private readonly IInterestRateRepository _interestRateRepository;
        /// <summary>
        /// Identifies the catch-all step. GetInfinityCeilingStep requires exactly one such step,
        /// and the tier walks leave it out of their sorted lists.
        /// </summary>
        private readonly Func<IInterestRateStep, bool> _infinityCeilingPredicate = s => !s.Ceiling.HasValue;

        public InterestCalculator(IInterestRateRepository interestRateRepository)
        {
            _interestRateRepository = interestRateRepository;
        }

        /// <summary>
        /// Interest is balance * rate / basis / 100, and the fixed amount follows the balance's
        /// sign. Balance 36000, rate 2, basis 360 and fixed amount 5 give 2 + 5 = 7, a balance of
        /// -36000 gives -7, and a zero balance gets no fixed amount.
        /// </summary>
        public decimal CalculateInterest(decimal balance, decimal appliedRate, decimal fixedAmount, CalculationBasis basis, DateTime date, bool calcForNegativeRate)
        {
            int divider = this.CalculateBasis(basis, date);
            decimal result = balance * appliedRate / divider / 100;

            if (balance > 0)
            {
                result += fixedAmount;
            }
            else if (balance < 0)
            {
                result -= fixedAmount;
            }

            // This check comes after the fixed amount is applied, so a suppressed negative rate
            // also drops the fixed amount.
            if (!calcForNegativeRate && appliedRate < 0)
            {
                return 0;
            }

            return result;
        }

        public decimal CalculateAppliedRate(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance, DateTime date, FeeCalculationType calcType, bool markupOnlyForNegativeRates)
        {
            // With no steps the rate is 0, and no catch-all step is required.
            if (rateSteps.IsNullOrEmpty())
            {
                return 0;
            }

            switch (calcType)
            {
                case FeeCalculationType.Level:
                    return this.CalculateAppliedRateByLevel(rateSteps, balance, date, markupOnlyForNegativeRates);
                case FeeCalculationType.Step:
                    return this.CalculateAppliedRateByStep(rateSteps, balance, date, markupOnlyForNegativeRates);
                default:
                    throw new ArgumentException("Unknown calculation type", nameof(calcType));
            }
        }

        public decimal CalculateFixedAmount(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance, FeeCalculationType calcType)
        {
            if (rateSteps.IsNullOrEmpty())
            {
                return 0;
            }

            switch (calcType)
            {
                case FeeCalculationType.Level:
                    return this.CalculateFixedAmountByLevel(rateSteps, balance);
                case FeeCalculationType.Step:
                    return this.CalculateFixedAmountByStep(rateSteps, balance);
                default:
                    throw new ArgumentException("Unknown calculation type", nameof(calcType));
            }
        }

        private decimal CalculateAppliedRateByLevel(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance, DateTime date, bool markupOnlyForNegativeRates)
        {
            IInterestRateStep step = this.GetAppropriateStep(rateSteps, balance);
            return CalculateForStep(step, balance, date, markupOnlyForNegativeRates);
        }

        /// <summary>
        /// Returns the average of the tier rates, each weighted by the part of the absolute balance
        /// inside that tier. Ceilings 1000 at rate 1 and 5000 at rate 2, plus a catch-all at 3,
        /// give (1*1000 + 2*4000 + 3*1000) / 6000 = 2 for a balance of 6000. The signed balance is
        /// still passed to CalculateForStep.
        /// </summary>
        private decimal CalculateAppliedRateByStep(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance, DateTime date, bool markupOnlyForNegativeRates)
        {
            // A zero balance would make the final division divide by zero, so the Level method is
            // used instead.
            if (balance == 0)
            {
                return this.CalculateAppliedRateByLevel(rateSteps, balance, date, markupOnlyForNegativeRates);
            }

            // The catch-all is looked up first, so a missing or duplicated catch-all throws even
            // when the balance fits within the finite tiers.
            IInterestRateStep infinityCeilingStep = this.GetInfinityCeilingStep(rateSteps);
            decimal correctedBalance = Math.Abs(balance);
            decimal weightedSum = 0;
            decimal prevCeiling = 0;

            foreach (IInterestRateStep step in rateSteps.Where(s => !this._infinityCeilingPredicate(s)).OrderBy(s => s.Ceiling))
            {
                // The balance ends in this tier. Setting prevCeiling to this ceiling makes the
                // check after the loop skip the catch-all.
                if (correctedBalance <= step.Ceiling)
                {
                    weightedSum += this.CalculateForStep(step, balance, date, markupOnlyForNegativeRates) * (correctedBalance - prevCeiling);
                    prevCeiling = step.Ceiling.Value;
                    break;
                }

                weightedSum += this.CalculateForStep(step, balance, date, markupOnlyForNegativeRates) * (step.Ceiling.Value - prevCeiling);
                prevCeiling = step.Ceiling.Value;
            }

            if (correctedBalance > prevCeiling)
            {
                weightedSum += this.CalculateForStep(infinityCeilingStep, balance, date, markupOnlyForNegativeRates) * (correctedBalance - prevCeiling);
            }

            return weightedSum / correctedBalance;
        }

        /// <summary>
        /// The rate is markup + index rate * RateIndexPart / 100, so markup 1.5, index 4 and part
        /// 50 give 3.5. Without an IndexRate the index counts as 0, and a negative index with
        /// markupOnlyForNegativeRates leaves the markup alone.
        /// </summary>
        private decimal CalculateForStep(IInterestRateStep step, decimal balance, DateTime date, bool markupOnlyForNegativeRates)
        {
            var interestRate = step.IndexRate != null ? this.GetInterestRate(step.IndexRate, date, balance) : 0;
            var markupPercentage = step.MarkupPercentage;
            var rateIndexPart = step.RateIndexPart;
            return interestRate < 0 && markupOnlyForNegativeRates ?
                 markupPercentage :
                 markupPercentage + interestRate * rateIndexPart / 100;
        }

        private decimal CalculateFixedAmountByLevel(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance)
        {
            return this.GetAppropriateStep(rateSteps, balance).FixedAmount;
        }

        /// <summary>
        /// Adds the fixed amount of each finite tier up to the one holding the absolute balance,
        /// plus the catch-all's amount past the top ceiling. Tiers 1000 (fixed 2) and 5000 (fixed
        /// 3) with a catch-all (fixed 4) give 2 for a balance of 800 and 9 for 6000. A zero balance
        /// still pays the first tier.
        /// </summary>
        private decimal CalculateFixedAmountByStep(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance)
        {
            decimal result = 0;
            decimal correctedBalance = Math.Abs(balance);

            IInterestRateStep infinityCeilingStep = this.GetInfinityCeilingStep(rateSteps);

            var sortedSteps = rateSteps.Where(s => !this._infinityCeilingPredicate(s)).OrderBy(s => s.Ceiling).ToList();
            // Max over nullable ceilings returns null when there are no finite tiers, and the
            // check below then adds only the catch-all.
            decimal? maxCeiling = sortedSteps.Max(s => s.Ceiling);

            foreach (IInterestRateStep step in sortedSteps)
            {
                result += step.FixedAmount;
                if (correctedBalance <= step.Ceiling)
                {
                    break;
                }
            }

            if (correctedBalance > maxCeiling || !maxCeiling.HasValue)
            {
                result += infinityCeilingStep.FixedAmount;
            }

            return result;
        }

        /// <summary>
        /// Returns the step with the smallest ceiling not below the absolute balance, or the
        /// catch-all when the balance exceeds every ceiling or there is no finite one. With
        /// ceilings 1000 and 5000, balances 500 and 1000 pick 1000, 3000 picks 5000 and 6000 picks
        /// the catch-all.
        /// </summary>
        private IInterestRateStep GetAppropriateStep(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance)
        {
            balance = Math.Abs(balance);

            IInterestRateStep infinityCeilingStep = this.GetInfinityCeilingStep(rateSteps);

            rateSteps = rateSteps.Where(s => !this._infinityCeilingPredicate(s)).OrderByDescending(s => s.Ceiling).ToList();

            var step = rateSteps.LastOrDefault();
            var max = rateSteps.Max(x => x.Ceiling);
            if (max != null && balance <= max)
            {
                if (balance >= step.Ceiling)
                {
                    // The steps are sorted by descending ceiling, so the last match is the
                    // smallest ceiling at or above the balance.
                    return rateSteps.Last(s => s.Ceiling >= balance);
                }

                return step;
            }

            return infinityCeilingStep;
        }

        private decimal GetInterestRate(IndexRate indexRate, DateTime date, decimal balance)
        {
            InterestRate row = this._interestRateRepository.GetClosest(date, indexRate.Id);
            // A negative balance takes the row's Lender rate and a zero or positive one the
            // Borrower rate; no row gives 0.
            return row != null ? this.ConvertRateToAnnual(balance < 0 ? row.Lender : row.Borrower, indexRate.Basis) : 0;
        }

        private decimal ConvertRateToAnnual(decimal rate, Basis basis)
        {
            // Any basis other than the enum's default value is multiplied by 12.
            return basis != default(Basis) ? rate * 12 : rate;
        }

        private IInterestRateStep GetInfinityCeilingStep(IReadOnlyCollection<IInterestRateStep> rateSteps)
        {
            var stepsWithEmptyCeiling = rateSteps.Where(this._infinityCeilingPredicate).ToList();
            if (stepsWithEmptyCeiling.Count == 0)
            {
                throw new ArgumentException("Rate Steps do not contain step with empty ceiling", nameof(rateSteps));
            }
            if (stepsWithEmptyCeiling.Count > 1)
            {
                throw new ArgumentException("Rate Steps contain more than one empty ceiling", nameof(rateSteps));
            }

            return stepsWithEmptyCeiling[0];
        }

        private int CalculateBasis(CalculationBasis basis, DateTime date)
        {
            switch (basis)
            {
                case CalculationBasis.Basis360:
                    return 360;
                case CalculationBasis.Basis365:
                    return 365;
                case CalculationBasis.BasisCustom:
                    // Uses the length of the year that contains date.
                    return DateTime.IsLeapYear(date.Year) ? 366 : 365;
                default:
                    throw new ArgumentException("Unknown calculation basis", nameof(basis));
            }
        }
    }
}
