/*
 * Builds the predefined quick filter for the read-only list of ESBnkGlStatement rows. The override
 * first sets the quick filter's auto-apply storage key and its default, then appends one filter
 * per statement field in the order written. Only EntriesToSearch and TrnDate get preset values.
 * Every other filter starts empty, with either an explicit operator or the one AddFilter uses by
 * default.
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
	public class BnkGLBaseStatement4EntrySearchIndexModel : BaseReadOnlyModel<ESBnkGlStatement, long>
	{
		public BnkGLBaseStatement4EntrySearchIndexModel(
			string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			// A null collection throws before QfConfiguration is touched, so a bad call leaves the
			// auto-apply settings unchanged.
			if (parametersFilter == null)
			{
				throw new ArgumentNullException(nameof(parametersFilter));
			}

			// BnkGLBaseStatementIndexModel uses this same key string, so both list models store
			// auto-apply under one key.
			QfConfiguration.SetAutoApplyStorageKey("AUTO_SYNC_MR_ES_ENABLED")
				.SetAutoApplyDefault(false); // дефолт выставил как и в логике

			// EntriesToSearch is preset to Both, passed as the enum's string value from
			// ToStringEnumVal rather than the enum itself.
			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.EntriesToSearch,
					FilterOperator.Equal,
					EntriesToSearch.Both.ToStringEnumVal());

			// Reference ids such as account, owner, branch and bank use In, so the user may pick
			// several values at once.
			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Id,
					FilterOperator.In);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.RcnStateFromEntry,
					FilterOperator.In);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.ResTp,
					FilterOperator.In);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.AccOwner.Id,
					FilterOperator.In);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.Branch.Id,
					FilterOperator.In);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.Branch.Bank.Id,
					FilterOperator.In);

			// Currency uses Equal rather than In, so only one currency can be chosen.
			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.Currency.Id,
					FilterOperator.Equal);

			// TrnDate is preset with a sliding-date formula for the current date instead of a
			// fixed date value.
			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.TrnDate,
					FilterOperator.Equal,
					SlidingDateCalculator.CurrentDate().ToFormula());

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Results.Result.ReconciliationDate,
					FilterOperator.Equal);

			// Filters from here on pass no operator and rely on AddFilter's default.
			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.ValueDate);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.CreationDateTime);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Results.Result.Run.StartDateTime);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Amount);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.TrnAmount);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkIsDebit);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlIsDebit);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BTC.Code);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlType.Code);

			// Descriptions use Like so that partial text can match, while document and cheque
			// numbers keep the default operator.
			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkDescription,
					FilterOperator.Like);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkDocumentNB);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkChequeNB);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlDescription,
					FilterOperator.Like);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlDocumentNB);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlChequeNB);

			parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlVoucherNo);
		}
	}
}
