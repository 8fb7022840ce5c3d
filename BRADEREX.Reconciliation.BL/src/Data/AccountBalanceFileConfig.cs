/*
 * Builds one calculated display column for AccountBalance, a formatted amount, together with its
 * CSS display settings. The constructor resolves a direction converter from the IoC container and
 * makes the column from the amount, the debit flag and the account's currency. AllConfigs and the
 * display settings are built lazily on first access and then reused, and both read
 * AmountIFormatted, so the constructor must set it before either is read.
 */
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.Extensions;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Reconciliation.BL.Data {
	public class AccountBalanceFileConfig : BaseCalcFieldsConfig<AccountBalance, long, object> {
		public IEntityViewColumnConfig AmountIFormatted { get; private set; }

		private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;

		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> {
			AmountIFormatted
		});

		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties() {
			// The dictionary is keyed by the column's property path, which ties the
			// formatted-decimal CSS to that one column.
			return _customCssForCalcProperties
			       ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> {
				       [AmountIFormatted.Column.GetPropertyPathInfo()] = EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings
			       });
		}

	    public AccountBalanceFileConfig() {
		    InitFields();
	    }

	    private void InitFields() {
		    // The converter is read once here, so a change to its registration after construction
		    // does not reach this column.
		    var converter = IocContainer.Get<IReconciliationDirectionConverter>();
		    AmountIFormatted = EntityViewParamsExtensions.GetAmountFormattedColumnConfig<AccountBalance, long>(entity => entity.AmountI,
			    entity => entity.IsDebitI, entity => entity.Acc.Master.Currency, nameof(AmountIFormatted), MiroLin.Tech.BL.SR.AmountI, converter);
	    }
	}
}
