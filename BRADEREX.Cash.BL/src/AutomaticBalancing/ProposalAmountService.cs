/*
 * Computes proposal amounts by reading balances for one date from the balance repository and
 * passing each balance, with a cash pooling term, to the proposal amount calculator. Terms come
 * from the term repository by account master or by entity, or else from a new default term. Before
 * every calculation, ResetTermSettings overwrites fields of the term in place. The per-entity
 * overload sums an entity's account balances and stores the result under that entity's pivot
 * account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public class ProposalAmountService : IProposalAmountService
    {
        private readonly IAutomaticCashPoolingTermRepository _autoCashPoolingTermRepo;
        private readonly IAccountCfBalanceRepository _balanceRepo;
        private readonly IProposalAmountCalculator _proposalAmountCalculator;

        /// <summary>
        /// Created by the constructor and read on every calculation; its flags decide which term
        /// fields ResetTerm overwrites.
        /// </summary>
        public ResetTermsSettings ResetTermSettings { get; }

        public ProposalAmountService(
            IAutomaticCashPoolingTermRepository autoCashPoolingTermRepo,
            IAccountCfBalanceRepository balanceRepo,
            IProposalAmountCalculator proposalAmountCalculator)
        {
            _autoCashPoolingTermRepo = autoCashPoolingTermRepo;
            _balanceRepo = balanceRepo;
            _proposalAmountCalculator = proposalAmountCalculator;

            ResetTermSettings = new ResetTermsSettings();
        }

        #region - IProposalAmountService -

        public IReadOnlyDictionary<Account2Cash, decimal> GetProposalAmounts(IReadOnlyCollection<Account2Cash> accounts, DateTime date, BalTypeCashCf balType, ISet<CashFlowStatus> statuses)
        {
            var result = new Dictionary<Account2Cash, decimal>();
            // Null or empty input returns an empty dictionary without touching either repository.
            if (accounts == null || accounts.Count == 0)
                return result;

            var balances = GetAccountBalances(accounts, date, balType, statuses);
            // Distinct drops repeated accounts so that Add cannot throw on a duplicate key, while
            // balances are still fetched once for the whole collection.
            foreach (var account in accounts.Distinct())
            {
                // The indexer throws KeyNotFoundException when the repository returned no balance
                // under this account's Id.
                var balance = balances[account.Id];
                var amount = GetProposalAmount(balance, account, date);

                result.Add(account, amount);
            }

            return result;
        }

        public IReadOnlyDictionary<Account2Cash, decimal> GetProposalAmounts<TEntity>(
            IReadOnlyCollection<TEntity> entities,
            IDictionary<string, Account2Cash> pivots,
            IReadOnlyCollection<Account2Cash> accountsForEntities,
            DateTime date,
            BalTypeCashCf balType,
            ISet<CashFlowStatus> statuses)
            where TEntity : class, ISelectByEntity
        {
            if (entities == null)
                throw new ArgumentNullException(nameof(entities));

            var result = new Dictionary<Account2Cash, decimal>();

            var balances = GetAccountBalances(accountsForEntities, date, balType, statuses);

            foreach (var entity in entities)
            {
                // TryGetValue leaves pivot null when the entity's name has no pivot, which skips
                // the entity; when several entities share a pivot, only the first one processed
                // contributes.
                pivots.TryGetValue(entity.Name, out var pivot);
                if ((pivot != null) && !result.ContainsKey(pivot))
                {
                    var accountsForEntitiesIds = accountsForEntities
                        .FilterByEntity(entity).Distinct().Select(x => x.Id);

                    // Sums the balances of the accounts that FilterByEntity assigns to this
                    // entity. For example, ids 5 and 7 with balances {5: 100, 7: -30, 9: 50} give
                    // 70. The Distinct/Select chain is deferred, so Contains enumerates it again
                    // for each balance entry.
                    var balance = balances
                        .Where(x => accountsForEntitiesIds.Contains(x.Key))
                        .Sum(x => x.Value);

                    var term = _autoCashPoolingTermRepo.GetByEntity(entity) ?? GetDefaultTerm();
                    var proposalAmount = GetProposalAmount(balance, term, date);

                    result.Add(pivot, proposalAmount);
                }
            }

            return result;
        }

        #endregion

        #region - Private methods -

        private IReadOnlyDictionary<long, decimal> GetAccountBalances(
            IEnumerable<Account2Cash> accounts,
            DateTime date,
            BalTypeCashCf balType,
            ISet<CashFlowStatus> statuses)
        {
            // Balances are requested by distinct master Id with the same from and to date, so each
            // key should carry exactly one period; Single throws InvalidOperationException when
            // there are none or several.
            var balances = _balanceRepo.GetBalancesForPeriod(
                    balType,
                    accounts.Select(x => x.Master.Id).Distinct(),
                    date,
                    date,
                    statuses.AsReadOnlyCollection(),
                    false)
                .ToDictionary(
                    x => x.Key,
                    x => x.Value.Single().Value.Balance);

            return balances;
        }

        private decimal GetProposalAmount(decimal balance, Account2Cash account, DateTime date)
        {
            // Terms are keyed by the account's master, and a missing term falls back to a fresh
            // default term.
            var term = _autoCashPoolingTermRepo.GetByAccount(account.Master) ?? GetDefaultTerm();
            return GetProposalAmount(balance, term, date);
        }

        private decimal GetProposalAmount(decimal balance, AutomaticCashPoolingTerm term, DateTime date)
        {
            // ResetTerm changes the term object itself, so a term returned by the repository keeps
            // the overridden values after this call.
            ResetTerm(term);
            return _proposalAmountCalculator.Calculate(balance, term, date);
        }

        /// <summary>
        /// The settings act independently. For example, ResetBalances true with Roundup 1000 sets
        /// both tolerances and the retained balance to 0 and Roundup to 1000, and leaves minimum
        /// transfer amounts and alignments unchanged.
        /// </summary>
        private void ResetTerm(AutomaticCashPoolingTerm term)
        {
            if (ResetTermSettings.ResetBalances)
            {
                term.CreditTolerance = 0;
                term.DebitTolerance = 0;
                term.BalanceToRetain = 0;
            }

            // Without a Roundup value, the term keeps its own rounding.
            if (ResetTermSettings.Roundup.HasValue)
            {
                term.Roundup = ResetTermSettings.Roundup.Value;
            }

            if (ResetTermSettings.ResetMinTransferAmount)
            {
                term.MinTrAmountDebit = 0;
                term.MinTrAmountCredit = 0;
            }

            if (ResetTermSettings.SmallAmountsAlignment)
            {
                term.AmountAlignmentDebit = 0;
                term.AmountAlignmentCredit = 0;
            }
        }

        private static AutomaticCashPoolingTerm GetDefaultTerm()
        {
            // A new instance per call keeps ResetTerm changes from carrying over between accounts
            // or entities.
            return new AutomaticCashPoolingTerm();
        }

        #endregion
    }
}
