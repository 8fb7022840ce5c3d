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
	/// <summary>
	/// Index model for the entry search view, with quick filters spread over tabs.
	/// </summary>
	public class BnkGLBaseStatement4EntrySearchIndexModel : BaseReadOnlyModel<ESBnkGlStatement, long>
	{
		public BnkGLBaseStatement4EntrySearchIndexModel(
			string entityPathSuffix,
			IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Order of the AddFilter calls sets the order in which the quick filters are shown.
		/// </summary>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException(nameof(parametersFilter));
			}

			// The member names serve as tab keys through nameof, and the values as tab captions,
			// so renaming a member changes the key.
			var t = new
			{
				basee = SR.QfTabPrincipal,
				dates = SR.QfTabDates,
				amounts = SR.QfTabAmounts,
				codes = SR.QfTabCodes,
				details = SR.QfTabDetails
			};

			// Shares its storage key with the manual reconciliation view, so the auto-apply switch
			// is common to both views.
			QfConfiguration.SetAutoApplyStorageKey("AUTO_SYNC_MR_ES_ENABLED")
				.SetAutoApplyDefault(false); // дефолт выставил как и в логике

			// The keys here must match the SetTab arguments below, or a filter points at a tab
			// that does not exist.
			QfConfiguration.SetTabs(
				new Dictionary<string, string>
				{
					{ nameof(t.basee), t.basee },
					{ nameof(t.dates), t.dates },
					{ nameof(t.amounts), t.amounts },
					{ nameof(t.codes), t.codes },
					{ nameof(t.details), t.details },
				});

			// Starts with Both selected so that bank and ledger entries are both searched.
			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.EntriesToSearch,
					FilterOperator.EQ,
					EntriesToSearch.Both.ToStringEnumVal(),
					isOut: false))
				.SetTab(nameof(t.basee))
				.SetAdditionalClass("entries-to-search")
				.SetCaption(SR.EntriesToSearch)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Id,
					FilterOperator.In))
				.SetCaption(GeneralSetup.BL.SR.Account)
				.SetTab(nameof(t.basee));

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.RcnStateFromEntry,
					FilterOperator.In))
				.SetTab(nameof(t.basee))
				.SetCaption(MiroLin.Tech.BL.SR.RecState)
				.SetHint(SR.BnkGLBaseStatement_RcnStateFromEntry_Hint);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.ResTp,
					FilterOperator.In))
				.SetShowRootInDisplayName(false)
				.SetTab(nameof(t.basee))
				.SetCaption(SR.BnkGlResultType)
				.SetHint(SR.BnkGLBaseStatement_ResTp_Hint);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.AccOwner.Id,
					FilterOperator.In))
				.SetCaption(GeneralSetup.BL.SR.Company)
				.SetTab(nameof(t.basee));

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.Branch.Id,
					FilterOperator.In))
				.SetCaption(GeneralSetup.BL.SR.Branch)
				.SetTab(nameof(t.basee));

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.Branch.Bank.Id,
					FilterOperator.In))
				.SetCaption(GeneralSetup.BL.SR.Bank)
				.SetTab(nameof(t.basee));

			// A single currency, chosen by equality.
			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Account.Master.Currency.Id,
					FilterOperator.EQ,
					isOut: false))
				.SetCaption(GeneralSetup.BL.SR.Currency)
				.SetTab(nameof(t.basee));

			// Defaults to today through a sliding formula, so a saved filter moves along with the
			// current date.
			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.TrnDate,
					FilterOperator.EQDATE,
					SlidingDateCalculator.CurrentDate().ToFormula(),
					isOut: false))
				.SetTab(nameof(t.dates))
				.SetCaption(SR.GlBnkTrnDate)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Results.Result.ReconciliationDate,
					FilterOperator.EQDATE))
				.SetTab(nameof(t.dates))
				.SetCaption(BL.SR.ReconciliationDate);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.ValueDate,
					isOut: false))
				.SetTab(nameof(t.dates))
				.SetCaption(BL.SR.ValueDate)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.CreationDateTime,
					isOut: false))
				.SetTab(nameof(t.dates))
				.SetCaption(BL.SR.CreationDateTime)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Results.Result.Run.StartDateTime,
					isOut: false))
				.SetTab(nameof(t.dates))
				.SetCaption(MiroLin.Tech.BL.SR.EntityName_OperationRegistry + " " + MiroLin.Tech.BL.SR.StartTime);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.Amount,
					isOut: false))
				.SetTab(nameof(t.amounts))
				.SetCaption(BL.SR.Amount)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.TrnAmount,
					isOut: false))
				.SetTab(nameof(t.amounts))
				.SetCaption(BL.SR.TrnAmount)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkIsDebit,
					isOut: false))
				.SetTab(nameof(t.amounts))
				.SetCaption(SR.QfBnkIsDebit)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlIsDebit,
					isOut: false))
				.SetTab(nameof(t.amounts))
				.SetCaption(SR.QfGlIsDebit)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BTC.Code,
					isOut: false))
				.SetTab(nameof(t.codes))
				.SetCaption(GeneralSetup.BL.SR.BTC + " " + GeneralSetup.BL.SR.Code);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlType.Code,
					isOut: false))
				.SetTab(nameof(t.codes))
				.SetCaption(GeneralSetup.BL.SR.GlType + " " + GeneralSetup.BL.SR.Code);

			// LIKE matches partial description text.
			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkDescription,
					FilterOperator.LIKE,
					isOut: false))
				.SetTab(nameof(t.details))
				.SetCaption(SR.QfBnkDescription)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkDocumentNB,
					isOut: false))
				.SetTab(nameof(t.details))
				.SetCaption(SR.QfBnkDocumentNb)
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.BnkChequeNB,
					isOut: false))
				.SetTab(nameof(t.details))
				.SetCaption(SR.QfBnkChequeNb)
				.SetShowRootInDisplayName(false);

			// Ledger rows get the "highlighted" class to set them apart from bank rows.
			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlDescription,
					FilterOperator.LIKE,
					isOut: false))
				.SetTab(nameof(t.details))
				.SetCaption(SR.QfGlDescription)
				.SetClassForRow("highlighted")
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlDocumentNB,
					isOut: false))
				.SetTab(nameof(t.details))
				.SetCaption(SR.QfGlDocumentNb)
				.SetClassForRow("highlighted")
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlChequeNB,
					isOut: false))
				.SetTab(nameof(t.details))
				.SetCaption(SR.QfGlChequeNb)
				.SetClassForRow("highlighted")
				.SetShowRootInDisplayName(false);

			QfConfiguration.For(parametersFilter.AddFilter<ESBnkGlStatement, long>(
					entity => entity.GlVoucherNo,
					isOut: false))
				.SetTab(nameof(t.details))
				.SetCaption(SR.QfGlVoucherNo)
				.SetClassForRow("highlighted")
				.SetShowRootInDisplayName(false);
		}
	}
}
