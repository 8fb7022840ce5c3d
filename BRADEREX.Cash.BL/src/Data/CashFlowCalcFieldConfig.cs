/*
 * Defines the calculated grid columns for CashFlow rows. Each column lists entity sub-properties
 * in a fixed order, and a lambda turns the resulting object array into the shown value. The
 * constructor builds every column once through InitFields. AllConfigs and the display-settings map
 * then cache collections built from those properties, so they depend on InitFields having run
 * first. The two single-currency columns use a pre-fill action that loads rates into the shared
 * CashFlowCalcFieldData before the per-row lambda reads data.Rates. The two formatted amount
 * columns add an Excel action that swaps the calculated column for raw columns on export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Extensions;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowCalcFieldConfig : BaseCalcFieldsConfig<CashFlow, long, CashFlowCalcFieldData>
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the converter is already resolved
        /// when InitFields uses it for the formatted, direction and balance columns.
        /// </summary>
        private readonly ICashDirectionConverter _converter = IocContainer.Get<ICashDirectionConverter>();

        /// <summary>
        /// Stays null until AllConfigs is first read, then the ??= builds the list once and reuses
        /// it.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs = null;
        /// <summary>
        /// Cached the same way as _allConfigs, on the first call to
        /// GetCustomDisplaySettingsForCalcProperties.
        /// </summary>
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties = null;
        public IEntityViewColumnConfig TrnAmountInSingleCurrency { get; private set; }
        public IEntityViewColumnConfig TrnAmountFormatted { get; private set; }
        public IEntityViewColumnConfig CntrvAmountInSingleCurrency { get; private set; }
        public IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }
        public IEntityViewColumnConfig TrnAmountAccordingToDirection { get; private set; }
        public IEntityViewColumnConfig CntrvAmountAccordingToDirection { get; private set; }
        public IEntityViewColumnConfig TrnDirection { get; private set; }
        public IEntityViewColumnConfig CcyRate { get; private set; }
        public IEntityViewColumnConfig Origin { get; private set; }
        public IEntityViewColumnConfig OpeningBalanceOnTrnDate { get; private set; }
        public IEntityViewColumnConfig ClosingBalanceOnTrnDate { get; private set; }
        public IEntityViewColumnConfig OpeningBalanceOnValueDate { get; private set; }
        public IEntityViewColumnConfig ClosingBalanceOnValueDate { get; private set; }

        /// <summary>
        /// Built lazily from the properties InitFields assigned in the constructor, so the entries
        /// are the finished column configs. The list order is the order callers see.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs =>
            _allConfigs ??= new List<IEntityViewColumnConfig>
                {
                    TrnAmountFormatted,
                    CntrvAmountFormatted,
                    TrnAmountInSingleCurrency,
                    CntrvAmountInSingleCurrency,
                    TrnAmountAccordingToDirection,
                    CntrvAmountAccordingToDirection,
                    TrnDirection,
                    CcyRate,
                    Origin,
                    OpeningBalanceOnTrnDate,
                    ClosingBalanceOnTrnDate,
                    OpeningBalanceOnValueDate,
                    ClosingBalanceOnValueDate
                };

        /// <summary>
        /// Only the six amount columns get entries, keyed by each column's property path. The two
        /// formatted columns get FormattedDecimalCssSettings and the four numeric ones get
        /// DecimalCssSettings. Origin, direction, rate and balance columns have no custom settings.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            GetCustomDisplaySettingsForCalcProperties() =>
            _customCssForCalcProperties ??= new Dictionary<PropertyPathInfo,
                    EntityViewColumnCustomDisplaySettings>
                {
                    [TrnAmountFormatted.Column.GetPropertyPathInfo()] =
                            EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
                    [CntrvAmountFormatted.Column.GetPropertyPathInfo()] =
                            EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
                    [TrnAmountInSingleCurrency.Column.GetPropertyPathInfo()] =
                            EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings,
                    [CntrvAmountInSingleCurrency.Column.GetPropertyPathInfo()] =
                            EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings,
                    [TrnAmountAccordingToDirection.Column.GetPropertyPathInfo()] =
                            EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings,
                    [CntrvAmountAccordingToDirection.Column.GetPropertyPathInfo()] =
                            EntityViewColumnCustomDisplaySettingsHelper.DecimalCssSettings
                };

        public CashFlowCalcFieldConfig()
        {
            InitFields();
        }

        protected void InitFields()
        {
            // Unboxing p[0] with (byte) works only if Origin.Id arrives boxed as a byte; any other
            // numeric type throws InvalidCastException.
            Origin = CalculatedColumnConfig<CashFlow, long, CashFlowCalcFieldData>
                                .Create(
                                    SubPropertyConfig<CashFlow>.Single(entity => entity.Origin.Id),
                                    (p, _) => new CashFlowOrigin((byte)p[0]).Description,
                                    propertyName: "Origin",
                                    caption: SR.Origin,
                                    dataType: typeof(string))
                            .SetIsSortable();

            // Sub-property order is amount, currency id, IsDebit. The lambda indexes p by these
            // positions, and the pre-fill action's sourceCurrencyIndex: 1 points at the currency
            // id, so reordering must update both.
            TrnAmountInSingleCurrency = CalculatedColumnConfig<CashFlow, long, CashFlowCalcFieldData>
                .Create(
                    new[] { SubPropertyConfig<CashFlow>.New(entity => entity.TrnAmount),
                    SubPropertyConfig<CashFlow>.New(entity => entity.TrnCurrency.Id),
                    SubPropertyConfig<CashFlow>.New(entity => entity.IsDebit) },
                    (p, data) =>
                    {
                        // Unboxing casts need the exact boxed types: decimal, string and bool.
                        decimal amount = (decimal) p[0];
                        string currId = (string) p[1];
                        bool isDebit = (bool) p[2];

                        // Reads rates the pre-fill action placed in data.Rates, so the conversion
                        // depends on that action having run for the same data object.
                        return CurrencyRateCalcFieldHelper.GetAmountInOneCurrencyFromPreparedData(data.Rates, currId,
                            amount, isDebit);
                    },
                    propertyName: "TrnAmountInSingleCurrency",
                    caption: SR.TrnAmountInSingleCurrency,
                    dataType: typeof(decimal))
                .SetIsSortable()
                .SetPreFillAction((data, fieldValues, entitySpecificParams) =>
                {
                    // CurrenciesSet1 marks this fill as belonging to the TrnAmount column; the
                    // CntrvAmountInSingleCurrency column passes CurrenciesSet2 with the same index
                    // 1.
                    CurrencyRateCalcFieldHelper.FillRatesBase(
                        data,
                        fieldValues,
                        entitySpecificParams,
                        sourceCurrencyIndex: 1,
                        mFlag: DataFillType.CurrenciesSet1);
                });

            // The helper's result is cast to CalculatedColumnConfig<CashFlow, long, object> to
            // reach SetIsSortable and SetExcelAction; an explicit cast to another runtime type
            // would throw InvalidCastException.
            TrnAmountFormatted = ((CalculatedColumnConfig<CashFlow, long, object>)EntityViewParamsExtensions
                .GetAmountFormattedColumnConfig<CashFlow, long>(entity => entity.TrnAmount
                    , entity => entity.IsDebit
                    , entity => entity.TrnCurrency
                    , "TrnAmountFormatted"
                    , SR.TrnAmount
                    , _converter
                ))
                .SetIsSortable()
                .SetExcelAction((config, parameters, curCalcColumn) =>
                {
                    // The action receives the config as a base type, so it is cast back to reach
                    // TrnDirection.
                    var typedConfig = (CashFlowCalcFieldConfig) config;
                    // The formatted text column is dropped from the export and replaced by the raw
                    // amount, currency id and direction columns below.
                    curCalcColumn.XLExclude = true;

                    // Reuses a direction column the user already has in the view, matched by
                    // property path with an invariant comparison. Only when none exists does it
                    // fall back to this config's own TrnDirection column.
                    var dirColumn = parameters.Columns
                        .FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath,
                            StringComparison.InvariantCulture));
                    dirColumn ??= typedConfig.TrnDirection.Column;

                    // The raw amount column copies the calculated column's order, aggregate and
                    // caption so it takes its place in the sheet.
                    var amountColumn =
                        parameters
                            .AddColumn<CashFlow, long>(entity => entity.TrnAmount);
                    amountColumn.Order = curCalcColumn.Order;
                    amountColumn.Aggregate = curCalcColumn.Aggregate;
                    amountColumn.Caption = curCalcColumn.Caption;
                    // The path to the currency's DecimalsNumber lets the export format each amount
                    // with its own currency's precision.
                    PropertyPathInfo decsNumInfo =
                        PropertyPathInfo.New<CashFlow>(entity => entity.TrnCurrency.DecimalsNumber);
                    amountColumn.XLDecsNumPropPath = decsNumInfo.PropertyPathWithRoot;

                    // Currency id and direction columns share the same order value, so they sit
                    // beside the amount.
                    parameters.AddColumn<CashFlow, long>(entity => entity.TrnCurrency.Id)
                        .Order = curCalcColumn.Order;
                    parameters.AddCalcColumnForExcel<CashFlowCalcFieldConfig>(dirColumn, curCalcColumn.Order);
                });

            // Same shape as TrnAmountInSingleCurrency, but it converts Amount from the account
            // master currency. It uses CurrenciesSet2 so its rate fill is told apart from the
            // TrnAmount one.
            CntrvAmountInSingleCurrency = CalculatedColumnConfig<CashFlow, long, CashFlowCalcFieldData>
                .Create(
                    new[] { SubPropertyConfig<CashFlow>.New(entity => entity.Amount),
                    SubPropertyConfig<CashFlow>.New(entity => entity.Account.Master.Currency.Id),
                    SubPropertyConfig<CashFlow>.New(entity => entity.IsDebit) },
                    (p, data) =>
                    {
                        decimal amount = (decimal) p[0];
                        string currId = (string) p[1];
                        bool isDebit = (bool) p[2];

                        return CurrencyRateCalcFieldHelper.GetAmountInOneCurrencyFromPreparedData(data.Rates, currId,
                            amount, isDebit);
                    },
                    propertyName: "CntrvAmountInSingleCurrency",
                    caption: SR.CntrvAmountInSingleCurrency,
                    dataType: typeof(decimal))
                .SetIsSortable()
                .SetPreFillAction((data, fieldValues, entitySpecificParams) =>
                {
                    CurrencyRateCalcFieldHelper.FillRatesBase(
                        data,
                        fieldValues,
                        entitySpecificParams,
                        sourceCurrencyIndex: 1,
                        mFlag: DataFillType.CurrenciesSet2);
                });

            // Mirrors TrnAmountFormatted using Amount and the account master currency instead of
            // TrnAmount and TrnCurrency.
            CntrvAmountFormatted = ((CalculatedColumnConfig<CashFlow, long, object>)EntityViewParamsExtensions
                .GetAmountFormattedColumnConfig<CashFlow, long>(entity => entity.Amount
                    , entity => entity.IsDebit
                    , entity => entity.Account.Master.Currency
                    , "CntrvAmountFormatted"
                    , SR.Amount
                    , _converter
                ))
                .SetIsSortable()
                .SetExcelAction((calcConfig, parameters, curCalcColumn) =>
                {
                    // Same export swap as for TrnAmountFormatted; only the amount, decimals and
                    // currency paths differ.
                    var typedConfig = (CashFlowCalcFieldConfig) calcConfig;
                    curCalcColumn.XLExclude = true;

                    var dirColumn = parameters.Columns
                        .FirstOrDefault(t => string.Equals(t.PropertyPath, typedConfig.TrnDirection.Column.PropertyPath,
                            StringComparison.InvariantCulture));
                    dirColumn ??= typedConfig.TrnDirection.Column;

                    var amountColumn =
                        parameters
                            .AddColumn<CashFlow, long>(entity => entity.Amount);
                    amountColumn.Order = curCalcColumn.Order;
                    amountColumn.Aggregate = curCalcColumn.Aggregate;
                    amountColumn.Caption = curCalcColumn.Caption;
                    PropertyPathInfo decsNumInfo =
                        PropertyPathInfo.New<CashFlow>(entity => entity.Account.Master.Currency.DecimalsNumber);

                    amountColumn.XLDecsNumPropPath = decsNumInfo.PropertyPathWithRoot;

                    parameters
                        .AddColumn<CashFlow, long>(entity => entity.Account.Master.Currency.Id)
                        .Order = curCalcColumn.Order;
                    parameters.AddCalcColumnForExcel<CashFlowCalcFieldConfig>(dirColumn, curCalcColumn.Order);
                });

            // Sign is applied from IsDebit by AmountAccordingToDirection, giving a sortable
            // decimal in place of formatted text.
            TrnAmountAccordingToDirection = CalculatedColumnConfig<CashFlow, long, CashFlowCalcFieldData>
                .Create(
                    new[] { SubPropertyConfig<CashFlow>.New(entity => entity.TrnAmount),
                    SubPropertyConfig<CashFlow>.New(entity => entity.IsDebit) },
                    (p, _) => EntityViewParamsExtensions.AmountAccordingToDirection((decimal) p[0], (bool) p[1]),
                    propertyName: "TrnAmountAccordingToDirection",
                    caption: SR.TrnAmountWithDir,
                    dataType: typeof(decimal))
                .SetIsSortable();

            CntrvAmountAccordingToDirection = CalculatedColumnConfig<CashFlow, long, CashFlowCalcFieldData>
                .Create(
                    new[] { SubPropertyConfig<CashFlow>.New(entity => entity.Amount),
                    SubPropertyConfig<CashFlow>.New(entity => entity.IsDebit) },
                    (p, _) => EntityViewParamsExtensions.AmountAccordingToDirection((decimal) p[0], (bool) p[1]),
                    propertyName: "CntrvAmountAccordingToDirection",
                    caption: SR.CntrvAmountWithDir,
                    dataType: typeof(decimal))
                .SetIsSortable();

            // Uses object as the data type since it needs no prepared data. The filter string has
            // the form "label:symbol;label:symbol". Its true option carries the expense symbol and
            // its false option the income symbol, matching how BoolToSymbol renders IsDebit.
            TrnDirection = CalculatedColumnConfig<CashFlow, long, object>
                .Create(
                    SubPropertyConfig<CashFlow>.Single(entity => entity.IsDebit),
                    (p, _) => _converter.BoolToSymbol((bool) p[0]),
                    propertyName: "TrnDirection",
                    caption: SR.Direction,
                    dataType: typeof(string),
                    filters: MiroLin.Tech.BL.SR.GridFilterIsTrue + ":" + _converter.GetDirectionExpenseSymbol() + ";" +
                             MiroLin.Tech.BL.SR.GridFilterIsFalse + ":" + _converter.GetDirectionIncomeSymbol()
                )
                .SetIsSortable();

            // p[0] (Id) is read but not used by the lambda. Only Amount and TrnAmount feed the
            // rate.
            CcyRate = CalculatedColumnConfig<CashFlow, long, CashFlowCalcFieldData>
                .Create(
                    new[] { SubPropertyConfig<CashFlow>.New(entity => entity.Id),
                    SubPropertyConfig<CashFlow>.New(entity => entity.Amount),
                    SubPropertyConfig<CashFlow>.New(entity => entity.TrnAmount) },
                    (p, _) =>
                    {
                        decimal amount = (decimal) p[1];
                        decimal trnAmount = (decimal) p[2];

                        // Rate is Amount divided by TrnAmount, passed with 6 as the decimal count.
                        // For example, Amount 110 and TrnAmount 100 give 1.1, returned as a
                        // culture-formatted string.
                        return MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDecimalString(amount / trnAmount, 6);
                    },
                    propertyName: "CcyRate",
                    caption: BRADEREX.GeneralSetup.BL.SR.CalcRate,
                    dataType: typeof(string)
                ).SetIsSortable();

            // Four balance columns cover opening and closing balances by TrnDate and by ValueDate.
            OpeningBalanceOnTrnDate =
                GetBalanceCalcCol(byTrnDate: true, "OpeningBalanceOnTrnDate", SR.OpeningBalanceOnTrnDate,
                    isOpenBalance: true);
            ClosingBalanceOnTrnDate =
                GetBalanceCalcCol(byTrnDate: true, "ClosingBalanceOnTrnDate", SR.ClosingBalanceOnTrnDate,
                    isOpenBalance: false);
            OpeningBalanceOnValueDate =
                GetBalanceCalcCol(byTrnDate: false, "OpeningBalanceOnValueDate", SR.OpeningBalanceOnValueDate,
                    isOpenBalance: true);
            ClosingBalanceOnValueDate =
                GetBalanceCalcCol(byTrnDate: false, "ClosingBalanceOnValueDate", SR.ClosingBalanceOnValueDate,
                    isOpenBalance: false);
        }

        /// <summary>
        /// Builds one balance column. The date sub-property is ValueDate unless byTrnDate swaps it
        /// for TrnDate. The order account id, currency id, decimals number, date must match the
        /// indexes GetBalanceByDate reads. These columns are not made sortable.
        /// </summary>
        private IEntityViewColumnConfig GetBalanceCalcCol(bool byTrnDate, string calcFieldPropName, string localization,
            bool isOpenBalance)
        {
            var subPropertyConfig =
                SubPropertyConfig<CashFlow>.New(e => e.ValueDate);
            if (byTrnDate)
                subPropertyConfig = SubPropertyConfig<CashFlow>.New(e => e.TrnDate);

            return CalculatedColumnConfig<CashFlow, long, CashFlowCalcFieldData>
                .Create(
                    new[] { SubPropertyConfig<CashFlow>.New(entity => entity.Account.Id),
                    SubPropertyConfig<CashFlow>.New(entity => entity.TrnCurrency.Id),
                    SubPropertyConfig<CashFlow>.New(entity => entity.TrnCurrency.DecimalsNumber),
                    subPropertyConfig },
                    (p, _) => GetBalanceByDate(p, isOpenBalance, byTrnDate),
                    propertyName: calcFieldPropName,
                    caption: localization,
                    dataType: typeof(string)
                );
        }

        /// <summary>
        /// Opening asks for the day before the row's date and closing for the date itself. For
        /// example, a row dated the 10th gets its opening from the 9th and its closing from the
        /// 10th.
        /// </summary>
        private string GetBalanceByDate(object[] p, bool isOpening, bool byTrnDate)
        {
            long accountId = (long) p[0];
            string currencyId = (string) p[1];
            // Unboxing requires DecimalsNumber to arrive boxed as a byte, as with Origin.
            byte decimalsNumber = (byte) p[2];
            DateTime date = (DateTime) p[3];
            if (isOpening)
            {
                date = date.AddDays(-1);
            }

            // Resolved and queried on every evaluation, so each shown balance cell costs one
            // repository call.
            var repo = IocContainer.Get<IAccountCfBalanceRepository>();
            // Passes a single account id, and only the first returned balance is used below.
            var balances = repo.GetBalancesByDate(new[] {accountId}, date, byTrnDate, true).ToList();

            // Splits the balance into magnitude and sign. For example, -250.5 becomes 250.5 with
            // isNegative true, and the converter then renders the direction symbol.
            decimal curBalance = balances[0].CurrentBalance;
            bool isNegative = curBalance < 0;

            // Formats with the row currency's decimals, so the balance shows the same precision as
            // that currency's amounts.
            return _converter.GetFormattedAmountWithDirectionSymbol(Math.Abs(curBalance), isNegative, currencyId,
                decimalsNumber);
        }

        /// <summary>
        /// Passed as mFlag to FillRatesBase so the two single-currency columns keep their rate
        /// fills separate: Set1 for TrnAmount and Set2 for Amount.
        /// </summary>
        private enum DataFillType
        {
            CurrenciesSet1 = 1,
            CurrenciesSet2 = 2
        }
    }
}
