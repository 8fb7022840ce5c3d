namespace BRADEREX.GeneralSetup.BL
{
    using MiroLin.BL;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Localization;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    /// <inheritdoc />
    /// <summary>
    /// Calculated fields for CurrencyRateQuote
    /// </summary>
    public class CurrencyRateQuoteFileConfig : BaseCalcFieldsConfig<CurrencyRateQuote, int, object>
    {
        /// <summary>
        /// Configuration entities enumeration is used to get configurations of client calculated fields from any client code
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        /// <inheritdoc />
        /// <summary>
        /// Configuration entities enumeration is used to get configurations of client calculated fields from any client code
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
        {
            CurrencyDir, RoundedRate
        });

        /// <inheritdoc />
        public CurrencyRateQuoteFileConfig()
        {
            // Both columns must exist before AllConfigs is first read, because that list is cached
            // on first access and would otherwise hold nulls.
            InitFields();
        }

        /// <summary>
        /// Property description for CurrencyDir
        /// </summary>
        public IEntityViewColumnConfig CurrencyDir { get; private set; }

        /// <summary>
        /// Property description for RoundedRate
        /// </summary>
        public IEntityViewColumnConfig RoundedRate { get; private set; }

        /// <summary>
        /// Initial calculated fields for CurrencyRateQuote
        /// </summary>
        private void InitFields()
        {
            // Shows the pair as "from=>to", for example "EUR=>USD"; a null id gives an empty side,
            // such as "EUR=>".
            CurrencyDir = EntityViewParametersExtensions.GetNewCalcColumn<CurrencyRateQuote, int>(
               paths: new Expression<Func<CurrencyRateQuote, object>>[]
               {
                   task => task.CurrFromId,
                   task => task.CurrToId
               },
               property: (p, _) => $"{p[0]?.ToString()}=>{p[1]?.ToString()}",
               id: nameof(CurrencyDir),
               header: SR.CurrToId);

            // The qpCode path is listed but never read by the formatter; only p[1], the calculated
            // rate, is used.
            RoundedRate = EntityViewParametersExtensions.GetNewCalcColumn<CurrencyRateQuote, int>(
                paths: new Expression<Func<CurrencyRateQuote, object>>[]
                {
                    task => task.qpCode,
                    task => task.CalcRate
                },
                property: (p, _) =>
                {
                    // A non-decimal or null value yields null here, so the column shows an empty
                    // string instead of throwing.
                    var calcRate = p[1] as decimal?;
                    if (!calcRate.HasValue)
                    {
                        return string.Empty;
                    }

                    // Formatted with six decimals in the user's culture, for example 1.2345678
                    // becomes "1.234568" or "1,234568".
                    return UserCultureLocalizationHelper.GetDecimalString(calcRate.Value, 6);
                },
                id: nameof(RoundedRate),
                header: SR.CalcRate,
                propertyType: typeof(string));
        }

    }
}
