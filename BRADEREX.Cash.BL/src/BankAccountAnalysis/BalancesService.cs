/*
 * Builds daily balance series for a fixed set of cash accounts over an analysis interval,
 * converting each account's balance to the report currency and summing them by date. The
 * constructor loads the value-flow balances for every account once. Cash flows whose transaction
 * date is later than their value date are loaded lazily on first use, as are per-account future
 * lookups of the latest value date beyond the interval. Public methods first narrow the accounts
 * by entity, then either reuse the preloaded balances or query the repository for another range.
 * The series is then passed through exclusion, inclusion or averaging steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using NHibernate;
using NHibernate.Linq;
using Currency = BRADEREX.GeneralSetup.BL.Currency;
using BL = MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    /// <summary>
    /// Holds per-analysis state: the account list, its interval and statuses, and caches built from
    /// them, so one instance serves one analysis run.
    /// </summary>
    public class BalancesService : IBalancesService
    {
        private readonly IEnumerable<Account2Cash> _accounts;
        private readonly IReadOnlyCollection<CashFlowStatus> _cashFlowStatuses;
        /// <summary>
        /// Every balance query in this class uses this fixed type, both in the constructor and in
        /// later range queries.
        /// </summary>
        private readonly BalTypeCashCf _balanceType = BalTypeCashCf.ValueFlow;
        /// <summary>
        /// A deferred LINQ query over _accounts, so each Contains or foreach re-enumerates the
        /// account list rather than a stored copy.
        /// </summary>
        private readonly IEnumerable<long> _accountIds;
        /// <summary>
        /// ToDictionary throws on duplicate account Ids. The conversion step looks up each
        /// balance's AccId here, so a balance for an account outside _accounts would throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<long, Currency> _ccyByAccIds;
        private readonly ICurrencyRateService _currencyRateService;
        private readonly IRepository<CashFlow, long> _cashFlowRepo;
        private readonly IAccountCfBalanceRepository _balanceRepo;
        /// <summary>
        /// Keyed by account id, then by date; covers only AnalysisInterval and is filled once in
        /// the constructor.
        /// </summary>
        private readonly IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> _preparedBalanceResults;
        private readonly Lazy<IList<CashFlow>> _cashFlowsForReworking;
        /// <summary>
        /// Futures per account id; their queries run only when a Value is first read.
        /// </summary>
        private readonly Lazy<Dictionary<long, IFutureValue<DateTime?>>> _anticipationInterestIntervalEndDates;

        public DateRange AnalysisInterval { get; }

        private IList<CashFlow> CashFlowsForReworking => _cashFlowsForReworking.Value;
        private Dictionary<long, IFutureValue<DateTime?>> AnticipationInterestIntervalEndDates => _anticipationInterestIntervalEndDates.Value;

        /// <summary>
        /// Field order matters: _accountIds must be assigned before PrepareBalances, which reads
        /// it. The two Lazy fields keep the cash-flow queries out of construction until a method
        /// first needs them.
        /// </summary>
        public BalancesService(
            IReadOnlyCollection<Account2Cash> accounts,
            DateRange analysisInterval,
            IReadOnlyCollection<CashFlowStatus> cashFlowStatuses,
            IAccountCfBalanceRepository balanceRepo,
            IRepository<CashFlow, long> cashFlowRepo,
            ICurrencyRateService currencyRateService)
        {
            _accounts = accounts;
            AnalysisInterval = analysisInterval;
            _cashFlowStatuses = cashFlowStatuses;
            _balanceRepo = balanceRepo;
            _cashFlowRepo = cashFlowRepo;
            _currencyRateService = currencyRateService;

            _accountIds = _accounts.Select(x => x.Id);
            _ccyByAccIds = _accounts.ToDictionary(x => x.Id, y => y.Master.Currency);
            _preparedBalanceResults = PrepareBalances();
            _cashFlowsForReworking = new Lazy<IList<CashFlow>>(PrepareCashFlowsForReworking);
            _anticipationInterestIntervalEndDates = new Lazy<Dictionary<long, IFutureValue<DateTime?>>>(PrepareAnticipationInterestIntervalEndDates);
        }

        /// <summary>
        /// Selects the entity's accounts and sums their preloaded balances. It then applies the
        /// availability type before the calculation type, so any averaging works on the
        /// already-adjusted values. Null arguments throw ArgumentNullException.
        /// </summary>
        public IDictionary<DateTime, decimal> GetBalances(ISelectByEntity entity, BalanceSettings balSettings)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            if (balSettings == null)
                throw new ArgumentNullException(nameof(balSettings));

            var accIds = GetAccountIds(entity);
            IDictionary<DateTime, decimal> res = GetBalances(accIds);
            res = ApplyAvailableBalancesType(res, accIds, balSettings.AvailableBalancesType);
            res = ApplyBalancesCalculationType(res, balSettings.BalancesCalculationType);
            return res;
        }

        /// <summary>
        /// Same pipeline as the entity overload, but over every account given to the constructor.
        /// </summary>
        public IDictionary<DateTime, decimal> GetTotalizedBalances(BalanceSettings balSettings)
        {
            if (balSettings == null)
                throw new ArgumentNullException(nameof(balSettings));

            IDictionary<DateTime, decimal> res = GetBalances(_accountIds);
            res = ApplyAvailableBalancesType(res, _accountIds, balSettings.AvailableBalancesType);
            res = ApplyBalancesCalculationType(res, balSettings.BalancesCalculationType);
            return res;
        }

        /// <summary>
        /// Queries balances from the earliest affected value date to RBI.End rather than using the
        /// preloaded interval. Example: RBI Jan 1 to Jan 31 with backdated flows valued Jan 10 and
        /// Jan 20 gives Jan 10 to Jan 31. Returns an empty dictionary when no such flow exists.
        /// </summary>
        public IDictionary<DateTime, decimal> GetReworkingBalances(ISelectByEntity entity, DateRange RBI)
        {
            IReadOnlyCollection<long> accountIds = GetAccountIds(entity);

            DateRange? interestInterval = GetReworkingInterestInterval(accountIds, RBI);

            if (interestInterval == null)
                return new Dictionary<DateTime, decimal>();

            // Only backdated flows booked after the analysis end are removed here; those booked
            // inside the interval are what define the interest interval above.
            List<CashFlow> cashFlowsForExclusion = CashFlowsForReworking.Where(x => accountIds.Contains(x.Account.Id) && x.TrnDate > AnalysisInterval.End).ToList();

            return GetBalances(accountIds, interestInterval.Value).Exclude(cashFlowsForExclusion);
        }

        /// <summary>
        /// The range runs from AnalysisInterval.Start to the latest value date of flows booked in
        /// RBI but valued after RBI.End. It is empty when there are none.
        /// </summary>
        public IDictionary<DateTime, decimal> GetReworkingAnticipationBalances(ISelectByEntity entity, DateRange RBI)
        {
            IReadOnlyCollection<long> accountIds = GetAccountIds(entity);

            DateRange? interestInterval = GetReworkingAnticipationInterestInterval(accountIds, RBI);

            if (interestInterval == null)
                return new Dictionary<DateTime, decimal>();

            List<CashFlow> cashFlowsForExclusion = CashFlowsForReworking.Where(x => accountIds.Contains(x.Account.Id) && x.TrnDate > AnalysisInterval.End).ToList();

            return GetBalances(accountIds, interestInterval.Value).Exclude(cashFlowsForExclusion);
        }

        /// <summary>
        /// The range starts the day after the analysis end and ends at the latest future value date
        /// among the selected accounts. Without such a date the result is a new empty dictionary.
        /// </summary>
        public IDictionary<DateTime, decimal> GetAnticipationBalances(ISelectByEntity entity)
        {
            IReadOnlyCollection<long> accountIds = GetAccountIds(entity);
            DateRange? anticipationInterest = GetAnticipationInterstInterval(accountIds);

            if (anticipationInterest.HasValue)
            {
                return GetBankBalances(accountIds, anticipationInterest.Value);
            }

            IDictionary<DateTime, decimal> anticipationBalances = new Dictionary<DateTime, decimal>();

            return anticipationBalances;
        }

        /// <summary>
        /// An empty input is returned as the same instance. Otherwise only backdated flows booked
        /// by the analysis end with a value date inside RBI are passed to Exclude.
        /// </summary>
        public IDictionary<DateTime, decimal> ExcludeReworkingCashFlows(IDictionary<DateTime, decimal> balanceResults, ISelectByEntity entity, DateRange RBI)
        {
            if (balanceResults == null)
                throw new ArgumentNullException(nameof(balanceResults));

            if (balanceResults.Count == 0)
                return balanceResults;

            IReadOnlyCollection<long> accountIds = GetAccountIds(entity);

            List<CashFlow> cashFlowsForExclusion = CashFlowsForReworking.Where(x => accountIds.Contains(x.Account.Id)
                                                                                    && x.TrnDate <= AnalysisInterval.End
                                                                                    && x.ValueDate >= RBI.Start
                                                                                    && x.ValueDate <= RBI.End).ToList();

            return balanceResults.Exclude(cashFlowsForExclusion);
        }

        /// <summary>
        /// Produces a flat series and then adds anticipation flows. After the reworking exclusion,
        /// every date is given the value of the first entry in enumeration order. The flows booked
        /// in RBI with value dates after RBI.End are then passed to Include.
        /// </summary>
        public IDictionary<DateTime, decimal> ExcludeReworkingCashFlowsForRA(IDictionary<DateTime, decimal> balanceResults, ISelectByEntity entity, DateRange RBI)
        {
            if (balanceResults == null)
                throw new ArgumentNullException(nameof(balanceResults));

            if (balanceResults.Count == 0)
                return balanceResults;

            IReadOnlyCollection<long> accountIds = GetAccountIds(entity);

            Dictionary<DateTime, decimal> Result = new Dictionary<DateTime, decimal>();

            balanceResults = ExcludeReworkingCashFlows(balanceResults, entity, RBI);
            // A fresh repository query each call; these flows are not cached like the reworking
            // ones.
            IReadOnlyCollection<CashFlow> cashFlowsForInclusion = GetReworkingAnticipationCashFlows(accountIds, RBI);
            decimal lastValue = balanceResults.First().Value;
            foreach (KeyValuePair<DateTime, decimal> item in balanceResults)
            {
                Result.Add(item.Key, lastValue);
            }

            return Result.Include(cashFlowsForInclusion);
        }

        /// <summary>
        /// Standard leaves the series unchanged. Bank removes backdated flows booked after the
        /// analysis end. Any other value throws ArgumentException.
        /// </summary>
        private IDictionary<DateTime, decimal> ApplyAvailableBalancesType(IDictionary<DateTime, decimal> balanceResults, IEnumerable<long> accountIds, AvailableBalances avlblBal)
        {
            switch (avlblBal)
            {
                case AvailableBalances.Standard:
                    return balanceResults;
                case AvailableBalances.Bank:
                    return ExcludeReworkingBalanceCashFlows(balanceResults, accountIds);
                default:
                    throw new ArgumentException("Unknown available balances type");
            }
        }

        /// <summary>
        /// Daily returns the series unchanged; the two averaging modes build new dictionaries.
        /// Unknown values throw ArgumentException.
        /// </summary>
        private static IDictionary<DateTime, decimal> ApplyBalancesCalculationType(IDictionary<DateTime, decimal> balanceResults, CalculateBalances calcBal)
        {
            switch (calcBal)
            {
                case CalculateBalances.AvrgOfNmbr:
                    return CalculateByAverageOfNumbers(balanceResults);
                case CalculateBalances.BalAvrg:
                    return CalculateByBalanceAverage(balanceResults);
                case CalculateBalances.Daily:
                    return balanceResults;
                default:
                    throw new ArgumentException("Unknown balances calculation type");
            }
        }

        /// <summary>
        /// Shared by the Bank availability mode and GetBankBalances, so both drop the same set:
        /// backdated flows of these accounts booked after AnalysisInterval.End.
        /// </summary>
        private IDictionary<DateTime, decimal> ExcludeReworkingBalanceCashFlows(IDictionary<DateTime, decimal> balanceResults, IEnumerable<long> accountIds)
        {
            List<CashFlow> cashFlowsForExclusion = CashFlowsForReworking.Where(x => accountIds.Contains(x.Account.Id) && x.TrnDate > AnalysisInterval.End).ToList();
            return balanceResults.Exclude(cashFlowsForExclusion);
        }

        /// <summary>
        /// Averages non-negative and negative balances separately and gives each date the average
        /// of its own sign group. Example: 10, 20 and -6 become 15, 15 and -6, and zero counts with
        /// the non-negatives. A group's average is only written for dates in that group, so its
        /// counter is at least one when divided by.
        /// </summary>
        private static IDictionary<DateTime, decimal> CalculateByAverageOfNumbers(IDictionary<DateTime, decimal> balanceResults)
        {
            var result = new Dictionary<DateTime, decimal>();
            decimal debetSum = 0;
            int debetCounter = 0;
            decimal creditSum = 0;
            int creditCounter = 0;
            decimal item;

            foreach (var keyValuePair in balanceResults)
            {
                item = keyValuePair.Value;

                if (item >= 0)
                {
                    debetSum += item;
                    ++debetCounter;
                }
                else if (item < 0)
                {
                    creditSum += item;
                    ++creditCounter;
                }
            }
            // Second pass: the sums are complete only after the first loop, so replacement values
            // cannot be written while counting.
            foreach (var keyValuePair in balanceResults)
            {
                item = keyValuePair.Value;

                if (item >= 0)
                {
                    result.Add(keyValuePair.Key, debetSum / debetCounter);
                }
                else if (item < 0)
                {
                    result.Add(keyValuePair.Key, creditSum / creditCounter);
                }
            }
            return result;
        }

        private static IDictionary<DateTime, decimal> CalculateByBalanceAverage(IDictionary<DateTime, decimal> balanceResults)
        {
            // The Count guard on the next statement is needed because Enumerable.Average throws on
            // an empty sequence.
            var result = new Dictionary<DateTime, decimal>();
            // Every date gets the plain mean. For example, 10, 20 and -6 all become 8. An empty
            // series gives an empty result.
            decimal BalAvrge = balanceResults.Count == 0 ? 0 : balanceResults.Average(x => x.Value);

            foreach (var keyValuePair in balanceResults)
            {
                result.Add(keyValuePair.Key, BalAvrge);
            }
            return result;
        }

        /// <summary>
        /// Looks for backdated flows with a value date inside RBI that were booked within the
        /// analysis interval. Min over nullable dates returns null for an empty sequence, which the
        /// caller treats as no interval.
        /// </summary>
        private DateRange? GetReworkingInterestInterval(IEnumerable<long> accountIds, DateRange RBI)
        {
            DateTime? earliestValueDate = CashFlowsForReworking.Where(x => accountIds.Contains(x.Account.Id)
                                                                           && x.ValueDate >= RBI.Start
                                                                           && x.ValueDate <= RBI.End
                                                                           && x.TrnDate >= AnalysisInterval.Start
                                                                           && x.TrnDate <= AnalysisInterval.End).Min(x => (DateTime?)x.ValueDate);

            return earliestValueDate == null ? (DateRange?)null : new DateRange(earliestValueDate, RBI.End);
        }

        /// <summary>
        /// Max over nullable dates yields null when no anticipation flow exists, and then no range
        /// is built.
        /// </summary>
        private DateRange? GetReworkingAnticipationInterestInterval(IEnumerable<long> accountIds, DateRange RBI)
        {
            DateTime? latestValueDate = GetReworkingAnticipationCashFlows(accountIds, RBI)
                .Max(x => (DateTime?)x.ValueDate);

            return latestValueDate == null ? (DateRange?)null : new DateRange(AnalysisInterval.Start, latestValueDate);
        }

        private IReadOnlyCollection<CashFlow> GetReworkingAnticipationCashFlows(IEnumerable<long> accountIds, DateRange RBI)
        {
            // Selects flows booked within RBI whose value date lies after RBI.End, queried from
            // the repository on each call.
            return _cashFlowRepo.Queryable.Where(x => accountIds.Contains(x.Account.Id) && x.TrnDate >= RBI.Start && x.TrnDate <= RBI.End && x.ValueDate > RBI.End).ToList();
        }

        /// <summary>
        /// Reading each future's Value runs its pending query. Max over nullable dates skips nulls.
        /// Example: analysis ending Mar 31 with a latest future value date of Apr 12 gives Apr 1 to
        /// Apr 12.
        /// </summary>
        private DateRange? GetAnticipationInterstInterval(IEnumerable<long> accountIds)
        {
            DateTime? anticipationEndDate = AnticipationInterestIntervalEndDates
                .Where(x => accountIds.Contains(x.Key))
                .Max(x => x.Value.Value);

            return anticipationEndDate == null ? (DateRange?)null : new DateRange(AnalysisInterval.End.AddDays(1), anticipationEndDate);
        }

        /// <summary>
        /// Queries a new range instead of the preloaded one, then drops backdated flows booked
        /// after the analysis end.
        /// </summary>
        private IDictionary<DateTime, decimal> GetBankBalances(IReadOnlyCollection<long> accountIds, DateRange dateRange)
        {
            IDictionary<DateTime, decimal> balanceResults = GetBalances(accountIds, dateRange);
            return ExcludeReworkingBalanceCashFlows(balanceResults, accountIds);
        }

        /// <summary>
        /// The repository already limits results to accountIds, so the predicate accepts every
        /// entry.
        /// </summary>
        private IDictionary<DateTime, decimal> GetBalances(IEnumerable<long> accountIds, DateRange dateRange)
        {
            return GetConvertedBalances(
                _balanceRepo.GetBalancesForPeriod(
                    _balanceType,
                    accountIds,
                    dateRange.Start,
                    dateRange.End,
                    _cashFlowStatuses,
                    true),
                _ => true
                );
        }

        /// <summary>
        /// Reads only the preloaded AnalysisInterval data, filtered to the requested accounts.
        /// </summary>
        private IDictionary<DateTime, decimal> GetBalances(IEnumerable<long> accountIds)
        {
            return GetConvertedBalances(_preparedBalanceResults, x => accountIds.Contains(x.Key));
        }

        /// <summary>
        /// ToList materializes the ids so later Contains checks do not re-run the entity filter.
        /// </summary>
        private IReadOnlyCollection<long> GetAccountIds(ISelectByEntity entity)
        {
            return _accounts.FilterByEntity(entity).Select(x => x.Id).ToList();
        }

        /// <summary>
        /// Flattens each kept account's date map, groups the entries by date and sums each balance
        /// times the report-currency rate for that account's currency. Example: EUR 100 at rate 1.1
        /// and USD 50 at rate 1 on one date give 160. A date present for one account only gets that
        /// account's converted value.
        /// </summary>
        private IDictionary<DateTime, decimal> GetConvertedBalances(IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> balanceResults, Func<KeyValuePair<long, IDictionary<DateTime, BalanceResult1>>, bool> predicate)
        {
            return balanceResults
                .Where(predicate)
                .SelectMany(x => x.Value)
                .GroupBy(x => x.Key)
                .ToDictionary(
                    x => x.Key,
                    x => x.Sum(y => y.Value.Balance * _currencyRateService.GetToReportCurrencyRate(_ccyByAccIds[y.Value.AccId]))
                );
        }

        /// <summary>
        /// One repository call covers every account and the whole analysis interval; the per-entity
        /// methods then filter this result.
        /// </summary>
        private IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> PrepareBalances()
        {
            return _balanceRepo.GetBalancesForPeriod(
                _balanceType,
                _accountIds,
                AnalysisInterval.Start,
                AnalysisInterval.End,
                _cashFlowStatuses,
                true);
        }

        /// <summary>
        /// Keeps flows whose transaction date is after their value date, booked from the analysis
        /// start onward. There is no upper bound, so callers split them by TrnDate relative to
        /// AnalysisInterval.End.
        /// </summary>
        private IList<CashFlow> PrepareCashFlowsForReworking()
        {
            return _cashFlowRepo.Queryable
                .Where(x => _accountIds.Contains(x.Account.Id) && x.TrnDate > x.ValueDate && x.TrnDate >= AnalysisInterval.Start)
                .ToList();
        }

        /// <summary>
        /// Registers one future query per account. Each query finds the latest value date among
        /// flows booked inside the analysis interval but valued after its end, and is null when
        /// there are none.
        /// </summary>
        private Dictionary<long, IFutureValue<DateTime?>> PrepareAnticipationInterestIntervalEndDates()
        {
            var result = new Dictionary<long, IFutureValue<DateTime?>>();
            foreach (var accId in _accountIds)
            {
                var anticipationEndDate = _cashFlowRepo.Queryable
                    .Where(x => x.Account.Id == accId && x.TrnDate >= AnalysisInterval.Start
                                                      && x.TrnDate <= AnalysisInterval.End
                                                      && x.ValueDate > AnalysisInterval.End)
                    .Select(x => (DateTime?)x.ValueDate)
                    .NToFutureValue(x => x.Max());
                result.Add(accId, anticipationEndDate);
            }

            return result;
        }
    }
}
