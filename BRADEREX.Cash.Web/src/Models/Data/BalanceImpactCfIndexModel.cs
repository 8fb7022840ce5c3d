/*
 * Sets up cash-flow balance analysis lists over CashFlowBalanceImpactI rows, using CashFlowStatus
 * and the BalTypeCashCf balance types. The abstract base adds only the account id quick filter and
 * leaves the view to each subclass. Each subclass view first calls the shared static
 * AddAccountDimsToView helper for the account code column. It then adds its own dimension column,
 * flow code for VF and TF or budget code for VB, and finally the base view settings. The
 * subclasses also choose their own data processing type.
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
	#region Cash Flow

	public abstract class BalanceImpactCfIndexModelBase : ALRIMEX.Web.Main.Models.ReconciliationResult.BalanceImpactIndexModelBase<CashFlowBalanceImpactI, BL.Setup.Account2Cash, CashFlowBalanceImpactOrigin, CashFlowStatus, BalTypeCashCf>
	{
		#region construction

		protected BalanceImpactCfIndexModelBase(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region predefined settings

		/// <summary>
		/// Static so that each subclass override can call it first, and its null check guards the
		/// subclass overrides, which have no check of their own.
		/// </summary>
		protected static void AddAccountDimsToView(EntityViewParameters parameters)
		{
			if (parameters == null) { throw new ArgumentNullException(nameof(parameters)); }
			parameters.AddColumn<CashFlowBalanceImpactI, long>(
				entity => entity.Acc.Master.Code);
		}

		/// <summary>
		/// The account id filter starts empty, is shown in the filtering row and is added before
		/// the base filters.
		/// </summary>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null) { throw new ArgumentNullException(nameof(parametersFilter));}

			parametersFilter.AddFilter<CashFlowBalanceImpactI, long>(
				entity => entity.Acc.Id, FilterOperator.Equal, "").InFilteringRow = true;

			base.FillPredefinedQuickFilter(parametersFilter);
		}

		#endregion
	}

	#endregion

	#region Balance Analysis Cf VF

	[DisplayEntityName("BalanceAnalysisCashVF", typeof(SR))]
	public class BalanceImpactCfIndexModelVF : BalanceImpactCfIndexModelBase
	{
		#region construction

		public BalanceImpactCfIndexModelVF(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		protected override IDataProcessing GetDataProcessingFactory() { return GetDataProcessing<BalanceImpactCfDataProcessingVF>(); }

		/// <summary>
		/// The order is account code, then flow code, then the base columns, and passing null
		/// throws inside AddAccountDimsToView.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			AddAccountDimsToView(parametersView);

			parametersView.AddColumn<CashFlowBalanceImpactI, long>(
				entity => entity.FlowCode.Code);

			base.FillPredefinedSettingsView(parametersView);
		}

		#endregion
	}

	#endregion
	#region Balance Analysis Cf VB

	[DisplayEntityName("BalanceAnalysisCashVB", typeof(SR))]
	public class BalanceImpactCfIndexModelVB : BalanceImpactCfIndexModelBase
	{
		#region construction

		public BalanceImpactCfIndexModelVB(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		protected override IDataProcessing GetDataProcessingFactory() { return GetDataProcessing<BalanceImpactCfDataProcessingVB>(); }

		/// <summary>
		/// Same order as VF, except that the dimension column is the budget code instead of the
		/// flow code.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			AddAccountDimsToView(parametersView);

			parametersView.AddColumn<CashFlowBalanceImpactI, long>(
				entity => entity.BudgetCode.Code);

			base.FillPredefinedSettingsView(parametersView);
		}

		#endregion
	}

	#endregion

	#region Balance Analysis Cf TF

	[DisplayEntityName("BalanceAnalysisCashTF", typeof(SR))]
	public class BalanceImpactCfIndexModelTF : BalanceImpactCfIndexModelBase
	{
		#region construction

		public BalanceImpactCfIndexModelTF(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
				: base(entityPathSuffix, contextDependentFilters)
		{
		}

		#endregion

		#region base overrides

		protected override IDataProcessing GetDataProcessingFactory() { return GetDataProcessing<BalanceImpactCfDataProcessingTF>(); }

		/// <summary>
		/// The columns are the same as VF, so this class differs only by its data processing type
		/// and display name.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			AddAccountDimsToView(parametersView);

			parametersView.AddColumn<CashFlowBalanceImpactI, long>(
				entity => entity.FlowCode.Code);

			base.FillPredefinedSettingsView(parametersView);
		}

		#endregion
	}

	#endregion
}
