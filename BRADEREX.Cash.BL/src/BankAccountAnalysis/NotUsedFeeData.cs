/*
 * Holds the inputs for an unused-fee calculation, read-only after construction. These are a date
 * range, an authorization limit, a fee rate, a calculation basis and a balance type.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tools;
using System;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class NotUsedFeeData
    {
        public DateRange DateRange { get; }
        public decimal AuthorizationLimit { get; }
        public decimal NotUsedFeeRate { get; }
        public CalculationBasis Basis { get; }
        public NotUsedFeeBalancesType NotUsedBaltype { get; }

        public NotUsedFeeData(DateRange dateRange, decimal authorizationLimit, decimal notUsedFeeRate, CalculationBasis basis, NotUsedFeeBalancesType notUsedBaltype)
        {
            // Only the limit is validated, and zero is accepted. A negative limit throws with its
            // invariant-culture text as the actual value. The rate is not range-checked.
            if (authorizationLimit < 0)
                throw new ArgumentOutOfRangeException(nameof(authorizationLimit), authorizationLimit.ToStringInvariant(), "Authorization Limit cannot be less than zero");
            DateRange = dateRange;
            AuthorizationLimit = authorizationLimit;
            NotUsedFeeRate = notUsedFeeRate;
            Basis = basis;
            NotUsedBaltype = notUsedBaltype;
        }
    }
}
