/*
 * Builds the row models for one bank accounts pool. Each row holds an account's plain balance per
 * date, and the pool's pivot account is flagged; unlike the impacts factories, no proposed amounts
 * are applied. It receives balances already keyed by account id and keeps only each entry's
 * Balance value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    public class AccountsPoolModelFactory : AutomaticBalancingModelFactory
    {
        public AccountsPoolModelFactory(ISet<CashFlowStatus> statuses, BalTypeCashCf balType)
            : base(statuses.AsReadOnlyCollection(), balType)
        {
        }

        protected override IEnumerable<AutomaticBalancingRowModel> CreateRows<TEntity>(
            IEnumerable<Account2Cash> accounts,
            TEntity entity,
            IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> balances)
        {
            if (accounts == null)
            {
                throw new ArgumentNullException("accounts");
            }

            if (balances == null)
            {
                throw new ArgumentNullException("balances");
            }

            var pool = entity as BankAccountsPool;
            if (pool == null)
            {
                // The entity parameter is generic, so any type other than BankAccountsPool is
                // rejected here instead of failing later at PivotAccount.
                throw new ArgumentException("Wrong type", "entity");
            }

            var rows = new List<AutomaticBalancingRowModel>();
            foreach (var account in accounts.Distinct())
            {
                var row = new AutomaticBalancingRowModel
                {
                    Account = account.Master
                };

                // The pivot is matched by Id, not by reference.
                if (account.Id == pool.PivotAccount.Id)
                {
                    row.IsPivot = true;
                }

                // Every account must have an entry in balances, because the indexer is used
                // without a check.
                row.BalancesByDates = balances[account.Id].ToDictionary(x => x.Key, y => y.Value.Balance);

                rows.Add(row);
            }

            return rows;
        }
    }
}
