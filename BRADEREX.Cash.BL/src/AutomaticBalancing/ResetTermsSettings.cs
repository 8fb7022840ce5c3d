/*
 * Holds reset-related flags and an optional rounding unit; AutomaticBalancingService creates one
 * with default values.
 */
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public class ResetTermsSettings
    {
        public bool ResetBalances { get; set; }

        public Roundup? Roundup { get; set; }

        public bool ResetMinTransferAmount { get; set; }

        public bool SmallAmountsAlignment { get; set; }
    }
}
