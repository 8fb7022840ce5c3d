/*
 * String constants naming the commission and value date discrepancies and the three discrepancy
 * states: appropriate, not appropriate and not communicated.
 */
namespace BRADEREX.Cash.BL.Data
{
    public static class BankTrnConsts
    {
        public const string COMMISSION_DISCREPANCY = "commissionDiscrepancy";

        public const string VALUE_DATE_DISCREPANCY = "valueDateDiscrepancy";

        public const string DISCREPANCY_APPROPRIATE = "appropriate";
        public const string DISCREPANCY_NOT_APPROPRIATE = "notAppropriate";
        public const string DISCREPANCY_NOT_COMMUNICATED = "notCommunicated";
    }
}
