/*
 * Builds two sortable calculated string columns for bank file statements: one for the opening
 * balance and one for the closing balance. Each column reads three sub-properties of the
 * statement: the amount, the credit indicator and the currency id. When a currency id is present,
 * the column loads that currency from the repository. It then hands these values to the direction
 * converter, which returns the formatted amount as JSON. The constructor creates both columns, and
 * the cached AllConfigs list and display settings read them afterwards, so those members rely on
 * InitFields having already run.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BnkFileStatementConfig : BaseCalcFieldsConfig<BnkFileStatement, long, object>
    {
        /// <summary>
        /// The field initializer resolves the converter from the IoC container before the
        /// constructor body runs, so both calculation lambdas built in InitFields can capture it.
        /// </summary>
        private readonly IDefaultDirectionConverter _converter = IocContainer.Get<IDefaultDirectionConverter>();

        /// <summary>
        /// Caches that are filled on first access and reused for the life of this config instance.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
        public IEntityViewColumnConfig OpeningFormattedAmount { get; private set; }
        public IEntityViewColumnConfig ClosingFormattedAmount { get; private set; }

        #region base members
        /// <summary>
        /// Built on first read from the two columns the constructor created, then cached.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ??= 
            new List<IEntityViewColumnConfig> { OpeningFormattedAmount, ClosingFormattedAmount };
        #endregion

        public BnkFileStatementConfig()
        {
            InitFields();
        }

        /// <summary>
        /// Gives both formatted-amount columns the same formatted-decimal CSS settings, keyed by
        /// each column's property path, and caches the dictionary after the first call.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            GetCustomDisplaySettingsForCalcProperties() => _customCssForCalcProperties ??= 
            new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            {
                [OpeningFormattedAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper
                    .FormattedDecimalCssSettings,
                [ClosingFormattedAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper
                    .FormattedDecimalCssSettings
            };

        /// <summary>
        /// The order of each subPropertyConfigs array fixes the indexes the lambdas read: p[0] is
        /// the amount, p[1] is the credit indicator and p[2] is the currency id.
        /// </summary>
        private void InitFields()
        {
            OpeningFormattedAmount = CalculatedColumnConfig<BnkFileStatement, long, object>
                .Create(subPropertyConfigs: new[]
                {
                    new SubPropertyConfig<BnkFileStatement>(s => s.OpeningBalanceAmount),
                    new SubPropertyConfig<BnkFileStatement>(s => s.OpeningBalanceCreditIndicator),
                    new SubPropertyConfig<BnkFileStatement>(s => s.OpeningBalanceCurrency, autoFetch: false)
                },
                calculationFunc: (p, entity) =>
                {
                    // The currency sub-property is declared with autoFetch: false, and its value
                    // is read here as a string id. A null id skips the repository lookup, so null
                    // is passed for both the currency id and the decimals.
                    var openingCurrId = (string)p[2];
                    var openingCurr = openingCurrId == null
                        ? null
                        : IocContainer.Get<IRepository<Currency, string>>().Get(openingCurrId, EagerLoadingMode.None);
                    // The direction argument negates the nullable indicator and treats a missing
                    // value as true. So true becomes false, false becomes true, and null stays
                    // null through the negation and then becomes true.
                    return _converter.GetFormattedAmountWithDirectionSymbolJSON(
                        (decimal?)p[0],
                        !(bool?)p[1] ?? true,
                        openingCurr?.Id,
                        openingCurr?.DecimalsNumber);
                },
                propertyName: nameof(OpeningFormattedAmount),
                caption: SR.OpeningBalanceAmount, dataType: typeof(string))
                .SetIsSortable();
            // Same construction as the opening column, but it reads the closing balance fields.
            ClosingFormattedAmount = CalculatedColumnConfig<BnkFileStatement, long, object>
                .Create(subPropertyConfigs: new[]
                {
                    new SubPropertyConfig<BnkFileStatement>(s => s.ClosingBalanceAmount),
                    new SubPropertyConfig<BnkFileStatement>(s => s.ClosingBalanceCreditIndicator),
                    new SubPropertyConfig<BnkFileStatement>(s => s.ClosingBalanceCurrency, autoFetch: false)
                },
                calculationFunc: (p, entity) =>
                {
                    var closingCurrId = (string)p[2];
                    var closingCurr = closingCurrId == null
                        ? null
                        : IocContainer.Get<IRepository<Currency, string>>().Get(closingCurrId, EagerLoadingMode.None);
                    // Same direction rule as the opening column: an indicator of true gives false,
                    // and false or null gives true.
                    return _converter.GetFormattedAmountWithDirectionSymbolJSON(
                        (decimal?)p[0],
                        !(bool?)p[1] ?? true,
                        closingCurr?.Id,
                        closingCurr?.DecimalsNumber);
                },
                propertyName: nameof(ClosingFormattedAmount),
                caption: SR.ClosingBalanceAmount, dataType: typeof(string))
                .SetIsSortable();
        }
    }
}
