/*
 * Sets up bank balance-by-date lists over CashBnkBalanceImpact2I rows with Account2Cash accounts.
 * The abstract base puts the account master code column and a grouping on that code in front of
 * the shared base view settings. It also adds an account id equality filter, shown in the
 * filtering row, before the base filters. The V and T classes differ only in their display name
 * and the data processing type they ask for.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;

namespace BRADEREX.Cash.Web.Models.Data
{
	#region Cash Statement

	public abstract class BalanceImpact2BnkIndexModelBase : ALRIMEX.Web.Main.Models.ReconciliationResult.BalanceImpact2IndexModelBase<CashBnkBalanceImpact2I, BL.Setup.Account2Cash, ReconciledEntityDefStatus, BalTypeCashBnk>
	{
		#region construction

		protected BalanceImpact2BnkIndexModelBase(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		/// <summary>
		/// The own column and grouping are registered before calling the base, so they come ahead
		/// of whatever the base adds.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) { throw new ArgumentNullException(nameof(parametersView)); }
			parametersView.AddColumn<CashBnkBalanceImpact2I, long>(
				entity => entity.Acc.Master.Code);

			// Rows are grouped by the same account master code that the first column shows.
			parametersView.AddGrouping<CashBnkBalanceImpact2I, long>(
				entity => entity.Acc.Master.Code);

			base.FillPredefinedSettingsView(parametersView);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) { throw new ArgumentNullException(nameof(parametersFilter)); }

			// The filter starts with an empty value, and the returned filter object is flagged
			// right away so it shows in the grid's filtering row.
			parametersFilter.AddFilter<CashBnkBalanceImpact2I, long>(
				entity => entity.Acc.Id, FilterOperator.Equal, "").InFilteringRow = true;

			base.FillPredefinedQuickFilter(parametersFilter);
		}

		#endregion
	}

	#endregion
	#region Balance By Date Bnk = Balance impact 2

	[DisplayEntityName("BalanceByDateBnkV", typeof(SR))]
	public class BalanceImpact2BnkIndexModelV : BalanceImpact2BnkIndexModelBase
	{
		#region construction

		public BalanceImpact2BnkIndexModelV(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		/// <summary>
		/// Asks for BalanceImpact2BnkDataProcessingV, and that choice is the only behaviour that
		/// sets this class apart from the T variant.
		/// </summary>
		protected override IDataProcessing GetDataProcessingFactory() { return GetDataProcessing<BalanceImpact2BnkDataProcessingV>(); }

		#endregion
	}

	[DisplayEntityName("BalanceByDateBnkT", typeof(SR))]
	public class BalanceImpact2BnkIndexModelT : BalanceImpact2BnkIndexModelBase
	{
		#region construction

		public BalanceImpact2BnkIndexModelT(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		/// <summary>
		/// Asks for BalanceImpact2BnkDataProcessingT, and apart from its display name this is all
		/// that differs from the V variant.
		/// </summary>
		protected override IDataProcessing GetDataProcessingFactory() { return GetDataProcessing<BalanceImpact2BnkDataProcessingT>(); }

		#endregion
	}

	#endregion
}
