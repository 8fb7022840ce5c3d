/*
 * Defines three sortable calculated string columns for bank statement entry details that show
 * charges, interest and tax totals as formatted amounts with a direction symbol. Each column reads
 * its source properties in declared order, loads the currency through the repository when an id is
 * present, and passes the amount, debit flag, currency id and decimal count to the converter held
 * in a field. The constructor builds the columns. The column list and the display settings are
 * each built on first access and cached, and every column gets the formatted-decimal CSS settings.
 */
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BnkFileStatementEntryDetailsConfig : BaseCalcFieldsConfig<BnkFileStatementEntryDetails, long, object>
    {
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        public IEntityViewColumnConfig ChargesFormattedAmount { get; private set; }

        public IEntityViewColumnConfig InterestFormattedAmount { get; private set; }

        public IEntityViewColumnConfig TaxTotalFormattedAmount { get; private set; }

        /// <summary>
        /// Cached on first read, so it holds the column instances that the constructor created; the
        /// three properties are not meant to be reassigned after construction.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs =
            new List<IEntityViewColumnConfig> { ChargesFormattedAmount, InterestFormattedAmount, TaxTotalFormattedAmount });

        /// <summary>
        /// Keys are the property paths of the calculated columns. The dictionary is built once and
        /// the same instance is returned on every later call.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties() =>
            _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            {
                [ChargesFormattedAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
                [InterestFormattedAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings,
                [TaxTotalFormattedAmount.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings
            });

        /// <summary>
        /// Field initializers run before the constructor body, so the converter already exists when
        /// the column delegates are created; the delegates only call it later, when values are
        /// computed.
        /// </summary>
        readonly IDefaultDirectionConverter _converter = IocContainer.Get<IDefaultDirectionConverter>();

        public BnkFileStatementEntryDetailsConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
            ChargesFormattedAmount = CalculatedColumnConfig<BnkFileStatementEntryDetails, long, object>.Create(
                new[]
                {
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.ChargesAmount, false),
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.ChargesAmountCurrency, false),
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.ChargesCreditIndicator, false)
                },
                (p, _) =>
                {
                    // The indices of p follow the order of the SubPropertyConfig array above, so
                    // reordering that array without changing these casts gives wrong values or
                    // invalid casts.
                    var amount = (decimal?)p[0];
                    var currencyId = (string)p[1];
                    var creditIndicator = (bool?)p[2];

                    // A null currency id skips the repository call, and the converter then gets
                    // null for both the currency id and the decimal count.
                    var currency = currencyId == null ? null : IocContainer.Get<IRepository<Currency, string>>().Get(currencyId);
                    // Only an explicit true counts as credit: null gives debit, false gives debit,
                    // true gives credit.
                    var isDebit = !creditIndicator.HasValue || !creditIndicator.Value;

                    return _converter.GetFormattedAmountWithDirectionSymbolJSON(amount, isDebit, currency?.Id, currency?.DecimalsNumber);
                },
                nameof(ChargesFormattedAmount), SR.ChargesAmount, typeof(string)).SetIsSortable();

            InterestFormattedAmount = CalculatedColumnConfig<BnkFileStatementEntryDetails, long, object>.Create(
                new[]
                {
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.InterestAmount, false),
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.InterestAmountCurrency, false),
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.InterestCreditIndicator, false)
                },
                (p, _) =>
                {
                    var amount = (decimal?)p[0];
                    var currencyId = (string)p[1];
                    var creditIndicator = (bool?)p[2];

                    var currency = currencyId == null ? null : IocContainer.Get<IRepository<Currency, string>>().Get(currencyId);
                    var isDebit = !creditIndicator.HasValue || !creditIndicator.Value;

                    return _converter.GetFormattedAmountWithDirectionSymbolJSON(amount, isDebit, currency?.Id, currency?.DecimalsNumber);
                },
                nameof(InterestFormattedAmount), SR.InterestAmount, typeof(string)).SetIsSortable();

            TaxTotalFormattedAmount = CalculatedColumnConfig<BnkFileStatementEntryDetails, long, object>.Create(
                new[]
                {
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.TaxTotalAmount, false),
                    new SubPropertyConfig<BnkFileStatementEntryDetails>(entity => entity.InterestAmountCurrency, false)
                },
                (p, _) =>
                {
                    var amount = (decimal?)p[0];
                    var currencyId = (string)p[1];
                    var currency = currencyId == null ? null : IocContainer.Get<IRepository<Currency, string>>().Get(currencyId);
                    // Tax totals have no credit indicator and are always formatted as debit.
                    var isDebit = true;

                    return _converter.GetFormattedAmountWithDirectionSymbolJSON(amount, isDebit, currency?.Id, currency?.DecimalsNumber);
                },
                nameof(TaxTotalFormattedAmount), SR.TaxTotalAmount, typeof(string)).SetIsSortable();
        }
    }
}
