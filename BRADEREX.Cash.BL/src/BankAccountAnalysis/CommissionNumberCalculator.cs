/*
 * Computes a count-based commission fee from two step tables. The step chosen for the count gives
 * a flat amount from the fixed table and a per-unit price from the unit table. The two parts are
 * added together.
 */
using MiroLin.Tools;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.Cash.BL.Setup;
using Castle.Core.Internal;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class CommissionNumberCalculator : ICommissionNumberCalculator
    {
        private readonly FeeStepCalculator<Commission, int, RateStep> _feeStepCalculator;

        public CommissionNumberCalculator(FeeStepCalculator<Commission, int, RateStep> calculator)
        {
            _feeStepCalculator = calculator;
        }

        public decimal Calculate(ISet<FixedStep> feeFixed, ISet<UnitStep> feeUnit, int number)
        {
            // A count of zero yields zero without consulting either step table.
            if (number == 0)
                return decimal.Zero;

            var fee = 0m;

            // Either table may be null or empty and then adds nothing, so with both missing the
            // fee is zero.
            if (feeFixed != null && !feeFixed.IsNullOrEmpty())
                fee += CalculateByNumberByFixedCost(feeFixed, number);

            if (feeUnit != null && !feeUnit.IsNullOrEmpty())
                fee += CalculateByNumberByUnitCost(feeUnit, number);

            return fee;
        }


        private decimal CalculateByNumberByFixedCost(ISet<FixedStep> feeSteps, int number)
        {
            var feeStep = _feeStepCalculator.GetAppropriateStep(feeSteps, number);
            return feeStep.Value;
        }

        private decimal CalculateByNumberByUnitCost(ISet<UnitStep> feeSteps, int number)
        {
            var feeStep = _feeStepCalculator.GetAppropriateStep(feeSteps, number);
            // A unit step prices each item, so a step value of 0.5 for a count of 40 gives 20; a
            // fixed step adds its value once regardless of the count.
            return feeStep.Value * number;
        }
    }
}
