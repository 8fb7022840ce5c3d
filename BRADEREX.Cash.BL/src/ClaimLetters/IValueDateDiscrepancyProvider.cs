/*
 * Adds a value date discrepancy lookup from account id, btcId, transaction date and value date.
 */
using System;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public interface IValueDateDiscrepancyProvider : IDiscrepancyProvider<ValueDateDiscrepancy>
    {
        ValueDateDiscrepancy GetDiscrepancy(long accountId, short btcId, DateTime transactionDate, DateTime valueDate);
    }
}
