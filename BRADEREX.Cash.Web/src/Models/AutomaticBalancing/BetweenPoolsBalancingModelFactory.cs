/*
 * Builds per-entity balancing previews for moves between pools, where one super-pivot account
 * offsets the total of all proposals. Balances are fetched once for all accounts, and every entity
 * group shares the same completed proposals, so each group only selects its own accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    public class BetweenPoolsBalancingModelFactory : AutomaticBalancingWithImpactsModelFactory
    {
        public BetweenPoolsBalancingModelFactory(ISet<CashFlowStatus> statuses, BalTypeCashCf balType)
            : base(statuses, balType)
        {
        }

        public IEnumerable<AutomaticBalancingGroupModel> CreateWithImpactsBetweenPools(
            IReadOnlyCollection<ISelectByEntity> entities,
            Account2Cash superPivot,
            IReadOnlyCollection<Account2Cash> accounts,
            IReadOnlyDictionary<Account2Cash, decimal> proposals,
            DateTime fromDate,
            DateTime toDate)
        {
            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            var list = new List<AutomaticBalancingGroupModel>();

            var balances = this.GetBalances(accounts.Select(x => x.Id), fromDate, toDate);

            // The super-pivot gets the negated sum of every proposal across all pools, e.g.
            // proposals totalling 250 give it -250.
            proposals = AutomaticBalancingWithImpactsModelFactory.AddPivotAmount(proposals, superPivot);

            foreach (var entity in entities)
            {
                // Distinct removes repeated accounts within one group; an account matching several
                // entities still shows in each group with the same shift.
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
