/*
 * Defines two calculated display columns for bank-side link rows: a counter-value amount and a
 * transaction amount. Both columns are built in the constructor with the container's cash
 * direction converter. AllConfigs and the custom display settings are then built from those two
 * columns on first read and cached, so both depend on the constructor having set them.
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
    public class RcnBnkFlow2BnkFileConfig : BaseCalcFieldsConfig<RcnBnkFlow2Bnk, long, object>
    {
        /// <summary>
        /// Null until AllConfigs is first read, then it holds the same list for every later read.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        /// <summary>
        /// Null until the first call to GetCustomDisplaySettingsForCalcProperties, then it is
        /// reused.
        /// </summary>
        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        public IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }

        public IEntityViewColumnConfig TrnAmountFormatted { get; private set; }

        /// <summary>
        /// Lists the counter-value column first and the transaction column second. The list holds
        /// the column objects that exist at its first read, which InitFields has already set.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs
            => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
            {
                CntrvAmountFormatted, 
                TrnAmountFormatted, 
            });

        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            // Each column's property path is the key, and both map to the same formatted-decimal
            // settings. This dereferences Column on both properties, so it relies on InitFields
            // having run.
            return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>()
            {
                { CntrvAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
                { TrnAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
            });
        }

        public RcnBnkFlow2BnkFileConfig() : base()
        {
            // Runs after the base constructor, so both column properties are set before any caller
            // can read AllConfigs.
            InitFields();
        }

        private void InitFields()
        {
            // The direction converter comes from the container, so the container has to be set up
            // before this config is built.
            var cashDirectionConverter = IocContainer.Get<ICashDirectionConverter>();

            // Counter-value amount shown in the account master currency, signed by the
            // transaction's debit flag.
            CntrvAmountFormatted = EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkFlow2Bnk, long>(
                entity => entity.Ent.Amount,
                entity => entity.Ent.IsDebit,
                entity => entity.Ent.Account.Master.Currency,
                "CntrvAmountFormatted",
                SR.Amount,
                cashDirectionConverter);

            // Transaction amount shown in the transaction's own currency, signed by the same debit
            // flag.
            TrnAmountFormatted = EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkFlow2Bnk, long>(
                entity => entity.Ent.TrnAmount,
                entity => entity.Ent.IsDebit,
                entity => entity.Ent.TrnCurrency,
                "TrnAmountFormatted",
                SR.TrnAmount,
                cashDirectionConverter);
        }
    }
}
