/*
 * Maps IntercoPayment with the same six type arguments as the entity, and passes "INTC_PAY" to the
 * base mapping constructor.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentNHibMap : BaseTransactionNHibMap<IntercoPayment, TransactionGeneralInfo<CashTransactionType>, IntercoPaymentParticipants, IntercoPaymentProperties,
            TransactionAdditionalInfo, CashTransactionType>
    {
        public IntercoPaymentNHibMap() : base("INTC_PAY") { }
    }
}
