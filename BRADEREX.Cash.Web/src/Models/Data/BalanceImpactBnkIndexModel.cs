/*
 * Sets up bank balance analysis lists over CashBnkBalanceImpactI rows with Account2Cash accounts
 * and BankTransactionBalanceImpactOrigin origins. The abstract base adds account master code and
 * statement type code columns ahead of the base view settings. It adds an account id quick filter,
 * shown in the filtering row, ahead of the base filters. The V and T subclasses change only the
 * display name and the data processing type.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Data
{
	#region Cash Statement

	public abstract class BalanceImpactBnkIndexModelBase : ALRIMEX.Web.Main.Models.ReconciliationResult.BalanceImpactIndexModelBase<CashBnkBalanceImpactI, BL.Setup.Account2Cash, BankTransactionBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeCashBnk>
	{
		#region construction

		protected BalanceImpactBnkIndexModelBase(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		/// <summary>
		/// Unlike the balance-by-date variant, this view adds a statement type column and no
		/// grouping before deferring to the base.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) { throw new ArgumentNullException(nameof(parametersView)); }
			parametersView.AddColumn<CashBnkBalanceImpactI, long>(
				entity => entity.Acc.Master.Code);

			parametersView.AddColumn<CashBnkBalanceImpactI, long>(
				entity => entity.StatementTp.Code);

			base.FillPredefinedSettingsView(parametersView);
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) { throw new ArgumentNullException(nameof(parametersFilter)); }

			// An account id equality filter with an empty value is placed in the filtering row,
			// and then the base filters are added.
			parametersFilter.AddFilter<CashBnkBalanceImpactI, long>(
				entity => entity.Acc.Id, FilterOperator.Equal, "").InFilteringRow = true;

			base.FillPredefinedQuickFilter(parametersFilter);
		}

		#endregion
	}

	#endregion
	#region Balance Analysis Bank

	[DisplayEntityName("BalanceAnalysisBnkV", typeof(SR))]
	public class BalanceImpactBnkIndexModelV : BalanceImpactBnkIndexModelBase
	{
		#region construction

		public BalanceImpactBnkIndexModelV(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		/// <summary>
		/// The V variant asks for BalanceImpactBnkDataProcessingV.
		/// </summary>
		protected override IDataProcessing GetDataProcessingFactory() { return GetDataProcessing<BalanceImpactBnkDataProcessingV>(); }

		#endregion
	}

	[DisplayEntityName("BalanceAnalysisBnkT", typeof(SR))]
	public class BalanceImpactBnkIndexModelT : BalanceImpactBnkIndexModelBase
	{
		#region construction

		public BalanceImpactBnkIndexModelT(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		/// <summary>
		/// The T variant asks for BalanceImpactBnkDataProcessingT.
		/// </summary>
		protected override IDataProcessing GetDataProcessingFactory() { return GetDataProcessing<BalanceImpactBnkDataProcessingT>(); }

		#endregion
	}

	#endregion
}
