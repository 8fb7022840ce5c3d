/*
 * Shared base for the factories that preview proposed transfers: it turns fetched balances into
 * per-date rows and shifts them by each account's proposed amount. Callers first complete the
 * proposals with AddPivotAmount, then pass them with the balances to CreateRowsWithImpacts, which
 * calls GetImpactedBalances for each account that has a proposal. None of the helpers modify their
 * input dictionaries.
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
    public class AutomaticBalancingWithImpactsModelFactory : AutomaticBalancingModelFactory
    {
        public AutomaticBalancingWithImpactsModelFactory(ISet<CashFlowStatus> statuses, BalTypeCashCf balType)
            : base(statuses.AsReadOnlyCollection(), balType)
        {
        }

        protected static Dictionary<DateTime, decimal> GetImpactedBalances(
            IDictionary<DateTime, decimal> balances,
            decimal proposal)
        {
            if (balances == null)
            {
                throw new ArgumentNullException("balances");
            }

            var dictionary = new Dictionary<DateTime, decimal>();

            foreach (var kvp in balances)
            {
                // The same amount shifts every date, e.g. balances {d1: 500, d2: 450} with
                // proposal -70 give {d1: 430, d2: 380}; an empty input gives an empty result.
                dictionary[kvp.Key] = kvp.Value + proposal;
            }

            return dictionary;
        }

        protected static IReadOnlyDictionary<Account2Cash, decimal> AddPivotAmount(
            IReadOnlyDictionary<Account2Cash, decimal> proposals,
            Account2Cash pivotAccount)
        {
            if (proposals == null)
            {
                throw new ArgumentNullException("proposals");
            }

            // The pivot gets the negated sum so that all proposals net to zero: A 100 and B -30
            // sum to 70, so the pivot is assigned -70.
            var pivotAmount = -proposals.Sum(x => x.Value);

            // If the pivot already has a proposal, no offset is added and the same instance is
            // returned, so it may still be the caller's own dictionary.
            if (proposals.ContainsKey(pivotAccount))
            {
                return proposals;
            }

            // A copy is made so the caller's dictionary is left unchanged; the capacity leaves
            // room for the pivot entry.
            var clonedDictionary = new Dictionary<Account2Cash, decimal>(proposals.Count + 1);
            foreach (var proposal in proposals)
            {
                clonedDictionary.Add(proposal.Key, proposal.Value);
            }

            clonedDictionary.Add(pivotAccount, pivotAmount);

            return clonedDictionary;
        }

        protected static IEnumerable<AutomaticBalancingRowModel> CreateRowsWithImpacts(
            IEnumerable<Account2Cash> accounts,
            IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> balances,
            IReadOnlyDictionary<Account2Cash, decimal> proposals)
        {
            if (accounts == null)
            {
                throw new ArgumentNullException("accounts");
            }

            if (balances == null)
            {
                throw new ArgumentNullException("balances");
            }

            if (proposals == null)
            {
                throw new ArgumentNullException("proposals");
            }

            var rows = new List<AutomaticBalancingRowModel>();

            foreach (var account in accounts)
            {
                var row = new AutomaticBalancingRowModel
                {
                    Account = account.Master
                };

                var dates = balances[account.Id].ToDictionary(x => x.Key, y => y.Value.Balance);

                // Accounts without a proposal keep their fetched balances unchanged.
                if (proposals.ContainsKey(account))
                {
                    dates = AutomaticBalancingWithImpactsModelFactory.GetImpactedBalances(dates, proposals[account]);
                }

                row.BalancesByDates = dates;

                rows.Add(row);
            }

            return rows;
        }
    }
}
