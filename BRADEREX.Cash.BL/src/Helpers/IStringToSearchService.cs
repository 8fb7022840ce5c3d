/*
 * Contract for turning a bank transaction into its text to search.
 */
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Helpers
{
    public interface IStringToSearchService
    {
        string GetStringToSearch(BankTransaction bnkTrn);
    }
}
