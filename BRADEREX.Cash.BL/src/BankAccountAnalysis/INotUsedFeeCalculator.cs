/*
 * Computes a fee from balances per date and fee data for the date range.
 */
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface INotUsedFeeCalculator
    {
        decimal Calculate(IDictionary<DateTime, decimal> balances, IEnumerable<NotUsedFeeData> feeDataForDateRange);
    }
}
