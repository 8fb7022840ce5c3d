/*
 * Returns a discrepancy of a chosen IDiscrepancy type for a bank transaction.
 */
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public interface IDiscrepancyProvider<TDiscrepancy>
        where TDiscrepancy : IDiscrepancy
    {
        TDiscrepancy GetDiscrepancy(BankTransaction bankTransaction);
    }
}
