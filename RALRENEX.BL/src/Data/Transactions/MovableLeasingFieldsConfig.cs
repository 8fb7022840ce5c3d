/*
 * Configures calculated and custom-styled columns for movable leasing entity views. The
 * constructor builds the single InterestRate calculated column, and AllConfigs wraps it in a list
 * on first access. GetCustomDisplaySettingsForCalcProperties builds its map on first call and
 * caches it; the map gives the transaction amount path and the maturity amount path one shared
 * display setting with the ellipsed-amount cell class.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions
{
    public class MovableLeasingFieldsConfig : BaseCalcFieldsConfig<MovableLeasing, long, object>
    {
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
        public IEntityViewColumnConfig InterestRate { get; private set; }

        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            #region
            // Both entries share one settings instance, so a change made to it through either key
            // shows on both columns.
            if (_customCssForCalcProperties == null)
            {
                EntityViewColumnCustomDisplaySettings moneyCss = new EntityViewColumnCustomDisplaySettings()
                {
                    CellClass = "ellipsed-amount"
                };
                _customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>()
                {
                    [new PropertyPathInfo(typeof(MovableLeasing), "Properties.TrnAmount")] = moneyCss,
                    [new PropertyPathInfo(typeof(MovableLeasing), "Schedule.MaturityAmount")] = moneyCss,
                };
            }

            return _customCssForCalcProperties;
            #endregion
        }

        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        /// <summary>
        /// The list is built on first access and cached, so it holds whatever InterestRate was at
        /// that moment; the constructor sets InterestRate before any access can happen.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ??
            (_allConfigs = new List<IEntityViewColumnConfig>()
            {
                InterestRate
            });

        public MovableLeasingFieldsConfig()
        {
            InitFields();
        }

        private void InitFields()
        {
            // The expression array fixes the order of values the formatter receives: p[0] is the
            // rate type, p[1] the fixed rate and p[2] the variable rate code.
            InterestRate = EntityViewParametersExtensions.GetNewCalcColumn<MovableLeasing, long>(
                new Expression<Func<MovableLeasing, object>>[] { e => e.Interests.Rates.RateType, e => e.Interests.Rates.FixedRate, e => e.Interests.Rates.VarRate.Code },
                (p, r) => (RateType)p[0] == RateType.Fixed ? ((decimal)p[1]).ToString($"F{((byte)6).ToStringInvariant()}", Cult.Cur()) : (string)p[2],
                nameof(InterestRate), SR.InterestRate, null, null, null, null, 0, false, false, default, typeof(string));
        }
    }
}
