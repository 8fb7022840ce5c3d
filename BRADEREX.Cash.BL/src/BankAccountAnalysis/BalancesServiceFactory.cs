/*
 * Builds IBalancesService instances from three repositories that are injected once, so callers
 * only supply the per-call entities, date range, cash flow statuses and currency rate service.
 */
using System.Collections.Generic;

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BalancesServiceFactory : IBalancesServiceFactory
    {
        private readonly IAccountCfBalanceRepository _balanceRepo;
        private readonly IRepository<CashFlow, long> _cashFlowRepo;
        private readonly IAccount2CashRepository _accRepo;

        public BalancesServiceFactory(
            IAccountCfBalanceRepository balanceRepo,
            IRepository<CashFlow, long> cashFlowRepo,
            IAccount2CashRepository accRepo
        )
        {
            _balanceRepo = balanceRepo;
            _cashFlowRepo = cashFlowRepo;
            _accRepo = accRepo;
        }

        public IBalancesService Create(
            IReadOnlyCollection<ISelectByEntity> entities,
            DateRange dateRange,
            ISet<CashFlowStatus> cashFlowStatuses,
            ICurrencyRateService currencyRateService
        )
        {
            // Accounts for the given entities are fetched through the account repository at
            // creation time and passed to BalancesService. The statuses go in after conversion
            // with AsReadOnlyCollection, and the balance and cash flow repositories are passed on
            // unchanged.
            return new BalancesService(_accRepo.GetByEntities(entities), dateRange, cashFlowStatuses.AsReadOnlyCollection(), _balanceRepo, _cashFlowRepo, currencyRateService);
        }
    }
}
