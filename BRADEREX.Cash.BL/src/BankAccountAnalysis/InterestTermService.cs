/*
 * Turns a map of dated balances into interest statements. The public entry points choose a mode,
 * and the debit and credit terms overlapping the first-to-last date span are loaded lazily for the
 * account override or else the given entity. Plain mode prices each balance with the term in force
 * on its date. Average mode prices one average balance at the mean applied rate. Capitalized mode
 * carries earned interest into the balance used for the next date and can skip closed days.
 * Balances are multiplied by a from-report rate before the calculator runs, and interest by a
 * to-report rate afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class InterestTermService : IInterestTermService
    {
        private readonly IInterestTermRepository<DebitInt, InterestRateStepD> _debitTermRepo;
        private readonly IInterestTermRepository<CreditInt, InterestRateStepC> _creditTermRepo;
        private readonly IInterestCalculator _interestCalculator;
        private readonly ICalendarService _calendarService;
        private readonly ICurrencyRateService _currencyRateService;

        /// <summary>
        /// When set, terms and the calendar are looked up for this account instead of the entity
        /// passed in. The value stays on the instance and affects every later call.
        /// </summary>
        public Account2Cash AccountForTerms { get; set; } = null;

        public InterestTermService(
            IInterestCalculator interestCalculator,
            IInterestTermRepository<DebitInt, InterestRateStepD> debitTermRepo,
            IInterestTermRepository<CreditInt, InterestRateStepC> creditTermRepo,
            ICalendarService calendarService,
            ICurrencyRateService currencyRateService)
        {
            _interestCalculator = interestCalculator;
            _debitTermRepo = debitTermRepo;
            _creditTermRepo = creditTermRepo;
            _calendarService = calendarService;
            _currencyRateService = currencyRateService;
        }

        public Statements GetStatements(ISelectByEntity entity, IDictionary<DateTime, decimal> balanceResults, bool isBalAvrg)
        {
            return GetStatements(entity, balanceResults, false, false, isBalAvrg);
        }

        public Statements GetCapitalizedStatements(ISelectByEntity entity, IDictionary<DateTime, decimal> balanceResults, bool excludeClosedDays)
        {
            return GetStatements(entity, balanceResults, true, excludeClosedDays, false);
        }

        /// <summary>
        /// Capitalized mode takes precedence, so isBalAvrg is ignored when isCapitalized is true.
        /// </summary>
        private Statements GetStatements(ISelectByEntity entity, IDictionary<DateTime, decimal> balanceResults, bool isCapitalized, bool excludeClosedDays, bool isBalAvrg)
        {
            if (balanceResults == null) throw new ArgumentNullException(nameof(balanceResults));
            if (entity is null) throw new ArgumentNullException(nameof(entity));

            // An empty map returns an empty result before any repository call is made.
            if (balanceResults.Count == 0) return new Statements();

            ISelectByEntity entityForCalc = AccountForTerms ?? entity;
            // Taking the first and last keys as the span relies on the dictionary enumerating in
            // date order.
            var dateRange = new DateRange(balanceResults.First().Key, balanceResults.Last().Key);
            // Lazy means only the side actually needed (debit or credit) is queried, and at most
            // once. ToList makes repeated GetOnDate lookups read one list instead of enumerating
            // the repository query again.
            var debitTerms = new Lazy<IEnumerable<DebitInt>>(() => _debitTermRepo.GetByEntityAndIntersectedWithDateRange(entityForCalc, dateRange).ToList());
            var creditTerms = new Lazy<IEnumerable<CreditInt>>(() => _creditTermRepo.GetByEntityAndIntersectedWithDateRange(entityForCalc, dateRange).ToList());

            if (isCapitalized)
            {
                // The calendar is fetched only when closed days are excluded. A null calendar
                // makes every date count as a working day below.
                var calendar = excludeClosedDays ? _calendarService.GetCalendar(entityForCalc) : null;

                return GetCapitalizedStatements(balanceResults, debitTerms, creditTerms, calendar);
            }

            if (!isBalAvrg)
                return GetStatements(balanceResults, debitTerms, creditTerms);

            return GetStatementsForAvrgBal(balanceResults, debitTerms, creditTerms);
        }

        private Statements GetStatements(
            IDictionary<DateTime, decimal> balanceResults,
            Lazy<IEnumerable<DebitInt>> debitTerms,
            Lazy<IEnumerable<CreditInt>> creditTerms)
        {
            var statements = new List<BaseStatement>();

            foreach (var balanceResult in balanceResults)
            {
                decimal balance = balanceResult.Value;
                DateTime date = balanceResult.Key;

                statements.Add(GetStatement(date, balance, null, debitTerms, creditTerms));
            }

            return new Statements(statements);
        }

        private Statements GetStatementsForAvrgBal(
            IDictionary<DateTime, decimal> balanceResults,
            Lazy<IEnumerable<DebitInt>> debitTerms,
            Lazy<IEnumerable<CreditInt>> creditTerms)
        {
            // The first entry's value is taken as the average balance for all dates, and its sign
            // picks the term set. Zero or positive uses credit terms; negative uses debit terms.
            decimal avrgBal = balanceResults.FirstOrDefault().Value;

            if (avrgBal >= 0)
                return GetStatementsForAvrgBal<CreditInt, long, InterestRateStepC>(avrgBal, balanceResults.Keys, creditTerms.Value);
            else
                return GetStatementsForAvrgBal<DebitInt, long, InterestRateStepD>(avrgBal, balanceResults.Keys, debitTerms.Value);
        }

        private Statements GetStatementsForAvrgBal<TOwner, TId, TStp>(
            decimal avrgBal,
            IEnumerable<DateTime> dates,
            IEnumerable<InterestTermBase<TOwner, TId, TStp>> terms)
            where TOwner : InterestTermBase<TOwner, TId, TStp>
            where TId : IEquatable<TId>
            where TStp : InterestRateStep<int, TOwner>
        {
            var statements = new List<BaseStatement>();
            var appliedRates = new List<decimal>();

            // In the first pass, a date with no term contributes a rate of 0 to the average. For
            // example, rates 2, 2 and 0 give 1.3333.
            foreach (var date in dates)
            {
                var interestTerm = terms.GetOnDate(date);
                var currencyRate = _currencyRateService.GetFromReportCurrencyRate(interestTerm?.Currency);
                var appliedRate = interestTerm is null ? 0m : GetAppliedRate(interestTerm, avrgBal * currencyRate, date);

                appliedRates.Add(appliedRate);
            }

            // dates is never empty here because the caller returned early on an empty map, so
            // Average cannot throw.
            decimal appliedRateTotal = appliedRates.Average();

            // The second pass prices every date with the same averaged rate. Each statement gets a
            // capitalized balance of 0.
            foreach (var date in dates)
            {
                var interestTerm = terms.GetOnDate(date);
                var currencyRate = _currencyRateService.GetFromReportCurrencyRate(interestTerm?.Currency);
                var currencyRateTo = _currencyRateService.GetToReportCurrencyRate(interestTerm?.Currency);
                var interest = interestTerm is null ? 0m : GetInterest(interestTerm, avrgBal * currencyRate, date, appliedRateTotal);

                statements.Add(GetStatement(date, avrgBal, 0, appliedRateTotal, interest * currencyRateTo));
            }

            return new Statements(statements);
        }

        private Statements GetCapitalizedStatements(
            IDictionary<DateTime, decimal> balanceResults,
            Lazy<IEnumerable<DebitInt>> debitTerms,
            Lazy<IEnumerable<CreditInt>> creditTerms,
            BaseCalendar calendar)
        {
            var statements = new List<BaseStatement>();

            // Because capBalance starts at 0, the first date's interest is computed on 0. For
            // example, balances 100 and 100 give interest on 0 for day one, then capBalance 100 +
            // 0 = 100 for day two.
            decimal capBalance = 0;
            decimal capitalizedInterest = 0;

            foreach (var balanceResult in balanceResults)
            {
                DateTime date = balanceResult.Key;
                decimal balance = balanceResult.Value;
                BaseStatement statement;

                // Comparing to false means a null calendar never takes this branch. A closed day
                // records the running capitalized balance but no rate or interest, and adds
                // nothing to capitalizedInterest.
                if (calendar?.CheckForClosestWorkingDay(date) == false)
                {
                    statement = new BaseStatement
                    {
                        Date = date,
                        Balance = balance,
                        CapitalizedBalance = capBalance
                    };
                }
                else
                {
                    statement = GetStatement(date, balance, capBalance, debitTerms, creditTerms);
                    // Only one interest side is set on a statement, so the null side counts as 0.
                    capitalizedInterest += (statement.CreditInterest ?? 0) + (statement.DebitInterest ?? 0);
                }

                // This is the current balance plus all interest accumulated so far, not the
                // previous capBalance plus interest. It is the value used to price the next date.
                capBalance = balance + capitalizedInterest;

                statements.Add(statement);
            }

            return new Statements(statements, true);
        }

        private BaseStatement GetStatement(
            DateTime date,
            decimal balance,
            decimal? capBalance,
            Lazy<IEnumerable<DebitInt>> debitTerms,
            Lazy<IEnumerable<CreditInt>> creditTerms)
        {
            // The capitalized balance, when given, decides the sign instead of the raw balance.
            // For example, balance -50 with capBalance 20 uses credit terms.
            if ((capBalance ?? balance) >= 0)
                return GetStatement<CreditInt, long, InterestRateStepC>(creditTerms.Value.GetOnDate(date), balance, capBalance, date);

            return GetStatement<DebitInt, long, InterestRateStepD>(debitTerms.Value.GetOnDate(date), balance, capBalance, date);
        }

        private BaseStatement GetStatement<TOwner, TId, TStp>(
            InterestTermBase<TOwner, TId, TStp> interestTerm,
            decimal balance,
            decimal? capBalance,
            DateTime date)
            where TOwner : InterestTermBase<TOwner, TId, TStp>
            where TId : IEquatable<TId>
            where TStp : InterestRateStep<int, TOwner>
        {
            var currencyRate = _currencyRateService.GetFromReportCurrencyRate(interestTerm?.Currency);
            var currencyRateTo = _currencyRateService.GetToReportCurrencyRate(interestTerm?.Currency);
            var forInterestCalculation = capBalance ?? balance;
            // When no term applies on the date, both the rate and the interest are 0. The
            // converted balance feeds both the rate lookup and the interest, so the step chosen
            // and the amount use the same base.
            var appliedRate = interestTerm is null ? 0m : GetAppliedRate(interestTerm, forInterestCalculation * currencyRate, date);
            var interest = interestTerm is null ? 0m : GetInterest(interestTerm, forInterestCalculation * currencyRate, date, appliedRate);

            // A null capBalance (plain mode) is stored as 0.
            return GetStatement(date, balance, capBalance ?? 0, appliedRate, interest * currencyRateTo);
        }

        private static BaseStatement GetStatement(
            DateTime date,
            decimal balance,
            decimal capBalance,
            decimal appliedRate,
            decimal interest)
        {
            var statement = new BaseStatement
            {
                Date = date,
                Balance = balance,
                CapitalizedBalance = capBalance,
                AppliedRate = appliedRate
            };

            // The sign of the interest decides which field is set. Zero interest leaves both
            // fields null.
            if (interest < 0) statement.DebitInterest = interest;
            else if (interest > 0) statement.CreditInterest = interest;

            return statement;
        }

        private decimal GetInterest<TOwner, TId, TStp>(InterestTermBase<TOwner, TId, TStp> interestTerm, decimal balance, DateTime date, decimal rate)
            where TOwner : InterestTermBase<TOwner, TId, TStp>
            where TId : IEquatable<TId>
            where TStp : InterestRateStep<int, TOwner>
        {
            var calculationBasis = interestTerm.CalculationBasis;
            var calculationType = interestTerm.CalculationType;
            var calcInterestForNegativeRates = interestTerm.CalcInterestForNegativeRates;
            // The fixed amount comes from the term's steps for this converted balance and is
            // passed with the rate into the interest calculation.
            var fixedAmount = _interestCalculator.CalculateFixedAmount(interestTerm.Steps.AsReadOnlyCollection(), balance, calculationType);

            return _interestCalculator.CalculateInterest(balance, rate, fixedAmount, calculationBasis, date, calcInterestForNegativeRates);
        }

        private decimal GetAppliedRate<TOwner, TId, TStp>(InterestTermBase<TOwner, TId, TStp> interestTerm, decimal balance, DateTime date)
            where TOwner : InterestTermBase<TOwner, TId, TStp>
            where TId : IEquatable<TId>
            where TStp : InterestRateStep<int, TOwner>
        {
            var interestRateMarkupOnlyForNegativeRates = interestTerm.MarkupOnlyForNegativeRates;
            var calculationType = interestTerm.CalculationType;

            return _interestCalculator.CalculateAppliedRate(interestTerm.Steps.AsReadOnlyCollection(), balance, date, calculationType, interestRateMarkupOnlyForNegativeRates);
        }
    }
}
