/*
 * Read-only index model for AccountBase2Cash records. Every column, the sort and both filters are
 * read from the related Master entity, not from the account itself. The constructor only forwards
 * the path suffix and context-dependent filters to the base. The two overrides set the predefined
 * columns (code and description), sort by code, and add quick filters on the same two fields.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.Accounts;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Accounts
{
	public class AccountBase2CashIndexModel : BaseReadOnlyModel<AccountBase2Cash, long>
	{

		public AccountBase2CashIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter>	contextDependentFilters): 
				base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

			// Both columns follow the Master navigation, so each listed entity needs a Master to
			// supply values.
			parametersView.AddColumn<AccountBase2Cash, long>(entity => entity.Master.Code);
			parametersView.AddColumn<AccountBase2Cash, long>(entity => entity.Master.Description);

			parametersView.AddSorting<AccountBase2Cash, long>(entity => entity.Master.Code);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
				throw new ArgumentNullException(nameof(parametersFilter));

			parametersFilter.AddFilter<AccountBase2Cash, long>(entity => entity.Master.Code);
			// Description matches any substring through Contains, while the code filter above uses
			// the default operator.
			parametersFilter.AddFilter<AccountBase2Cash, long>(entity => entity.Master.Description, FilterOperator.Contains);
		}
	}
}
