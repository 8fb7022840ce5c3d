/*
 * Holds the TRANSACTION_STATUS_EDIT context key as a compile-time string constant.
 */
namespace BRADEREX.Cash.BL.Data.Payment
{
    public static class PaymentContext
    {
        public const string TRANSACTION_STATUS_EDIT = "TransactionStatusEdit";
    }
}
