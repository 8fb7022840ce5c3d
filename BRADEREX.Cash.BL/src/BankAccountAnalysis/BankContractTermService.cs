/*
 * Looks up an entity's bank contract terms and turns them into analysis intervals, balance,
 * capitalization and reworking settings, and contract fee indicators in report currency. Terms
 * come from the repository through two per-instance caches, one keyed by entity id and date, the
 * other by entity id and date range, so a repeated question for the same key costs one repository
 * call. When AccountForTerms is set, both lookups query that account instead of the given entity,
 * while the cache key still uses the given entity's id. Amounts from terms are multiplied by the
 * rate to report currency before they reach the fee calculators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class BankContractTermService : IBankContractTermService
    {
        private readonly ICurrencyRateService _currencyRateService;
        private readonly IAccountManagementFeeCalculator _accountManagementFeeCalculator;
        private readonly IHighestOverdraftFeeCalculator _highestOverdraftFeeCalculator;
        private readonly INotUsedFeeCalculator _notUsedFeeCalculator;
        private readonly IIntervalService _intervalService;
        private readonly IBankContractTermRepository _bankContractTermRepo;
        /// <summary>
        /// Both caches also store null results for keys with no term, and nothing here clears them,
        /// so entries live as long as this service instance.
        /// </summary>
        private readonly Dictionary<(object EntityId, DateRange DateRange), List<BankContractTerm>> _cachedTermsByRange;
        private readonly Dictionary<(object EntityId, DateTime Date), BankContractTerm> _cachedTermsByDate;

        public Account2Cash AccountForTerms { get; set; }

        public BankContractTermService(
            IBankContractTermRepository bankContractTermRepo,
            IAccountManagementFeeCalculator accountManagementFeeCalculator, 
            IHighestOverdraftFeeCalculator highestOverdraftFeeCalculator,
            INotUsedFeeCalculator notUsedFeeCalculator,
            IIntervalService intervalService,
            ICurrencyRateService currencyRateService)
        {
            _bankContractTermRepo = bankContractTermRepo;
            _accountManagementFeeCalculator = accountManagementFeeCalculator;
            _highestOverdraftFeeCalculator = highestOverdraftFeeCalculator;
            _notUsedFeeCalculator = notUsedFeeCalculator;
            _intervalService = intervalService;
            _currencyRateService = currencyRateService;

            _cachedTermsByRange = new Dictionary<(object EntityId, DateRange DateRange), List<BankContractTerm>>();
            _cachedTermsByDate = new Dictionary<(object EntityId, DateTime Date), BankContractTerm>();
        }

        /// <summary>
        /// Without a term on fromDate, the interval is simply fromDate to toDate; otherwise the
        /// interval service derives it from that term.
        /// </summary>
        public DateRange GetAnalysisInterval(ISelectByEntity entity, DateTime fromDate, DateTime toDate)
        {
            var onDate = GetTermOnDate(entity, fromDate);
            return onDate != null ? _intervalService.GetAnalysisInterval(onDate, fromDate, toDate) : new DateRange(fromDate, toDate);
        }

        /// <summary>
        /// Unlike GetAnalysisInterval there is no fallback: with no term on onDate, interval is set
        /// to default and false is returned.
        /// </summary>
        public bool TryGetAnalysisInterval(ISelectByEntity entity, DateTime onDate, out DateRange interval)
        {
            var term = GetTermOnDate(entity, onDate);
            if (term != null)
            {
                interval = _intervalService.GetAnalysisInterval(term, onDate);
                return true;
            }
            interval = default;
            return false;
        }

        public bool TryGetReworkingBalanceInterval(ISelectByEntity entity, DateRange analysisInterval, out DateRange interval)
        {
            // The term is looked up at the analysis interval's end date, not its start.
            var term = GetTermOnDate(entity, analysisInterval.End);
            if (term != null)
            {
                interval = _intervalService.GetReworkingBalanceInterval(term, analysisInterval);
                return true;
            }
            interval = default;
            return false;
        }
        /// <summary>
        /// Fees that build up over the period come from all terms overlapping the range. The limit
        /// and allowance use only the term chosen by rule on the range's end date, and a null term
        /// there gives zero for both.
        /// </summary>
        public BankContractIndicators GetIndicators(ISelectByEntity entity, Statements statements, DateRange dateRange)
        {
            var terms = GetTermsIntersectedWithDateRange(entity, dateRange);
            var term = terms.GetOnDate(dateRange.End);

            var authorizationLimit = GetAuthorizationLimit(term);
            var highestOverdraftAllowance = GetHighestOverdraftAllowance(term);
            var highestOverdraftFee = GetHighestOverdraftFee(terms, statements);
            var accountManagementFee = GetAccountManagementFee(terms, dateRange);
            var notUsedFee = GetNotUsedFee(terms, statements);

            return new BankContractIndicators(authorizationLimit, highestOverdraftAllowance, highestOverdraftFee, accountManagementFee, notUsedFee);
        }

        public BalanceSettings GetBalanceSettings(ISelectByEntity entity, DateTime onDate)
        {
            var term = GetTermOnDate(entity, onDate);

            // With no term on the date, balances default to daily calculation and standard
            // availability.
            var calcBal = term?.CalculateBalances ?? CalculateBalances.Daily;
            var avBal = term?.AvailableBalances ?? AvailableBalances.Standard;

            return new BalanceSettings(avBal, calcBal);
        }

        public CapitalizedSettings GetCapitalizedSettings(ISelectByEntity entity, DateTime onDate)
        {
            var term = GetTermOnDate(entity, onDate);
            // A missing term turns both flags off.
            var capitalizedInterests = term?.CapitalizedInterests ?? false;
            var excludeClosedDays = term?.ExcludeClosedDays ?? false;

            return new CapitalizedSettings(capitalizedInterests, excludeClosedDays);
        }

        public ReworkingSettings GetReworkingSettings(ISelectByEntity entity, DateTime onDate)
        {
            var term = GetTermOnDate(entity, onDate);
            // A missing term turns all three reworking flags off.
            var activateReworking = term?.ActivateReworking ?? false;
            var activateAnticipation = term?.ActivateAnticipation ?? false;
            var includeCommissionsToReworking = term?.IncludeCommissionsToReworking ?? false;
            return new ReworkingSettings(activateReworking, activateAnticipation, includeCommissionsToReworking);
        }

        /// <summary>
        /// Each term contributes one entry covering its own start-to-end dates, carrying its
        /// authorization limit already converted to report currency. The calculator then applies
        /// these entries to the statement balances by date.
        /// </summary>
        public decimal GetNotUsedFee(IReadOnlyCollection<BankContractTerm> bankContractTerms, Statements statements)
        {
            var feeData = new List<NotUsedFeeData>();
            foreach (var term in bankContractTerms)
            {
                var dateRange = new DateRange(term.StartDate, term.DateEnd);
                var authorizationLimit = GetAuthorizationLimit(term);
                var notUsed = term.NotUsed;
                var calcBasis = term.CalculationBasis;
                var balType = term.NotUsedBalType;

                feeData.Add(new NotUsedFeeData(dateRange, authorizationLimit, notUsed, calcBasis, balType));
            }

            return _notUsedFeeCalculator.Calculate(statements.GetBalancesByDate(), feeData);
        }

        public decimal GetHighestOverdraftFee(IReadOnlyCollection<BankContractTerm> bankContractTerms, Statements statements)
        {
            // The term is the one in force on the latest of the highest-overdraft dates that has
            // any term at all, chosen by GetActualForDates. When no date has a term, the fee is
            // zero.
            var (balanceValue, dates) = statements.GetLastHighestOverdraftWithDates();
            var term = bankContractTerms.GetActualForDates(dates);
            if (term == null)
            {
                return decimal.Zero;
            }

            var isMaximizing = term.Maximum;
            var subjectToLimit = term.SubjToLim;
            var highestOverdraft = term.HighestOverdraft;
            // A missing participating percentage counts as 0.
            var participatingPercentage = term.Part ?? 0;
            var authorizationLimit = GetAuthorizationLimit(term);

            return _highestOverdraftFeeCalculator.Calculate(balanceValue, statements.GetTotalDebitInterest(), authorizationLimit,
                highestOverdraft, isMaximizing, participatingPercentage, subjectToLimit);
        }

        /// <summary>
        /// The allowance amount is multiplied by the rate from the allowance currency to report
        /// currency; for example, 1,000 at rate 1.1 gives 1,100.
        /// </summary>
        public decimal GetHighestOverdraftAllowance(BankContractTerm bankContractTerm)
        {
            if (bankContractTerm == null)
                return decimal.Zero;

            var rCur = bankContractTerm.AlwCurr;
            var rate = _currencyRateService.GetToReportCurrencyRate(rCur);
            return bankContractTerm.AlwAmount * rate;
        }

        public decimal GetAuthorizationLimit(BankContractTerm bankContractTerm)
        {
            // Zero is returned both for a null term and for a term without an Account, and in
            // either case no rate is looked up.
            if (bankContractTerm?.Account == null)
                return decimal.Zero;

            var rCur = bankContractTerm.AuthCurr;
            var rate = _currencyRateService.GetToReportCurrencyRate(rCur);
            return bankContractTerm.AuthorizationLimit * rate;
        }

        /// <summary>
        /// Splits the range at every payment day of any term and charges each slice with the term
        /// found by rule on that payment day. A slice runs from the day after the previous payment
        /// day through the payment day itself. For example, a range from day 1 to day 90 with
        /// payment days 31 and 59 gives slices 1–31 and 32–59, and days 60–90 add nothing.
        /// </summary>
        public decimal GetAccountManagementFee(IReadOnlyCollection<BankContractTerm> bankContractTerms, DateRange dateRange)
        {
            var sum = 0m;
            var intervalStart = dateRange.Start;
            foreach (var dayOfPayment in GetDatesOfPaymentDays(bankContractTerms, dateRange))
            {
                var term = bankContractTerms.GetOnDate(dayOfPayment);
                sum += GetAccountManagementFee(term, new DateRange(intervalStart, dayOfPayment));
                intervalStart = dayOfPayment.AddDays(1);
            }

            return sum;
        }

        public decimal GetAccountManagementFee(BankContractTerm bankContractTerm, DateRange dateRange)
        {
            var fee = 0m;

            var rCur = bankContractTerm.FeeCurr;
            // The rate is looked up before the overlap check, so it is fetched even when the fee
            // ends up zero.
            var rate = _currencyRateService.GetToReportCurrencyRate(rCur);
            var totalFeeAmount = bankContractTerm.FeeAmount * rate;
            var periodicity = bankContractTerm.Periodicity;
            var paymentEndOf = bankContractTerm.PaymentEndOf;
            var startDate = bankContractTerm.StartDate;
            var dateEnd = bankContractTerm.DateEnd;

            // When TryIntersectWith reports no overlap between the slice and the term's start and
            // end, the fee stays zero.
            if (dateRange.TryIntersectWith(startDate, dateEnd))
            {
                fee = _accountManagementFeeCalculator.Calculate(dateRange.Start, dateRange.End,
                    periodicity, paymentEndOf, totalFeeAmount);
            }

            return fee;
        }

        private ISet<DateTime> GetDatesOfPaymentDays(
            IReadOnlyCollection<BankContractTerm> terms,
            DateRange dateRange)
        {
            // A sorted set removes payment days shared by several terms and yields them in
            // ascending order, which the slicing in GetAccountManagementFee depends on.
            var result = new SortedSet<DateTime>();
            foreach (var term in terms)
            {
                result.UnionWith(GetDatesOfPaymentDays(term, dateRange));
            }

            return result;
        }

        private ISet<DateTime> GetDatesOfPaymentDays(
            BankContractTerm term,
            DateRange dateRange)
        {
            // A term that doesn't overlap the range contributes no payment days.
            if (!dateRange.TryIntersectWith(term.StartDate, term.DateEnd))
            {
                return new HashSet<DateTime>();
            }

            return _accountManagementFeeCalculator.GetDatesOfPaymentDays(dateRange.Start, dateRange.End, term.PaymentEndOf);
        }

        private IReadOnlyCollection<BankContractTerm> GetTermsIntersectedWithDateRange(ISelectByEntity entity, DateRange dateRange)
        {
            if (_cachedTermsByRange.TryGetValue((entity.Id, dateRange), out var result))
                return result;

            // ToList runs the query once, so later cache hits reuse the same list instead of
            // enumerating the repository result again.
            result = _bankContractTermRepo.GetByEntityAndIntersectedWithDateRange(AccountForTerms ?? entity, dateRange).ToList();
            _cachedTermsByRange.Add((entity.Id, dateRange), result);

            return result;
        }

        private BankContractTerm GetTermOnDate(ISelectByEntity entity, DateTime onDate)
        {
            if (_cachedTermsByDate.TryGetValue((entity.Id, onDate), out var result))
                return result;

            // A null result is cached as well, so a date without a term is queried only once per
            // entity id.
            result = _bankContractTermRepo.GetByEntityOnDate(AccountForTerms ?? entity, onDate);
            _cachedTermsByDate.Add((entity.Id, onDate), result);
            return result;
        }
    }
}
