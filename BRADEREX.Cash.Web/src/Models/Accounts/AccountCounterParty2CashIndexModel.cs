/*
 * Read-only index model for AccountCounterParty2Cash records, built the same way as the base
 * account index model. Columns, sorting and quick filters all come from the Master entity's code
 * and description. The class attribute sets the entity's display name from localized resources.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup.Accounts;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Accounts
{
	/// <summary>
	/// The display name is looked up under the CounterPartyAccount2Cash resource key in SR, which
	/// differs from the class name.
	/// </summary>
	[DisplayEntityName("CounterPartyAccount2Cash", typeof(SR))]
	public class AccountCounterParty2CashIndexModel : BaseReadOnlyModel<AccountCounterParty2Cash, long>
	{
		public AccountCounterParty2CashIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
				base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			parametersView.AddColumn<AccountCounterParty2Cash, long>(entity => entity.Master.Code);
			parametersView.AddColumn<AccountCounterParty2Cash, long>(entity => entity.Master.Description);

			// The default ordering is by Master code only, with no secondary key.
			parametersView.AddSorting<AccountCounterParty2Cash, long>(entity => entity.Master.Code);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
				throw new ArgumentNullException(nameof(parametersFilter));

			parametersFilter.AddFilter<AccountCounterParty2Cash, long>(entity => entity.Master.Code);
			// The code filter uses the default operator, while description matches by substring.
			parametersFilter.AddFilter<AccountCounterParty2Cash, long>(entity => entity.Master.Description, FilterOperator.Contains);
		}
	}
}
