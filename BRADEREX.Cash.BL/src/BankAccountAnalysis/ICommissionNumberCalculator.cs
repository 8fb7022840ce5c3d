/*
 * Computes a commission for a count from sets of fixed and unit fee steps.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface ICommissionNumberCalculator
    {
        decimal Calculate(ISet<FixedStep> feeFixed, ISet<UnitStep> feeUnit, int number);
    }
}
