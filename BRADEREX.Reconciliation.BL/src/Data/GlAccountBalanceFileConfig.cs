/*
 * Calculated-field configuration for GL account balances with a single formatted-amount column.
 * The constructor builds that column. Both overrides then wrap it lazily: one as the list of all
 * configs, the other as a map from the column's property path to the formatted-decimal display
 * settings.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tools;
using MiroLin.Tech.BL;

namespace BRADEREX.Reconciliation.BL.Data
{
    public class GlAccountBalanceFileConfig : BaseCalcFieldsConfig<AccountBalanceGl, long, object>
    {
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        public IEntityViewColumnConfig AmountIFormatted { get; private set; }

		/// <summary>
		/// Built on first read and then cached, so it keeps AmountIFormatted as it was at that
		/// moment; if InitFields has not run yet, the list keeps a null entry.
		/// </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
		{
            AmountIFormatted		
		});


        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            GetCustomDisplaySettingsForCalcProperties()
        {
            return _customCssForCalcProperties
                ?? (_customCssForCalcProperties =
                new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
                    {
                        { ((EntityProjectionSettingParameter)this.AmountIFormatted.Column).GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
                    });
        }
        
        public GlAccountBalanceFileConfig() : base()
        {
            this.InitFields();
        }

        private void InitFields()
        {
            // Resolved once per config instance and passed to the column builder together with
            // selectors for the amount, the debit flag and the account currency.
            var converter = IocContainer.Get<BRADEREX.Reconciliation.BL.Modularity.IReconciliationDirectionConverter>();            

            AmountIFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig<AccountBalanceGl, long>(entity => entity.AmountI, entity => entity.IsDebitI, entity => entity.Acc.Master.Currency, "AmountIFormatted", MiroLin.Tech.BL.SR.AmountI, converter);
        }
    }
}
