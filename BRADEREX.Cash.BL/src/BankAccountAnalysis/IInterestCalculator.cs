/*
 * Derives an applied rate and a fixed amount from interest rate steps for a balance, and computes
 * interest from a balance, rate, fixed amount and calculation basis on a date. Boolean flags
 * control how negative rates are treated.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IInterestCalculator
    {
        decimal CalculateInterest(decimal balance, decimal appliedRate, decimal fixedAmount, CalculationBasis basis, DateTime date, bool calcForNegativeRate);

        decimal CalculateAppliedRate(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance, DateTime date, FeeCalculationType calcType, bool markupOnlyForNegativeRates);

        decimal CalculateFixedAmount(IReadOnlyCollection<IInterestRateStep> rateSteps, decimal balance, FeeCalculationType calcType);
    }
}
