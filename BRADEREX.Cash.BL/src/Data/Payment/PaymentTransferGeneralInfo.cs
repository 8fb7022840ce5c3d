/*
 * Binds the generic transaction general info and its validator to CashTransactionType for payment
 * transfers, and adds no members or rules of its own.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>Type, number and description of a payment transfer.</summary>
    [DisplayEntityName("TransactionGeneralInfo", typeof(SR))]
    public class PaymentTransferGeneralInfo : TransactionGeneralInfo<CashTransactionType>
    {
    }

    public class PaymentTransferGeneralInfoValidator : TransactionGeneralInfoValidator<PaymentTransferGeneralInfo, CashTransactionType>
    {
    }
}
