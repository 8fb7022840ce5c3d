/*
 * Defines the calculated balance columns that an account grid can show, each working out its value
 * from balance data loaded in bulk for all displayed accounts rather than per row. The constructor
 * builds every column in InitFields; each column gets a value function that reads prepared
 * dictionaries from the shared Account2RecCalcFieldData, and a pre-fill action that loads those
 * dictionaries from the balance repository. Fill steps are keyed by DataFillTypes flags through
 * ExecOncePerFlag, so columns that read the same dictionary pass the same flag. Single-currency
 * variants also load currency rates and convert amounts with CurrencyRateCalcFieldHelper.
 * GetCustomDisplaySettingsForCalcProperties adds direction-symbol display settings to the numeric
 * columns.
 */
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Helpers;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
    /// <summary>
    /// Every column below is built with Account2Rec as the entity, long as the key and
    /// Account2RecCalcFieldData as the shared data object that the pre-fill actions populate and
    /// the value functions read.
    /// </summary>
    public class Account2RecCalcFieldConfig : BaseCalcFieldsConfig<Account2Rec, long, Account2RecCalcFieldData>
    {
        /// <summary>
        /// Text column that joins current, non-reconciled and reconciled balances, each with its
        /// direction symbol, into one string.
        /// </summary>
        public IEntityViewColumnConfig BalanceStr { get; private set; }

        /// <summary>
        /// Text column that joins the theoretical bank balance and the GL balance, each with its
        /// direction symbol, into one string.
        /// </summary>
        public IEntityViewColumnConfig TheoreticalBalanceStr { get; private set; }



        /// <summary>
        /// The numeric columns from here on come in pairs: a plain amount in the account's own
        /// currency and an InSingleCurrency twin that converts the same amount using the rates
        /// loaded for the rows.
        /// </summary>
        public IEntityViewColumnConfig CurrentBalance { get; private set; }

        public IEntityViewColumnConfig CurrentBalanceInSingleCurrency { get; private set; }

        public IEntityViewColumnConfig GLCurrentBalance { get; private set; }

        public IEntityViewColumnConfig GLCurrentBalanceInSingleCurrency { get; private set; }

        public IEntityViewColumnConfig ReconciledBalance { get; private set; }

        public IEntityViewColumnConfig ReconciledBalanceInSingleCurrency { get; private set; }

        public IEntityViewColumnConfig NonReconciledBalance { get; private set; }

        public IEntityViewColumnConfig NonReconciledBalanceInSingleCurrency { get; private set; }

        public IEntityViewColumnConfig TheoreticalBalance { get; private set; }

        public IEntityViewColumnConfig TheoreticalBalanceInSingleCurrency { get; private set; }

        public IEntityViewColumnConfig GLTheoreticalBalance { get; private set; }

        public IEntityViewColumnConfig GLTheoreticalBalanceInSingleCurrency { get; private set; }

        /// <summary>
        /// Difference between the theoretical bank balance and the GL balance, with the GL sign
        /// flipped for accounts whose directions are opposite.
        /// </summary>
        public IEntityViewColumnConfig TheoreticalBalanceDiscrepancy { get; private set; }

        public IEntityViewColumnConfig TheoreticalBalanceDiscrepancyInSingleCurrency { get; private set; }

        /// <summary>
        /// Backing field for AllConfigs; stays null until AllConfigs is first read.
        /// </summary>
        IEnumerable<IEntityViewColumnConfig> _allConfigs;
        /// <summary>
        /// Built lazily and then cached, so it holds the column objects that existed at the first
        /// read; InitFields runs in the constructor, so by then all 16 properties are set. Any new
        /// column property has to be added here as well, or it will not appear in the list.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ??
            (_allConfigs = new List<IEntityViewColumnConfig>
            {
                BalanceStr,
                TheoreticalBalanceStr,
                CurrentBalance,
                CurrentBalanceInSingleCurrency,
                GLCurrentBalance,
                GLCurrentBalanceInSingleCurrency,
                ReconciledBalance,
                ReconciledBalanceInSingleCurrency,
                NonReconciledBalance,
                NonReconciledBalanceInSingleCurrency,
                TheoreticalBalance,
                TheoreticalBalanceInSingleCurrency,
                GLTheoreticalBalance,
                GLTheoreticalBalanceInSingleCurrency,
                TheoreticalBalanceDiscrepancy,
                TheoreticalBalanceDiscrepancyInSingleCurrency
            });

        /// <summary>
        /// Taken from the container at field initialisation, which runs before the constructor
        /// body, so it is already set when the value functions built in InitFields capture it.
        /// </summary>
        private readonly IReconciliationDirectionConverter _converter = IocContainer.Get<IReconciliationDirectionConverter>();

        /// <summary>
        /// Cache for GetCustomDisplaySettingsForCalcProperties; filled on the first call and
        /// returned as is after that.
        /// </summary>
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        /// <summary>
        /// Column objects are created once per config instance, and everything else in the class
        /// reads the properties that InitFields sets.
        /// </summary>
        public Account2RecCalcFieldConfig()
        {
            InitFields();
        }

        /// <summary>
        /// Gives 14 of the 16 columns the amount-with-direction display settings; the two text
        /// columns are left out because their strings already contain the direction symbols.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            // The symbols are fetched on every call, but they only take effect on the first call,
            // when the cache below is built.
            var incomeSymbol = _converter.GetDirectionIncomeSymbol();
            var expenseSymbol = _converter.GetDirectionExpenseSymbol();
            // Each key is the property path of a column, so a column whose path is not listed here
            // gets no custom display settings.
            return _customCssForCalcProperties ??
                (_customCssForCalcProperties =
                new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
                {
                    { CurrentBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { CurrentBalanceInSingleCurrency.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { GLCurrentBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { GLCurrentBalanceInSingleCurrency.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { ReconciledBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { ReconciledBalanceInSingleCurrency.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { NonReconciledBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { NonReconciledBalanceInSingleCurrency.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { TheoreticalBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { TheoreticalBalanceInSingleCurrency.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { GLTheoreticalBalance.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { GLTheoreticalBalanceInSingleCurrency.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { TheoreticalBalanceDiscrepancy.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) },
                    { TheoreticalBalanceDiscrepancyInSingleCurrency.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.AmountWithDirectionCustomSettings(incomeSymbol, expenseSymbol) }
                });
        }

        /// <summary>
        /// Each member is a separate bit (1, 2, 4, 8, 16, 32), so the flags can be combined, and
        /// each one identifies one fill step passed to ExecOncePerFlag.
        /// </summary>
        [Flags]
        protected enum DataFillTypes
        {
            /// <summary>
            /// Flag passed with the rate loading in every InSingleCurrency pre-fill action.
            /// </summary>
            Rates = 1 << 0,
            TodayBalances = 1 << 1,
            /// <summary>
            /// Flag for loading BalancesForDateOrLast, which BalanceStr, CurrentBalance,
            /// ReconciledBalance, NonReconciledBalance and their single-currency twins read.
            /// </summary>
            LastBalances = 1 << 2,
            /// <summary>
            /// Flag for loading TheorBalancesForDateOrLast, which the theoretical, GL theoretical
            /// and discrepancy columns read.
            /// </summary>
            TheoreticalBalances = 1 << 3,
            /// <summary>
            /// Flag for loading Account2OppositeDirectionMap, needed only by the two discrepancy
            /// columns.
            /// </summary>
            IsOppositeDirections = 1 << 4,
            /// <summary>
            /// Flag for loading GlBalancesForDateOrLast, needed only by the two GLCurrentBalance
            /// columns.
            /// </summary>
            CurrentGlBalances = 1 << 5
        }

        /// <summary>
        /// Loads the latest balances, up to the requested date, for all accounts in the current
        /// rows and stores them in data.BalancesForDateOrLast, keyed by account id.
        /// </summary>
        private void FillLastBalances(Account2RecCalcFieldData data, IEnumerable<object[]> fieldValues, IDictionary<string, string> entityParams)
        {
            ExecOncePerFlag(DataFillTypes.LastBalances, data, () =>
            {
                // Every column puts the entity Id as its first sub-property, so t[0] is the
                // account id of each row; the query is deferred and runs when the repository
                // enumerates it.
                var entityIds = fieldValues.Select(t => t[0]);

                // With no BalanceDate parameter, DateTime.MaxValue stands for no upper date limit.
                var balanceDate = DateTime.MaxValue;

                // The parameter must be present and non-empty; for example, a request without
                // BalanceDate, or with BalanceDate set to an empty string, keeps
                // DateTime.MaxValue.
                if (entityParams.ContainsKey("BalanceDate") && !string.IsNullOrEmpty(entityParams["BalanceDate"]))
                    balanceDate = SlidingDateCalculator.CalculateDate(entityParams["BalanceDate"]);

                var balanceRepository = IocContainer.Get<IAccountBalanceRepository>();

                // Cast<long> throws if an id is not boxed as a long, and ToDictionary throws if
                // the repository returns two results with the same AccId, so it must return at
                // most one balance per account.
                data.BalancesForDateOrLast = balanceRepository
                    .GetBalancesByDate(entityIds.Cast<long>(), balanceDate, true, true)
                    .ToDictionary(t => t.AccId, t => t);
            });
        }

        /// <summary>
        /// Same steps as FillLastBalances, but it loads theoretical bank and GL balances into
        /// data.TheorBalancesForDateOrLast under its own flag.
        /// </summary>
        private void FillTheoreticalBalances(Account2RecCalcFieldData data, IEnumerable<object[]> fieldValues, IDictionary<string, string> entityParams)
        {
            ExecOncePerFlag(DataFillTypes.TheoreticalBalances, data, () =>
            {
                var entityIds = fieldValues.Select(t => t[0]);

                var balanceDate = DateTime.MaxValue;

                // The date is worked out the same way as in FillLastBalances, so plain and
                // theoretical columns shown together use the same date for one request.
                if (entityParams.ContainsKey("BalanceDate") && !string.IsNullOrEmpty(entityParams["BalanceDate"]))
                    balanceDate = SlidingDateCalculator.CalculateDate(entityParams["BalanceDate"]);

                var balanceRepository = IocContainer.Get<IAccountBalanceRepository>();

                // The third argument here is false, whereas FillLastBalances passes true; the
                // repository defines what these flags mean.
                data.TheorBalancesForDateOrLast = balanceRepository
                    .GetTheoreticalBalancesForDate(entityIds.Cast<long>(), balanceDate, false, true)
                    .ToDictionary(t => t.AccId, t => t);
            });
        }

        /// <summary>
        /// Loads the totalled GL balances for each bank account into data.GlBalancesForDateOrLast,
        /// using the same date rules as the other balance fills.
        /// </summary>
        private void FillGlBalances(Account2RecCalcFieldData data, IEnumerable<object[]> fieldValues, IDictionary<string, string> entityParams)
        {
            ExecOncePerFlag(DataFillTypes.CurrentGlBalances, data, () =>
            {
                var entityIds = fieldValues.Select(t => t[0]);

                var balanceDate = DateTime.MaxValue;

                if (entityParams.ContainsKey("BalanceDate") && !string.IsNullOrEmpty(entityParams["BalanceDate"]))
                    balanceDate = SlidingDateCalculator.CalculateDate(entityParams["BalanceDate"]);

                var balanceRepository = IocContainer.Get<IAccountBalanceRepository>();

                // The results are keyed by AccId, so the GL columns look them up with the bank
                // account id taken from the row.
                data.GlBalancesForDateOrLast = balanceRepository
                    .GetGLsTotalizedBalanceByBnkAccForDate(entityIds.Cast<long>(), balanceDate, true)
                    .ToDictionary(t => t.AccId, t => t);
            });
        }

        /// <summary>
        /// Loads the map that tells, for each account id, whether the account and its GL run in
        /// opposite directions; only the discrepancy columns use it.
        /// </summary>
        private void FillOppositeDirection(Account2RecCalcFieldData data, IEnumerable<object[]> fieldValues)
        {
            ExecOncePerFlag(DataFillTypes.IsOppositeDirections, data, () =>
            {
                // The ids are copied into an array before the helper is called, unlike the balance
                // fills, which pass a deferred sequence.
                var ids = fieldValues.Select(t => t[0]).Cast<long>().ToArray();
                // The discrepancy columns read this map with an indexer, not GetValueOrDefault, so
                // the helper has to return an entry for every id passed in, or those columns throw
                // KeyNotFoundException.
                data.Account2OppositeDirectionMap = (RcnInfoHelper.IsOppositeDirectionByAccounts(ids));
            });
        }

        /// <summary>
        /// Each column is built by CalculatedColumnConfig.Create from four things: its
        /// sub-properties, whose values arrive in order in p; a value function (p, data); a column
        /// name; and a caption and result type. SetPreFillAction then attaches the loader that
        /// fills data before the value functions run.
        /// </summary>
        private void InitFields()
        {
            BalanceStr = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                new[]
                {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id)
                },
                (p, data) =>
                {
                    // p[0] is the Id sub-property declared above.
                    var id = (long)p[0];
                    // An account missing from the loaded dictionary gets a newly constructed
                    // BalanceResult instead of throwing, so its row shows that object's default
                    // amounts.
                    var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());

                    // The not-initialised prefix is argument {3} but is placed first in the
                    // pattern; for an initialised balance the text reads "Cur: a; NR: b; R: c",
                    // and otherwise it starts with SR.BalNotInitialized and a space. The invariant
                    // culture keeps the format the same for every user locale, and the row id is
                    // passed to GetJsonValue along with the text.
                    var res = EntityViewParameters.GetJsonValue(string.Format(Cult.Inv(),
                       "{3}Cur: {0}; NR: {1}; R: {2}",
                        _converter.GetAmountWithDirectionSymbol(balance.CurrentBalance),
                        _converter.GetAmountWithDirectionSymbol(balance.NonReconciledBalance),
                        _converter.GetAmountWithDirectionSymbol(balance.ReconciledBalance),
                        balance.Inited ? string.Empty : SR.BalNotInitialized + " "), p[0]);
                    return res;
                },
            "BalanceStr",
            SR.Balance,
            typeof(string)).SetPreFillAction(FillLastBalances);

            // Works like BalanceStr but reads the theoretical dictionary, so its pre-fill action
            // must be FillTheoreticalBalances and not FillLastBalances.
            TheoreticalBalanceStr = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
               new[]
               {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id)
                },
               (p, data) =>
               {
                   var id = (long)p[0];
                   // A missing account falls back to a new TheoreticalBalanceResult, as the plain
                   // balance columns fall back to a new BalanceResult.
                   var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());

                   // Gives "B: bank; GL: gl;" with the same not-initialised prefix rule as
                   // BalanceStr; here the prefix is argument {2}.
                   var res = EntityViewParameters.GetJsonValue(string.Format(Cult.Inv(),
                        "{2}B: {0}; GL: {1};", _converter.GetAmountWithDirectionSymbol(balance.BankBalance),
                        _converter.GetAmountWithDirectionSymbol(balance.GLBalance),
                        balance.Inited ? string.Empty : SR.BalNotInitialized + " "), p[0]);
                   return res;
               },
           "TheoreticalBalanceStr",
           SR.TheorBalance,
           typeof(string)).SetPreFillAction(FillTheoreticalBalances);

            // Returns the raw decimal; the direction symbol is added only through the display
            // settings from GetCustomDisplaySettingsForCalcProperties.
            CurrentBalance = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                new[]
                {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                },
                (p, data) =>
                {
                    var id = (long)p[0];
                    var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());

                    return balance.CurrentBalance;
                },
            "CurrentBalance",
            SR.CurrentBalance,
            typeof(decimal)).SetPreFillAction(FillLastBalances);

            // Adds Master.Currency.Id as a second sub-property, so each row also carries the
            // account's currency for the conversion.
            CurrentBalanceInSingleCurrency = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                new[]
                {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                    new SubPropertyConfig<Account2Rec>(entity => entity.Master.Currency.Id),
                },
                (p, data) =>
                {
                    var id = (long)p[0];
                    // The currency Id is cast to string, so that property must hold a string code;
                    // any other type throws InvalidCastException here.
                    var currencyCode = (string)p[1];
                    var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());
                    // Converts the account's current balance from its own currency using the rates
                    // that the pre-fill action stored in data.Rates.
                    return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.CurrentBalance);
                },
            "CurrentBalanceInSingleCurrency",
            SR.CurrentBalanceInSingleCurrency,
            typeof(decimal)).SetPreFillAction((d, f, e) =>
            {
                // sourceCurrencyIndex: 1 points at the currency sub-property in p[1], so it must
                // change if the sub-properties are reordered.
                CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1,
                    mFlag: DataFillTypes.Rates);
                // Both the rates and the balances must be loaded before the value function runs,
                // because it reads data.Rates and data.BalancesForDateOrLast.
                FillLastBalances(d, f, e);
            });

            // Reads the same BalancesForDateOrLast entry as CurrentBalance, under the same flag,
            // so both columns can share one load.
            ReconciledBalance = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                new[]
                {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                },
                (p, data) =>
                {
                    var id = (long)p[0];
                    var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());

                    return balance.ReconciledBalance;
                },
            "ReconciledBalance",
            SR.ReconciledBalance,
            typeof(decimal)).SetPreFillAction(FillLastBalances);

            // Same pattern as CurrentBalanceInSingleCurrency, applied to the reconciled amount.
            ReconciledBalanceInSingleCurrency = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                new[]
                {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                    new SubPropertyConfig<Account2Rec>(entity => entity.Master.Currency.Id),
                },
                (p, data) =>
                {
                    var id = (long)p[0];
                    var currencyCode = (string)p[1];
                    var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());
                    return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.ReconciledBalance);
                },
            "ReconciledBalanceInSingleCurrency",
            SR.ReconciledBalanceInSingleCurrency,
            typeof(decimal)).SetPreFillAction((d, f, e) =>
            {
                CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1,
                    mFlag: DataFillTypes.Rates);
                FillLastBalances(d, f, e);
            });

            // Reads the non-reconciled amount from the same loaded balance entry.
            NonReconciledBalance = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                new[]
                {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                },
                (p, data) =>
                {
                    var id = (long)p[0];
                    var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());

                    return balance.NonReconciledBalance;
                },
            "NonReconciledBalance",
            SR.NonReconciledBalance,
            typeof(decimal)).SetPreFillAction(FillLastBalances);

            // Same pattern as CurrentBalanceInSingleCurrency, applied to the non-reconciled
            // amount.
            NonReconciledBalanceInSingleCurrency = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                new[]
                {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                    new SubPropertyConfig<Account2Rec>(entity => entity.Master.Currency.Id),
                },
                (p, data) =>
                {
                    var id = (long)p[0];
                    var currencyCode = (string)p[1];
                    var balance = data.BalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());
                    return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.NonReconciledBalance);
                },
            "NonReconciledBalanceInSingleCurrency",
            SR.NonReconciledBalanceInSingleCurrency,
            typeof(decimal)).SetPreFillAction((d, f, e) =>
            {
                CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1,
                    mFlag: DataFillTypes.Rates);
                FillLastBalances(d, f, e);
            });

            // The bank side of the theoretical balance; GLTheoreticalBalance below reads the GL
            // side of the same entry.
            TheoreticalBalance = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
               new[]
               {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
               },
               (p, data) =>
               {
                   var id = (long)p[0];
                   var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());

                   return balance.BankBalance;
               },
               "TheoreticalBalance",
               SR.TheoreticalBalance,
               typeof(decimal)).SetPreFillAction(FillTheoreticalBalances);

            // Converts the theoretical bank balance, so it combines the Rates and
            // TheoreticalBalances fills.
            TheoreticalBalanceInSingleCurrency = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
               new[]
               {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                    new SubPropertyConfig<Account2Rec>(entity => entity.Master.Currency.Id),
               },
               (p, data) =>
               {
                   var id = (long)p[0];
                   var currencyCode = (string)p[1];
                   var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());
                   return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.BankBalance);
               },
           "TheoreticalBalanceInSingleCurrency",
           SR.TheoreticalBalanceInSingleCurrency,
           typeof(decimal)).SetPreFillAction((d, f, e) =>
           {
               CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1,
                    mFlag: DataFillTypes.Rates);
               FillTheoreticalBalances(d, f, e);
           });

            // Uses the totalled GL dictionary, but a missing account falls back to a new
            // BalanceResult, the same type as the plain balance columns.
            GLCurrentBalance = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                   new[]
                   {
                        new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                   },
                   (p, data) =>
                   {
                       var id = (long)p[0];
                       var balance = data.GlBalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());

                       return balance.CurrentBalance;
                   },
               "GLCurrentBalance",
               SR.GLCurrentBalance,
               typeof(decimal)).SetPreFillAction(FillGlBalances);

            // Converts the GL current balance, so its pre-fill action loads both the rates and the
            // GL balances.
            GLCurrentBalanceInSingleCurrency = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
               new[]
               {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                    new SubPropertyConfig<Account2Rec>(entity => entity.Master.Currency.Id),
               },
               (p, data) =>
               {
                   var id = (long)p[0];
                   var currencyCode = (string)p[1];
                   var balance = data.GlBalancesForDateOrLast.GetValueOrDefault(id, new BalanceResult());
                   return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.CurrentBalance);
               },
           "GLCurrentBalanceInSingleCurrency",
           SR.GLCurrentBalanceInSingleCurrency,
           typeof(decimal)).SetPreFillAction((d, f, e) =>
           {
               CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1,
                    mFlag: DataFillTypes.Rates);
               FillGlBalances(d, f, e);
           });

            // Reads GLBalance from the theoretical dictionary, not from GlBalancesForDateOrLast,
            // so it shares its data load with TheoreticalBalance.
            GLTheoreticalBalance = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
              new[]
              {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
              },
              (p, data) =>
              {
                  var id = (long)p[0];
                  var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());

                  return balance.GLBalance;
              },
              "GLTheoreticalBalance",
              SR.GLTheoreticalBalance,
              typeof(decimal)).SetPreFillAction(FillTheoreticalBalances);

            // Same conversion pattern, applied to the theoretical GL balance.
            GLTheoreticalBalanceInSingleCurrency = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
               new[]
               {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                    new SubPropertyConfig<Account2Rec>(entity => entity.Master.Currency.Id),
               },
               (p, data) =>
               {
                   var id = (long)p[0];
                   var currencyCode = (string)p[1];
                   var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());
                    return CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.GLBalance);
               },
           "GLTheoreticalBalanceInSingleCurrency",
           SR.GLTheoreticalBalanceInSingleCurrency,
           typeof(decimal)).SetPreFillAction((d, f, e) =>
           {
               CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1,
                    mFlag: DataFillTypes.Rates);
               FillTheoreticalBalances(d, f, e);
           });

            // The only column that needs two different non-rate loads: theoretical balances and
            // the opposite-direction map.
            TheoreticalBalanceDiscrepancy = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
              new[]
              {
                    new SubPropertyConfig<Account2Rec>(entity => entity.Id),
              },
              (p, data) =>
              {
                  var id = (long)p[0];
                  var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());
                  var needToMultiplyGLWith = data.Account2OppositeDirectionMap[id]; // Если разнонаправленные счета, то меняем направление остатка ГК (фактически -1)
                  // For example, bank 100 and GL 100 in the same direction give 100 − 100 = 0;
                  // bank 100 and GL −100 in opposite directions give 100 − (−100 × −1) = 0; bank
                  // 100 and GL 100 in opposite directions give 100 − (100 × −1) = 200.
                  return balance.BankBalance - balance.GLBalance * (needToMultiplyGLWith ? -1 : +1);
              },
              "TheoreticalBalanceDiscrepancy",
              SR.TheoreticalBalanceDiscrepancy,
              typeof(decimal)).SetPreFillAction((d, f, e) =>
              {
                  // Both fills must run before the value function, which reads
                  // TheorBalancesForDateOrLast and indexes Account2OppositeDirectionMap.
                  FillTheoreticalBalances(d, f, e);
                  FillOppositeDirection(d, f);
              });

            // Needs three loads: rates, theoretical balances and the direction map.
            TheoreticalBalanceDiscrepancyInSingleCurrency = CalculatedColumnConfig<Account2Rec, long, Account2RecCalcFieldData>.Create(
                  new[]
                  {
                        new SubPropertyConfig<Account2Rec>(entity => entity.Id),
                        new SubPropertyConfig<Account2Rec>(entity => entity.Master.Currency.Id),
                  },
                  (p, data) =>
                  {
                      var id = (long)p[0];
                      var currencyCode = (string)p[1];
                      var balance = data.TheorBalancesForDateOrLast.GetValueOrDefault(id, new TheoreticalBalanceResult());
                      // Each side is converted separately with the same currency code and rate
                      // data, and only then subtracted.
                      var glBalance = CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.GLBalance);
                      var bnkBalance = CurrencyRateCalcFieldHelper.GetAvgAmountInOneCurrencyFromPreparedData(data.Rates, currencyCode, balance.BankBalance);
                      var needToMultiplyGLWith = data.Account2OppositeDirectionMap[id]; // Если разнонаправленые счета, то меняем направление остатка ГК (фактически -1)
                      // Uses the same sign rule as TheoreticalBalanceDiscrepancy, applied to the
                      // converted amounts.
                      return bnkBalance - glBalance * (needToMultiplyGLWith ? -1 : +1);
                  },
               "TheoreticalBalanceDiscrepancyInSingleCurrency",
               SR.TheoreticalBalanceDiscrepancyInSingleCurrency,
               typeof(decimal)).SetPreFillAction((d, f, e) =>
               {
                   // Loads all three datasets the value function needs; a missing direction entry
                   // still throws at the indexer above.
                   CurrencyRateCalcFieldHelper.FillRatesBase(d, f, e, sourceCurrencyIndex: 1,
                        mFlag: DataFillTypes.Rates);
                   FillTheoreticalBalances(d, f, e);
                   FillOppositeDirection(d, f);
               });
        }
    }
}
