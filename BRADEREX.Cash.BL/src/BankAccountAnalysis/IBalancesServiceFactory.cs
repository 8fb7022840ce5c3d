/*
 * Creates a balances service for a fixed set of entities, a date range, cash flow statuses and a
 * currency rate service.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IBalancesServiceFactory
    {
        IBalancesService Create(IReadOnlyCollection<MiroLin.BL.ISelectByEntity> entities, DateRange dateRange, ISet<CashFlowStatus> cashFlowStatuses, ICurrencyRateService currencyRateService);
    }
}
