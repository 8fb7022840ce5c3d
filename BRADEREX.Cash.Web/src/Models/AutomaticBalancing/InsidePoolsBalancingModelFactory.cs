/*
 * Builds per-entity previews for balancing inside each pool, where every entity has its own pivot,
 * looked up by entity name, and its own proposals. Entities are processed in order, and each
 * processed proposal is recorded in a running map, so a later entity that contains the same
 * account, matched by Id, shows that earlier amount too. Balances are fetched once for all
 * accounts, and each group's rows come from CreateRowsWithImpacts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    public class InsidePoolsBalancingModelFactory : AutomaticBalancingWithImpactsModelFactory
    {
        public InsidePoolsBalancingModelFactory(ISet<CashFlowStatus> statuses, BalTypeCashCf balType)
            : base(statuses, balType)
        {
        }

        public IEnumerable<AutomaticBalancingGroupModel> CreateWithImpactsInsidePools(
            IReadOnlyCollection<ISelectByEntity> entities,
            IDictionary<string, Account2Cash> pivotAccounts,
            IReadOnlyCollection<Account2Cash> accounts,
            IDictionary<ISelectByEntity, IReadOnlyDictionary<Account2Cash, decimal>> proposalsByEntitties,
            DateTime fromDate,
            DateTime toDate)
        {
            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            if (proposalsByEntitties == null)
            {
                throw new ArgumentNullException("proposalsByEntitties");
            }

            var list = new List<AutomaticBalancingGroupModel>();

            var balances = this.GetBalances(accounts.Select(x => x.Id), fromDate, toDate);

            var dateSumProposal = new Dictionary<Account2Cash, decimal>();

            foreach (var entity in entities)
            {
                var accs = accounts.FilterByEntity(entity).Distinct();
                // A name with no entry leaves pivotAccount null, which sends the entity to the
                // empty-proposals branch.
                pivotAccounts.TryGetValue(entity.Name, out var pivotAccount);

                IReadOnlyDictionary<Account2Cash, decimal> proposals;
                // Offsetting is applied only when the entity has a pivot and at least one
                // proposal; otherwise the group starts with no proposals, though its accounts can
                // still pick up earlier amounts below.
                if (pivotAccount != null && proposalsByEntitties.TryGetValue(entity, out proposals) && proposals.Count > 0)
                {
                    proposals = AutomaticBalancingWithImpactsModelFactory.AddPivotAmount(proposals, pivotAccount);
                }
                else
                {
                    proposals = new Dictionary<Account2Cash, decimal>(0);
                }

                foreach (var p in proposals)
                {
                    // The first amount recorded for an account wins and later entities never
                    // overwrite it, so entity order decides which value carries over.
                    if (!dateSumProposal.ContainsKey(p.Key))
                    {
                        dateSumProposal.Add(p.Key, p.Value);
                    }
                }

                foreach (var account in accs)
                {
                    // The running map is searched by Id, so a proposal recorded under a different
                    // Account2Cash instance with the same Id is still found.
                    var accountProposal = dateSumProposal.FirstOrDefault(x => x.Key.Id == account.Id);

                    if (accountProposal.Key != null)
                    {
                        var anyProposal = proposals.Any(x => x.Key.Id == account.Id);

                        // An account that already has an amount in this entity's proposals keeps
                        // it; only accounts without one get the carried-over value, e.g. one
                        // pool's pivot offset reappearing in a later pool that also lists that
                        // account.
                        if (!anyProposal)
                        {
                            // need to clone the dictionary because addition it will be change original
                            var cloneProposal = new Dictionary<Account2Cash, decimal>();
                            foreach (var p in proposals)
                            {
                                cloneProposal.Add(p.Key, p.Value);
                            }

                            cloneProposal.Add(accountProposal.Key, accountProposal.Value);

                            proposals = cloneProposal;
                        }
                    }
                }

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
