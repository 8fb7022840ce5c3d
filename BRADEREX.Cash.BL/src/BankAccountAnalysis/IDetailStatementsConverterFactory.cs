/*
 * Creates a detailed statements converter bound to cash flow statuses and currency settings.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IDetailStatementsConverterFactory
    {
        IDetailStatementsConverter Create(ISet<CashFlowStatus> statuses, CurrencySettings settings);
    }
}
