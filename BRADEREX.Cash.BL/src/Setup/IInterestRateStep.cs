/*
 * Extends a decimal step with a ceiling by adding a fixed amount, a markup percentage, an index
 * rate and the rate's index part.
 */
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup;

public interface IInterestRateStep:IStepWithCeiling<decimal>
{
    decimal FixedAmount { get; set; }
    decimal MarkupPercentage { get; set; }
    IndexRate IndexRate { get; set; }
    decimal RateIndexPart { get; set; }
}
