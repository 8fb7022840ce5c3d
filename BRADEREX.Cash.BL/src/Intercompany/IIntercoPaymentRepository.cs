/*
 * Declares the interco payment repository, adding payment initialization and creation of a payment
 * from a transaction type, route, currency, amount and virtual accounts.
 */
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Intercompany
{
    public interface IIntercoPaymentRepository:IRepositoryExtended<IntercoPayment,long>
    {
        void InitPayment(IntercoPayment payment);
        IntercoPayment CreatePayment(CashTransactionType type,string route,Currency ccy,decimal amount,string[] virtualAccs);
    }
}
