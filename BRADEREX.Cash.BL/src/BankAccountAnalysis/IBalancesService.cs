/*
 * Supplies balances per date for entities within an analysis interval. It offers plain, totalized,
 * reworking, anticipation and reworking-anticipation variants. Two further methods take an
 * existing date-to-balance map and return it with reworking cash flows excluded for a given RBI
 * range.
 */
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IBalancesService
    {
        DateRange AnalysisInterval { get; }

        IDictionary<System.DateTime, decimal> GetBalances(ISelectByEntity entity, BalanceSettings balSettings);

        IDictionary<System.DateTime, decimal> GetTotalizedBalances(BalanceSettings balSettings);

        IDictionary<System.DateTime, decimal> GetReworkingBalances(ISelectByEntity entity, DateRange RBI);

        IDictionary<System.DateTime, decimal> GetReworkingAnticipationBalances(ISelectByEntity entity, DateRange RBI);

        IDictionary<System.DateTime, decimal> GetAnticipationBalances(ISelectByEntity entity);

        IDictionary<System.DateTime, decimal> ExcludeReworkingCashFlows(IDictionary<System.DateTime, decimal> balanceResults, ISelectByEntity entity, DateRange RBI);

        IDictionary<System.DateTime, decimal> ExcludeReworkingCashFlowsForRA(IDictionary<System.DateTime, decimal> balanceResults, ISelectByEntity entity, DateRange RBI);
    }
}
