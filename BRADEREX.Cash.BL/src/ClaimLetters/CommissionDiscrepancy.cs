/*
 * Compares the commission setup from the bank transaction (BACS) with the one derived from
 * flow-code and commission-rule data (SXACS).
 */
namespace BRADEREX.Cash.BL.ClaimLetters
{
    public class CommissionDiscrepancy : IDiscrepancy
    {
        public CommissionSetup BACS { get; }
        public CommissionSetup SXACS { get; }

        /// <summary>
        /// Two NotCommunicated values also count as appropriate, but IsCommunicated is then false,
        /// so no letter is produced.
        /// </summary>
        public bool IsAppropriate => BACS == SXACS;
        public bool IsCommunicated => BACS != CommissionSetup.NotCommunicated && SXACS != CommissionSetup.NotCommunicated;

        public CommissionDiscrepancy(CommissionSetup BACS, CommissionSetup SXACS)
        {
            this.BACS = BACS;
            this.SXACS = SXACS;
        }
    }
}
