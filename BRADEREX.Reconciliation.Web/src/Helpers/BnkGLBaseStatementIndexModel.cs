/*
 * Builds the quick filter for the manual-reconciliation statement list. It follows the
 * entry-search model's pattern with fewer fields. TrnDate has Equal but no preset. The only preset
 * is the reconciliation date, limited to on or before the current sliding date.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	public class BnkGLBaseStatementIndexModel : BaseReadOnlyModel<ManualRcnBnkGlStatement, long>
	{
		public BnkGLBaseStatementIndexModel(
			string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException(nameof(parametersFilter));
			}
			// The auto-apply key and its false default are the same as in
			// BnkGLBaseStatement4EntrySearchIndexModel.
			QfConfiguration
				.SetAutoApplyStorageKey("AUTO_SYNC_MR_ES_ENABLED")
				.SetAutoApplyDefault(false); // дефолт выставил как и в логике

			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.Account.Id);

			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.BTC.Code);

			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.GlType.Code);

			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.TrnDate,
					FilterOperator.Equal);

			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.ValueDate);

			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.Amount);

			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.Results.Result.Run.StartDateTime);

			// The sliding current-date formula with LessThanOrEqual leaves out results dated after
			// today by default.
			parametersFilter.AddFilter<ManualRcnBnkGlStatement, long>(
					entity => entity.Results.Result.ReconciliationDate,
					FilterOperator.LessThanOrEqual,
					SlidingDateCalculator.CurrentDate().ToFormula());

		}
	}

}
