/*
 * Configures the read-only list (index) of AccountBalanceBnk records keyed by long. The
 * constructor passes its path suffix and context filters to the base model. The other methods
 * supply grid settings: a calculated-fields config of type AccountBalanceBnkFileConfig, the
 * visible columns, the default sorting and the quick filters. The calculated amount column reads
 * from that same config type.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.BalanceFiles;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Data
{
	[DisplayEntityName("BalanceRecordsBnk", typeof(SR))]
	public class AccountBalanceBnkIndexModel : BaseReadOnlyModel<AccountBalanceBnk, long>
	{
		/// <summary>
		/// Passes both arguments to BaseReadOnlyModel unchanged and adds no state of its own.
		/// </summary>
		public AccountBalanceBnkIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Supplies the calculated-field definitions that back the formatted amount column added in
		/// FillPredefinedSettingsView.
		/// </summary>
		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			return GetCalcFieldsConfig<AccountBalanceBnkFileConfig, object>();
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			
			// Columns follow the account through Acc.Master, so each listed record needs its Acc
			// and Master navigation values to show its code.
			parametersView.AddColumn<AccountBalanceBnk, long>(entity => entity.Acc.Master.Code);
			parametersView.AddColumn<AccountBalanceBnk, long>(entity => entity.ValueDate);
			parametersView.AddColumn<AccountBalanceBnk, long>(entity => entity.TrnDate);
			parametersView.AddColumn<AccountBalanceBnk, long>(entity => entity.BalTp);
			parametersView.AddColumn<AccountBalanceBnk, long>(entity => entity.Notes);
			// The as-cast targets the same AccountBalanceBnkFileConfig type that
			// GetCalcFieldsConfigFactory requests.
			parametersView.AddCalcColumn<AccountBalanceBnkFileConfig>(CalcFieldsConfig as AccountBalanceBnkFileConfig, b=>b.AmountIFormatted);


			// Sort keys are added in this order: account code ascending, then ValueDate
			// descending.
			parametersView.AddSorting<AccountBalanceBnk, long>(entity => entity.Acc.Master.Code, OrderDirection.Asc);
			parametersView.AddSorting<AccountBalanceBnk, long>(entity => entity.ValueDate, OrderDirection.Desc);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
            if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));

			// The quick filter offers account code and both dates, but not BalTp or Notes.
			parametersFilter.AddFilter<AccountBalanceBnk, long>(entity => entity.Acc.Master.Code);
			parametersFilter.AddFilter<AccountBalanceBnk, long>(entity => entity.ValueDate);
			parametersFilter.AddFilter<AccountBalanceBnk, long>(entity => entity.TrnDate);
		}
	}
}
