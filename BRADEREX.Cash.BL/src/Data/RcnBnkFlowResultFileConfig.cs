/*
 * Defines three formatted amount columns for RcnBnkFlowResult views: the discrepancy and the two
 * side totals. The constructor creates the columns once through InitFields. AllConfigs and the
 * custom display settings are later built lazily from those columns and cached in the two private
 * fields, so both depend on InitFields having run first.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Extensions;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data
{
    public class RcnBnkFlowResultFileConfig : BaseCalcFieldsConfig<RcnBnkFlowResult, long, object>
    {
        /// <summary>
        /// Cache for AllConfigs, null until the first read.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        /// <summary>
        /// Cache for the per-column display settings, null until they are first requested.
        /// </summary>
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        public IEntityViewColumnConfig DiscrepancyFormatted { get; private set; }

        public IEntityViewColumnConfig TotalBankFormatted { get; private set; }

        public IEntityViewColumnConfig TotalGLFormatted { get; private set; }

        /// <summary>
        /// Built on the first read and reused afterwards, so the order of discrepancy, then bank
        /// total, then GL total is fixed from then on.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs
            => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
            {
                DiscrepancyFormatted, 
                TotalBankFormatted, 
                TotalGLFormatted, 
            });

        /// <summary>
        /// Gives each of the three columns the formatted-decimal CSS settings, keyed by the
        /// column's property path; the dictionary initializer throws if two columns resolve to the
        /// same path.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>()
            {
                { DiscrepancyFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
                { TotalBankFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
                { TotalGLFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
            });
        }

        public RcnBnkFlowResultFileConfig() : base()
        {
            InitFields();
        }

        private void InitFields()
        {
            // Resolved once from the container and shared by all three columns.
            var cashDirectionConverter = IocContainer.Get<ICashDirectionConverter>();

            // All three columns take the debit side from IsDiscrepancyDebit and the currency from
            // Account.Master.Currency; only the amount, the column name, the label and the
            // freezing differ.
            DiscrepancyFormatted = EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkFlowResult, long>(
                entity => entity.Discrepancy,
                entity => entity.IsDiscrepancyDebit,
                entity => entity.Account.Master.Currency,
                "DiscrepancyFormatted",
                SR.TotalDiscrepancy,
                cashDirectionConverter);

            // Frozen, like the GL total column; the discrepancy column is not frozen.
            TotalBankFormatted = EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkFlowResult, long>(
                entity => entity.Sum1,
                entity => entity.IsDiscrepancyDebit,
                entity => entity.Account.Master.Currency,
                "TotalBankFormatted",
                SR.Sum1,
                cashDirectionConverter,
                isFrozen: true);

            TotalGLFormatted = EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkFlowResult, long>(
                entity => entity.Sum2,
                entity => entity.IsDiscrepancyDebit,
                entity => entity.Account.Master.Currency,
                "TotalGLFormatted",
                SR.Sum2,
                cashDirectionConverter,
                isFrozen: true);
        }
    }
}
