/*
 * Declares a cash data loader that also returns actual and forecast grid data for one code across
 * a set of cash accounts.
 */
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.ActualForecastBalances
{
    public interface IAFFlowFlowCashDataLoader : ICashDataLoader
    {
        CashGridDataItem GetActualsByCodeAndAccs(string code, IEnumerable<Account2Cash> accs);
        CashGridDataItem GetForecastsByCodeAndAccs(string code, IEnumerable<Account2Cash> accs);
    }
}
