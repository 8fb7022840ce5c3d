/*
 * Builds balancing previews for the all-accounts mode, where a single pivot account absorbs the
 * negated total of every proposal. Both overloads follow the same order: fetch balances once for
 * all accounts over the date range, add the pivot's offsetting amount, then shift each account's
 * per-date balances by its proposal. The first returns a flat list of rows; the second splits the
 * same accounts into one group per entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    public class AllAccountsBalancingModelFactory : AutomaticBalancingWithImpactsModelFactory
    {
        public AllAccountsBalancingModelFactory(ISet<CashFlowStatus> statuses, BalTypeCashCf balType)
            : base(statuses, balType)
        {
        }

        public IEnumerable<AutomaticBalancingRowModel> CreateWithImpactsAllAccounts(
            IReadOnlyCollection<Account2Cash> accounts,
            Account2Cash pivotAccount,
            IReadOnlyDictionary<Account2Cash, decimal> proposals,
            DateTime fromDate,
            DateTime toDate)
        {
            var balances = this.GetBalances(accounts.Select(x => x.Id), fromDate, toDate);

            proposals = AutomaticBalancingWithImpactsModelFactory.AddPivotAmount(proposals, pivotAccount);

            // Accounts are used as passed, without Distinct, so a repeated account gives a
            // repeated row.
            return AutomaticBalancingWithImpactsModelFactory.CreateRowsWithImpacts(accounts, balances, proposals);
        }

        public IEnumerable<AutomaticBalancingGroupModel> CreateWithImpactsAllAccounts(
            IReadOnlyCollection<ISelectByEntity> entities,
            IReadOnlyCollection<Account2Cash> accounts,
            Account2Cash pivotAccount,
            IReadOnlyDictionary<Account2Cash, decimal> proposals,
            DateTime fromDate,
            DateTime toDate)
        {
            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            var list = new List<AutomaticBalancingGroupModel>();

            // Balances are fetched once for the whole account set, so each per-entity subset below
            // finds its entries in the same result.
            var balances = this.GetBalances(accounts.Select(x => x.Id), fromDate, toDate);

            proposals = AutomaticBalancingWithImpactsModelFactory.AddPivotAmount(proposals, pivotAccount);

            foreach (var entity in entities)
            {
                // An account matching several entities appears in each of their groups, and the
                // shared proposals give it the same shift in every group.
                var accs = accounts.FilterByEntity(entity).Distinct();
                var row = new AutomaticBalancingGroupModel
                {
                    Entity = entity,
                    RowModels = AutomaticBalancingWithImpactsModelFactory.CreateRowsWithImpacts(
                        accs,
                        balances,
                        proposals)
                };
                list.Add(row);
            }

            return list;
        }
    }
}
