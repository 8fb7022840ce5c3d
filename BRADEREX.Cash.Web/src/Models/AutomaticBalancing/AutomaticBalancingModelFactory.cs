using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    /// <summary>
    /// Base of the balance row factories: loads the accounts' cash balances for every date of the period, by the
    /// filter's balance type and flow statuses.
    /// </summary>
    public class AutomaticBalancingModelFactory
    {
        protected IReadOnlyCollection<CashFlowStatus> Statuses { get; }

        protected BalTypeCashCf BalType { get; }

        public AutomaticBalancingModelFactory(IReadOnlyCollection<CashFlowStatus> statuses, BalTypeCashCf balType)
        {
            Statuses = statuses;
            BalType = balType;
        }

        public IEnumerable<AutomaticBalancingRowModel> Create<TEntity>(IReadOnlyCollection<Account2Cash> accounts, TEntity entity, DateTime fromDate, DateTime toDate)
        {
            return CreateRows(accounts, entity, GetBalances(accounts.Select(x => x.Id), fromDate, toDate));
        }

        protected IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> GetBalances(IEnumerable<long> accountIds, DateTime fromDate, DateTime toDate)
        {
            return IocContainer.Get<IAccountCfBalanceRepository>().GetBalancesForPeriod(BalType, accountIds, fromDate, toDate, Statuses, true);
        }

        /// <summary>
        /// The accounts' balances as they are, one row per account.
        /// </summary>
        protected virtual IEnumerable<AutomaticBalancingRowModel> CreateRows<TEntity>(
            IEnumerable<Account2Cash> accounts,
            TEntity entity,
            IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> balances)
        {
            return accounts.Distinct().Select(a => new AutomaticBalancingRowModel
            {
                Account = a.Master,
                BalancesByDates = balances[a.Id].ToDictionary(x => x.Key, y => y.Value.Balance)
            }).ToList();
        }
    }
}
