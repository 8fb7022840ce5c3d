/*
 * Tree comparer for IntercoPayment that adds nothing to BaseTransactionTreeComparer beyond fixing
 * its six type arguments.
 */
using MiroLin.Tech.BL.EntityTree;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentTreeComparer : BaseTransactionTreeComparer<IntercoPayment, TransactionGeneralInfo<CashTransactionType>, IntercoPaymentParticipants, IntercoPaymentProperties,
            TransactionAdditionalInfo, CashTransactionType>
    {
    }
}
