/*
 * Produces per-account bank account analysis models of statements, indicators, commissions and
 * reworking amounts for a date interval. The date interval comes from contract terms, either from
 * fixed dates or derived from a start date alone. For each entity, a balance service is built and
 * GetModel chains balances, then interest statements, then indicators, commissions and reworking.
 * Divided results split the main model into month-based sub-models, and the totalized result pools
 * all entities under the terms of AccountForTerms. AccountForTerms and ReworkingSettings are
 * shared state and must be set before calculating.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BankAccountAnalysisCalculator : IBankAccountAnalysisCalculator
    {
        /// <summary>
        /// Setting this also pushes the account into the interest, commission and contract term
        /// services, so all of them resolve terms against the same account. It must therefore be
        /// assigned before any Calculate call that depends on it.
        /// </summary>
        public Account2Cash AccountForTerms
        {
            get { return _accountForTerms; }
            set
            {
                _accountForTerms = value;
                _interestTermService.AccountForTerms = value;
                _commissionService.AccountForTerms = value;
                _bankContractTermService.AccountForTerms = value;
            }
        }
        private Account2Cash _accountForTerms;
        private readonly ICommissionService _commissionService;
        private readonly IBankContractTermService _bankContractTermService;
        private readonly IInterestTermService _interestTermService;
        private readonly IBalancesServiceFactory _balanceServiceFactory;
        private readonly ICurrencyRateService _currencyRateService;

        /// <summary>
        /// Cash flow statuses taken into account for balances and commissions. By default these are
        /// Original, Actual and Confirmed, and callers may replace the set.
        /// </summary>
        public ISet<CashFlowStatus> CashFlowStatuses { get; set; }

        /// <summary>
        /// When set, this overrides the reworking settings that GetReworking would otherwise read
        /// from the contract terms.
        /// </summary>
        public ReworkingSettings ReworkingSettings { get; set; }

        public BankAccountAnalysisCalculator(IInterestTermService interestTermService,
            ICommissionService commissionService,
            IBankContractTermService bankContractTermService,
            IBalancesServiceFactory balanceServiceFactory,
            ICurrencyRateService currecnyRateService)
        {
            _interestTermService = interestTermService;
            _commissionService = commissionService;
            _bankContractTermService = bankContractTermService;
            _balanceServiceFactory = balanceServiceFactory;
            _currencyRateService = currecnyRateService;
            CashFlowStatuses = new HashSet<CashFlowStatus> { CashFlowStatus.Original, CashFlowStatus.Actual, CashFlowStatus.Confirmed };
        }

        /// <summary>
        /// With an explicit end date, the interval is always obtained, so no entity is skipped for
        /// lack of one. An entity drops out only when it yields no statements. A null toDate falls
        /// back to the start-date-only overload.
        /// </summary>
        public IReadOnlyCollection<BankAccountAnalysisModel> Calculate(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate, DateTime? toDate)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            if (toDate == null)
            {
                return Calculate(entities, fromDate);
            }

            var allModels = new List<BankAccountAnalysisModel>();
            foreach (var entity in entities)
            {
                // The interval here is resolved from the entity itself, even when AccountForTerms
                // is set.
                var analysisInterval = _bankContractTermService.GetAnalysisInterval(entity, fromDate, toDate.Value);

                // The whole entities collection is handed to the factory together with the
                // interval of the current entity. A new balance service is created on each pass.
                var balanceService = _balanceServiceFactory.Create(entities, analysisInterval, CashFlowStatuses, _currencyRateService);

                var model = GetModel(entity, balanceService);

                if (model != null)
                {
                    allModels.Add(model);
                }
            }

            return allModels;
        }

        /// <summary>
        /// The interval is resolved from AccountForTerms when it is set, otherwise from each
        /// entity. Entities for which no interval can be determined are skipped silently.
        /// </summary>
        public IReadOnlyCollection<BankAccountAnalysisModel> Calculate(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            var allModels = new List<BankAccountAnalysisModel>();
            foreach (var entity in entities)
            {
                if (_bankContractTermService.TryGetAnalysisInterval(AccountForTerms ?? entity, fromDate, out var analysisInterval))
                {
                    var balanceService = _balanceServiceFactory.Create(entities, analysisInterval, CashFlowStatuses, _currencyRateService);
                    var model = GetModel(entity, balanceService);

                    if (model != null)
                    {
                        allModels.Add(model);
                    }
                }
            }

            return allModels;
        }

        /// <summary>
        /// Works like Calculate, but each model also carries sub-models for consecutive periods of
        /// numberOfMonthsInSubPeriod months.
        /// </summary>
        public IReadOnlyCollection<BankAccountAnalysisDividedModel> CalculateDivided(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate, DateTime? toDate, int numberOfMonthsInSubPeriod)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            // The delegation comes before the month check, because the start-date-only overload
            // checks the month count itself.
            if (toDate == null)
            {
                return CalculateDivided(entities, fromDate, numberOfMonthsInSubPeriod);
            }

            if (numberOfMonthsInSubPeriod <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(numberOfMonthsInSubPeriod), "Number of months in sub-period cannot be less than or equal to zero");
            }

            var allModels = new List<BankAccountAnalysisDividedModel>();
            foreach (var entity in entities)
            {
                var analysisInterval = _bankContractTermService.GetAnalysisInterval(entity, fromDate, toDate.Value);

                var balanceService = _balanceServiceFactory.Create(entities, analysisInterval, CashFlowStatuses, _currencyRateService);

                // As in Calculate, entities with no statements are left out.
                var model = GetModel(entity, balanceService);
                if (model == null)
                {
                    continue;
                }

                // The sub-model list is empty when the interval fits into a single sub-period.
                IList<BankAccountAnalysisModel> subModels = GetSubModels(model, analysisInterval, numberOfMonthsInSubPeriod);

                var dividedModel = new BankAccountAnalysisDividedModel(model, subModels);
                allModels.Add(dividedModel);
            }

            return allModels;
        }

        /// <summary>
        /// Start-date-only counterpart of CalculateDivided, with the same interval lookup and
        /// skipping rules as the start-date-only Calculate.
        /// </summary>
        public IReadOnlyCollection<BankAccountAnalysisDividedModel> CalculateDivided(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate, int numberOfMonthsInSubPeriod)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            if (numberOfMonthsInSubPeriod <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(numberOfMonthsInSubPeriod), "Number of months in sub-period cannot be less than or equal to zero");
            }

            var allModels = new List<BankAccountAnalysisDividedModel>();
            foreach (var entity in entities)
            {
                if (_bankContractTermService.TryGetAnalysisInterval(AccountForTerms ?? entity, fromDate, out var analysisInterval))
                {
                    var balanceService = _balanceServiceFactory.Create(entities, analysisInterval, CashFlowStatuses, _currencyRateService);
                    var model = GetModel(entity, balanceService);
                    if (model == null)
                    {
                        continue;
                    }
                    IList<BankAccountAnalysisModel> subModels = GetSubModels(model, analysisInterval, numberOfMonthsInSubPeriod);
                    var dividedModel = new BankAccountAnalysisDividedModel(model, subModels);
                    allModels.Add(dividedModel);
                }
            }

            return allModels;
        }

        /// <summary>
        /// Requires AccountForTerms, because its terms define the interval, balance settings,
        /// statements and indicators for the pooled entities. With no end date and no resolvable
        /// interval, the result is null rather than an exception.
        /// </summary>
        public BankAccountAnalysisTotalizedModel CalculateTotalized(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate, DateTime? toDate)
        {
            if (AccountForTerms == null)
            {
                throw new ArgumentNullException(nameof(AccountForTerms), "Account for terms is mandatory for report by total");
            }

            if (toDate == null)
            {
                if (_bankContractTermService.TryGetAnalysisInterval(AccountForTerms, fromDate, out DateRange analysisInterval))
                {
                    return GetTotalizedModel(entities, analysisInterval);
                }

                return null;
            }

            var interval = _bankContractTermService.GetAnalysisInterval(AccountForTerms, fromDate, toDate.Value);
            return GetTotalizedModel(entities, interval);
        }

        /// <summary>
        /// Builds one entity's full model. Balance settings are taken as of the interval end, and
        /// statements are produced from the balances, using the average-balance mode when the
        /// settings ask for BalAvrg. Null is returned when there are no statements, and
        /// commissions, indicators and reworking are only computed after that check.
        /// </summary>
        private BankAccountAnalysisModel GetModel(ISelectByEntity entity,
            IBalancesService balanceService)
        {
            var balanceSettings = _bankContractTermService.GetBalanceSettings(entity, balanceService.AnalysisInterval.End);
            var balanceResults = balanceService.GetBalances(entity, balanceSettings);

            var statements = GetStatements(entity, balanceService.AnalysisInterval, balanceResults, balanceSettings.BalancesCalculationType == CalculateBalances.BalAvrg);

            if (statements.Any() == false)
            {
                return null;
            }

            var commissions = _commissionService.GetCommissions(entity, balanceService.AnalysisInterval, CashFlowStatuses, false);

            var indicators = _bankContractTermService.GetIndicators(entity, statements, balanceService.AnalysisInterval);

            var reworking = GetReworking(entity, balanceService, balanceSettings);

            return new BankAccountAnalysisModel(entity, statements, balanceSettings, indicators, commissions, reworking);
        }

        /// <summary>
        /// Each sub-model reuses the main model's entity and balance settings, with only the
        /// statements falling in its period and indicators recomputed for that period. Sub-models
        /// carry no commissions or reworking, because the four-argument constructor fills in empty
        /// ones.
        /// </summary>
        private IList<BankAccountAnalysisModel> GetSubModels(BankAccountAnalysisModel mainModel,
            DateRange analysisInterval,
            int numberOfMonthsInPeriod)
        {
            var subModels = new List<BankAccountAnalysisModel>();

            IList<DateRange> subPeriods = analysisInterval.SplitByPeriod(numberOfMonthsInPeriod);

            // A single period would only repeat the main model, so no sub-models are produced.
            if (subPeriods.Count == 1)
            {
                return subModels;
            }

            for (int i = 0; i < subPeriods.Count; i++)
            {
                DateRange subPeriod = subPeriods[i];
                // Periods are half-open, so a statement dated on a shared boundary goes to the
                // later period. The last period also includes its End date, so the final day of
                // the analysis is not lost.
                bool isLastSubPeriod = i == subPeriods.Count - 1;

                //Take only related statements
                var subStatements = mainModel.Statements.GetCopy(x =>
                        x.Date >= subPeriod.Start && (isLastSubPeriod ? x.Date <= subPeriod.End : x.Date < subPeriod.End)
                );

                var subIndicators = _bankContractTermService.GetIndicators(mainModel.Entity, subStatements, subPeriod);
                var subModel = new BankAccountAnalysisModel(mainModel.Entity, subStatements, mainModel.BalanceSettings, subIndicators);
                subModels.Add(subModel);
            }

            return subModels;
        }

        /// <summary>
        /// Totalized variant: balances are pooled across all entities, while settings, statements
        /// and indicators follow AccountForTerms and commissions are totalized over the entities.
        /// </summary>
        private BankAccountAnalysisTotalizedModel GetTotalizedModel(IReadOnlyCollection<ISelectByEntity> entities, DateRange analysisInterval)
        {
            var balanceSettings = _bankContractTermService.GetBalanceSettings(AccountForTerms, analysisInterval.End);
            var balanceService = _balanceServiceFactory.Create(entities, analysisInterval, CashFlowStatuses, _currencyRateService);
            var balanceResults = balanceService.GetTotalizedBalances(balanceSettings);

            var statements = GetStatements(AccountForTerms, analysisInterval, balanceResults, balanceSettings.BalancesCalculationType == CalculateBalances.BalAvrg);

            var indicators = _bankContractTermService.GetIndicators(AccountForTerms, statements, analysisInterval);
            var commissions = _commissionService.GetTotalizedCommissions(entities, analysisInterval, CashFlowStatuses, false);

            return new BankAccountAnalysisTotalizedModel(entities, statements, balanceSettings, indicators, commissions);
        }

        /// <summary>
        /// Chooses the statement type from the capitalization settings in force at the interval
        /// end. isBalAvrg is passed on only in the non-capitalized path, and the capitalized path
        /// uses ExcludeClosedDays instead.
        /// </summary>
        private Statements GetStatements(ISelectByEntity entity,
            DateRange analysisInterval,
            IDictionary<DateTime, decimal> balanceResults,
            bool isBalAvrg = false)
        {
            var date = analysisInterval.End;

            var capitalizedSettings = _bankContractTermService.GetCapitalizedSettings(entity, date);

            if (capitalizedSettings.CapitalizedInterests == false)
            {
                return _interestTermService.GetStatements(entity, balanceResults, isBalAvrg);
            }

            return _interestTermService.GetCapitalizedStatements(entity, balanceResults, capitalizedSettings.ExcludeClosedDays);
        }

        /// <summary>
        /// Each of the three amounts stays null unless it was actually calculated. Nothing is
        /// calculated unless the available balance type is Bank.
        /// </summary>
        private Reworking GetReworking(ISelectByEntity entity,
            IBalancesService balanceService,
            BalanceSettings balSettings)
        {
            decimal? reworkingResult = null;
            decimal? reworkingAnticipationResult = null;
            decimal? anticipationResult = null;

            //reworking intervals depends on available balance type
            if (balSettings.AvailableBalancesType == AvailableBalances.Bank)
            {
                // The calculator's own ReworkingSettings take precedence over the contract terms.
                ReworkingSettings reworkingSettings = this.ReworkingSettings ?? _bankContractTermService.GetReworkingSettings(entity, balanceService.AnalysisInterval.End);

                // Reworking needs a reworking balance interval, and reworking anticipation needs
                // both activation flags as well as that interval.
                if (_bankContractTermService.TryGetReworkingBalanceInterval(entity, balanceService.AnalysisInterval, out DateRange reworkingInterval))
                {
                    if (reworkingSettings.ActivateReworking)
                    {
                        reworkingResult = CalculateReworking(entity, reworkingInterval, balanceService, reworkingSettings.IncludeCommissionsToReworking);
                    }

                    if (reworkingSettings.ActivateReworking && reworkingSettings.ActivateAnticipation)
                    {
                        reworkingAnticipationResult = CalculateReworkingAnticipation(entity, reworkingInterval, balanceService);
                    }
                }

                // Anticipation depends only on its own flag and is calculated even when no
                // reworking interval exists.
                if (reworkingSettings.ActivateAnticipation)
                {
                    anticipationResult = CalculateAnticipation(entity, balanceService);
                }
            }

            return new Reworking(reworkingResult, reworkingAnticipationResult, anticipationResult);
        }

        /// <summary>
        /// Reworking is the interest on the reworking balances minus the interest after reworking
        /// cash flows are removed, less the reworking commissions when they are included. Example:
        /// interest of 120 before removal, 100 after removal and commissions of 5 give 15.
        /// </summary>
        private decimal CalculateReworking(ISelectByEntity entity,
            DateRange rbi,
            IBalancesService balanceService,
            bool includeCommissions)
        {
            IDictionary<DateTime, decimal> balances = balanceService.GetReworkingBalances(entity, rbi);

            // Statements are built with the main analysis interval, so the capitalization settings
            // come from its end date, not from the end of rbi. The non-average mode is used.
            decimal reworking = GetStatements(entity, balanceService.AnalysisInterval, balances).GetTotalInterest();

            balances = balanceService.ExcludeReworkingCashFlows(balances, entity, rbi);

            decimal result = GetStatements(entity, balanceService.AnalysisInterval, balances).GetTotalInterest();

            decimal reworkingCommissionsResult = default(decimal);

            if (includeCommissions)
            {
                var commissions = _commissionService.GetCommissions(entity, rbi, CashFlowStatuses, true);
                reworkingCommissionsResult = CommissionsQueries.GetSum(commissions);
            }

            return reworking - result - reworkingCommissionsResult;
        }

        /// <summary>
        /// Same difference of interest before and after removing cash flows as CalculateReworking,
        /// using the anticipation-specific balances and exclusion, and never subtracting
        /// commissions.
        /// </summary>
        private decimal CalculateReworkingAnticipation(ISelectByEntity entity,
            DateRange rbi,
            IBalancesService balanceService)
        {
            IDictionary<DateTime, decimal> balances = balanceService.GetReworkingAnticipationBalances(entity, rbi);

            decimal reworking = GetStatements(entity, balanceService.AnalysisInterval, balances).GetTotalInterest();

            balances = balanceService.ExcludeReworkingCashFlowsForRA(balances, entity, rbi);

            decimal result = GetStatements(entity, balanceService.AnalysisInterval, balances).GetTotalInterest();

            return reworking - result;
        }

        /// <summary>
        /// Unlike the two reworking figures, anticipation is the total interest on the anticipation
        /// balances, with no second calculation to subtract.
        /// </summary>
        private decimal CalculateAnticipation(ISelectByEntity entity,
            IBalancesService balanceService)
        {
            // Distinc total interest from anticipation interval
            IDictionary<DateTime, decimal> balances = balanceService.GetAnticipationBalances(entity);

            Statements statements = GetStatements(entity, balanceService.AnalysisInterval, balances);

            return statements.GetTotalInterest();
        }

    }
}
