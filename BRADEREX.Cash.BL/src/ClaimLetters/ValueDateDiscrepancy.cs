/*
 * Holds value-date spreads in days, measured from the transaction date, plus signed string forms
 * for the letter text. BAVDS is the spread to the bank's value date and SXAVDS the spread to the
 * computed value date. VDD is BAVDS minus SXAVDS.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public class ValueDateDiscrepancy : IDiscrepancy
    {
        public int? SXAVDS { get; }
        /// <summary>
        /// A null SXAVDS formats as 0.
        /// </summary>
        public string FormattedSXAVDS => GetFormattedIntWithSign(SXAVDS.GetValueOrDefault());

        public int BAVDS { get; }
        public string FormattedBAVDS => GetFormattedIntWithSign(BAVDS);
        
        public int? VDD { get; }
        /// <summary>
        /// Drops the sign, so a VDD of -2 formats as 2.
        /// </summary>
        public string FormattedVDD => Math.Abs(VDD.GetValueOrDefault()).ToStringInvariant();

        public bool IsCommunicated => SXAVDS != null;
        /// <summary>
        /// With no VDD the discrepancy counts as appropriate.
        /// </summary>
        public bool IsAppropriate => VDD?.Equals(0) ?? true;

        /// <summary>
        /// Constructor with SXA valuedate
        /// </summary>
        public ValueDateDiscrepancy(DateTime valueDate, DateTime sxaValueDate, DateTime transactionDate)
        {
            // Uses the whole-days part of each span. For example, a transaction on day 0 with an
            // SXA value date on day 1 and a bank value date on day 3 gives SXAVDS 1, BAVDS 3 and
            // VDD 2, formatted as +1, +3 and 2.
            SXAVDS = (sxaValueDate - transactionDate).Days;
            BAVDS = (valueDate - transactionDate).Days;
            VDD = BAVDS - SXAVDS;
        }

        /// <summary>
        /// Constructor without SXA valuedate
        /// </summary>
        public ValueDateDiscrepancy(DateTime valueDate, DateTime transactionDate)
        {
            // SXAVDS and VDD stay null, so IsCommunicated is false and IsAppropriate is true.
            BAVDS = (valueDate - transactionDate).Days;
        }

        private static string GetFormattedIntWithSign(int value)
        {
            if (value > 0)
            {
                return "+" + value.ToStringInvariant();
            }
            if (value < 0)
            {
                return "-" + (-value).ToStringInvariant();
            }

            return "0";
        }
    }
}
