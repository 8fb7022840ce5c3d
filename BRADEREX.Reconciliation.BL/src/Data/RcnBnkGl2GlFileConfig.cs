/*
 * Defines the one calculated column for a GL entry's link to a reconciliation result: the linked
 * entry's amount, formatted by its debit flag and its account's currency, with the shared decimal
 * CSS display settings.
 */
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Data
{
	/// <summary>The ledger side of a match, as RcnBnkGl2BnkFileConfig is the bank side.</summary>
	public class RcnBnkGl2GlFileConfig : BaseCalcFieldsConfig<RcnBnkGl2Gl, long, object>
	{
		public IEntityViewColumnConfig CntrvAmountFormatted { get; private set; }

		public RcnBnkGl2GlFileConfig()
		{
			// The direction converter is resolved from the container when this config is built,
			// and the amount, flag and currency are read through Ent and its account master.
			CntrvAmountFormatted = BRADEREX.GeneralSetup.BL.Extensions.EntityViewParamsExtensions.GetAmountFormattedColumnConfig<RcnBnkGl2Gl, long>(entity => entity.Ent.Amount, entity => entity.Ent.IsDebit
					, entity => entity.Ent.Account.Master.Currency, "CntrvAmountFormatted", SR.Amount, IocContainer.Get<IReconciliationDirectionConverter>());
		}

		/// <summary>
		/// A new list is built on every access; nothing is cached.
		/// </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs { get { return new List<IEntityViewColumnConfig> { CntrvAmountFormatted }; } }

		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			// Also rebuilt on every call, keyed by the column's property path.
			return new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
				{
					{ CntrvAmountFormatted.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalCssSettings },
				};
		}
	}
}
