/*
 * Ties a term transaction to a setup type that is built over the same transaction and payment
 * types, so generic code reaches the setup strongly typed.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Transactions.Term
{
    public interface ITermTransaction<TTrn, TSetup, TPayment> : ITermTransaction
        where TTrn : class, ITermTransaction<TTrn, TSetup, TPayment>
        where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
    {
        /// <summary>
        /// The new() constraint on TSetup lets generic code create a blank setup before assigning
        /// it here.
        /// </summary>
        TSetup Setup { get; set; }
    }
}
