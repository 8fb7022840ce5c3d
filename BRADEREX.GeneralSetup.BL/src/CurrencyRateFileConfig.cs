/*
 * Defines a calculated average-rate column for CurrencyRate views and the display settings that go
 * with it. The constructor builds the column once, and AllConfigs and
 * GetCustomDisplaySettingsForCalcProperties then wrap that same column in a list and a dictionary
 * that each build on first use and reuse afterwards. Both lazy members depend on AvgRate having
 * been set in the constructor.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateFileConfig : BaseCalcFieldsConfig<CurrencyRate, int, object>
    {
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        public IEntityViewColumnConfig AvgRate { get; private set; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
        {
            AvgRate
        });

        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            // Created once and keyed by the column's property path, so average-rate cells get the
            // shared average-rate CSS settings.
            _customCssForCalcProperties = _customCssForCalcProperties
                ?? new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>()
            {
                [AvgRate.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.AverageRateCssSettings
            };

            return _customCssForCalcProperties;
        }

        public CurrencyRateFileConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
            // Reads Bid and Ask from the entity and renders their midpoint rounded to SCALE places
            // away from zero as an invariant string, the same formula CurrencyRate.Avg uses when
            // no value was set; for example, Bid 1.000001 and Ask 1.000002 give 1.0000015, which
            // rounds to 1.000002.
            AvgRate = (CalculatedColumnConfig<CurrencyRate, int, object>)EntityViewParametersExtensions.GetNewCalcColumn<CurrencyRate, int>(
                new Expression<Func<CurrencyRate, object>>[] { entity => entity.Bid, entity => entity.Ask },
                (p, _) => decimal.Round(((decimal)p[0] + (decimal)p[1]) / 2m, CurrencyRate.SCALE, MidpointRounding.AwayFromZero).ToStringInvariant(), 
                "AvgRate", SR.Avg, null, null, null, null, 0, false, false, 0, typeof(string));
        }
    }
}
