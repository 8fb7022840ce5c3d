/*
 * Pairs a commission with its computed value and the basis it was computed on. Construction
 * rejects a negative value, a negative basis or a null commission. The basis is formatted
 * according to the commission's fee type, and any other fee type throws ArgumentException.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class CommissionResult
    {
        public Commission Commission { get; }
        public decimal Value { get; }
        public decimal Basis { get; }

        public CommissionResult(decimal value, decimal basis, Commission commission)
        {
            // Zero is accepted for both value and basis; only negative amounts throw.
            if (value < decimal.Zero)
                throw new ArgumentOutOfRangeException(nameof(value));
            if (basis < decimal.Zero)
                throw new ArgumentOutOfRangeException(nameof(basis));

            Commission = commission ?? throw new ArgumentNullException(nameof(commission));
            Value = value;
            Basis = basis;
        }

        public string GetFormattedBasis(string format, IFormatProvider provider)
        {
            switch (Commission.Fees)
            {
                case CommissionFeeType.Number:
                    // Count-based commissions show the basis as a whole number in invariant format,
                    // truncated, so 12.9 shows as 12; format and provider are ignored.
                    return ((int)Basis).ToStringInvariant();
                case CommissionFeeType.Amount:
                    // Amount-based bases honour the caller's format and provider.
                    return Basis.ToString(format, provider);
                default:
                    throw new ArgumentException("Unknown commission fee type");
            }
        }
    }
}
