/*
 * Represents one period row of by-date reconciliation statistics and builds drill-down URLs to the
 * Bnk or Opp statement grid for each counter. Unreconciled and remaining counts are derived from
 * the stored per-side counters, and the row's own DateFrom and DateTo replace the filter's dates.
 * Each public link method sets the shared index i to 0 and then joins the statement URL with the
 * base filters, the date filters and its own filters, so indices run 0, 1, 2 and so on within one
 * URL.
 */
using System;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.GridConfiguration;

namespace ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate
{
	public abstract class RcnStatsByDateModelBase<TFilterDto, TRcnFilterType> : RcnStatsModelBase<TFilterDto, TRcnFilterType>
		where TFilterDto : RcnStatsByDateFilterDtoBase<TRcnFilterType>
		where TRcnFilterType : struct, Enum
	{
		public long No { get; set; }
		public string FriendlyPeriodName { get; set; }
		public DateTime DateFrom { get; set; }
		public DateTime DateTo { get; set; }

		/// <summary>
		/// The period comes from this row's DateFrom and DateTo, not from Filter, and the end again
		/// becomes midnight of the next day for use as an exclusive bound.
		/// </summary>
		public override string DateFromInvariant => DateFrom.StartOfDay().ToString(BaseLocalizationHelper.CSharpDateFormat);
		public override string DateToInvariant => DateTo.AddDays(1).StartOfDay().ToString(BaseLocalizationHelper.CSharpDateFormat);


		public long Bnk_NotRecOnEndCount { get; set; }
		/// <summary>
		/// Always equals the imported count, which is why EntriesCountLinkImpl can reuse the
		/// imported link.
		/// </summary>
		public override long Bnk_EntriesCount => Bnk_ImportedCount;
		public long Bnk_UnReconciledCount
		{
			get
			{
				// The result is the excess of the end count over start + imported − reconciled,
				// floored at 0: start 10, imported 5, reconciled 8 gives Diff 7, so NotRecOnEnd 9
				// yields 2 and NotRecOnEnd 6 yields 0.
				var Diff = Bnk_NotRecOnStartCount + Bnk_ImportedCount - Bnk_ArAndMrReconciled;

				if (Bnk_NotRecOnEndCount <= Diff)
				{
					return 0;
				}
				else
				{
					return Bnk_NotRecOnEndCount - Diff;
				}
			}
		}
		public long Bnk_ArAndMrReconciled => Bnk_AutoReconciledCount + Bnk_ManualReconciledCount;
		/// <summary>
		/// When filtering by action date it adds start, imported and the excess above, e.g. 10 + 5
		/// + 2 = 17; otherwise it is just the imported count. The Opp properties below follow the
		/// same formulas.
		/// </summary>
		public override long Bnk_Remaining => IsFilterByActionDate ?
				Bnk_NotRecOnStartCount + Bnk_ImportedCount + Bnk_UnReconciledCount :
				Bnk_ImportedCount;


		public long Opp_NotRecOnEndCount { get; set; }
		public override long Opp_EntriesCount => Opp_ImportedCount;
		public long Opp_UnReconciledCount
		{
			get
			{
				var Diff = Opp_NotRecOnStartCount + Opp_ImportedCount - Opp_ArAndMrReconciled;

				if (Opp_NotRecOnEndCount <= Diff)
				{
					return 0;
				}
				else
				{
					return Opp_NotRecOnEndCount - Diff;
				}
			}
		}
		public long Opp_ArAndMrReconciled => Opp_AutoReconciledCount + Opp_ManualReconciledCount;
		public override long Opp_Remaining => IsFilterByActionDate ?
				Opp_NotRecOnStartCount + Opp_ImportedCount + Opp_UnReconciledCount :
				Opp_ImportedCount;


		public string Bnk_ImportedCountLink => ImportedCountLinkImpl(true);
		public string Bnk_EntriesCountLink => EntriesCountLinkImpl(true);

		public string Bnk_AutoReconciledCountLink => AutoReconciledCountLinkImpl(true);
		public string Bnk_ManualReconciledCountLink => ManualReconciledCountLinkImpl(true);
		public string Bnk_ArAndMrReconciledLink => ArAndMrReconciledLinkImpl(true);

		public string Opp_ImportedCountLink => ImportedCountLinkImpl(false);
		public string Opp_EntriesCountLink => EntriesCountLinkImpl(false);

		public string Opp_AutoReconciledCountLink => AutoReconciledCountLinkImpl(false);
		public string Opp_ManualReconciledCountLink => ManualReconciledCountLinkImpl(false);
		public string Opp_ArAndMrReconciledLink => ArAndMrReconciledLinkImpl(false);

		protected abstract byte[] StatementsForImportedCountLinkImpl { get; }
		/// <summary>
		/// Lists the origin values from StatementsForImportedCountLinkImpl in one In filter, as
		/// decimal numbers joined by semicolons, placed after the base and date filters.
		/// </summary>
		public string ImportedCountLinkImpl(bool forBnkStatement)
		{
			i = 0;

			var origins = StatementsForImportedCountLinkImpl;

			return JoinParams(
				BaseUrl(forBnkStatement),
				GetFilterUrl(GetOrigin(forBnkStatement), FilterOperator.In, origins)
				);
		}
		public string EntriesCountLinkImpl(bool forBnkStatement)
		{
			i = 0;

			return ImportedCountLinkImpl(forBnkStatement);
		}

		/// <summary>
		/// Filters on the reconciled state and on IsManual = false; the manual variant differs only
		/// in "true", and ArAndMrReconciledLinkImpl drops the IsManual filter so it covers both.
		/// </summary>
		public string AutoReconciledCountLinkImpl(bool forBnkStatement)
		{
			i = 0;

			return JoinParams(
				BaseUrl(forBnkStatement),
				GetFilterUrl(GetRecState(forBnkStatement), FilterOperator.In, new[] { (int)ReconciledEntityState.Reconciled, (int)ReconciledEntityState.Reconciled }),
				GetFilterUrl(GetIsManual(forBnkStatement), FilterOperator.Equal, "false")
				);
		}

		public string ManualReconciledCountLinkImpl(bool forBnkStatement)
		{
			i = 0;

			return JoinParams(
				BaseUrl(forBnkStatement),
				GetFilterUrl(GetRecState(forBnkStatement), FilterOperator.In, new[] { (int)ReconciledEntityState.Reconciled, (int)ReconciledEntityState.Reconciled }),
				GetFilterUrl(GetIsManual(forBnkStatement), FilterOperator.Equal, "true")
				);
		}

		public string ArAndMrReconciledLinkImpl(bool forBnkStatement)
		{
			i = 0;

			return JoinParams(
				BaseUrl(forBnkStatement),
				GetFilterUrl(GetRecState(forBnkStatement), FilterOperator.In, new[] { (int)ReconciledEntityState.Reconciled, (int)ReconciledEntityState.Reconciled }));
		}


		/// <summary>
		/// Uses the base filters without the period, because NotRecOnStFltrs bounds the dates
		/// itself by the period start.
		/// </summary>
		public string NotRecOnStartLinkImpl(bool forBnkStatement)
		{
			i = 0;

			return JoinParams(BaseUrlWithoutDate(forBnkStatement), NotRecOnStFltrs(forBnkStatement));
		}

		/// <summary>
		/// Both start with the side's statement URL and "?"; BaseUrl appends the date filters after
		/// the base ones.
		/// </summary>
		string BaseUrlWithoutDate(bool forBnkStatement) => (forBnkStatement ? BnkStatementUrl : OppStatementUrl) + "?" + GetUrlForBaseFiltersWithoutdate(forBnkStatement);
		string BaseUrl(bool forBnkStatement) => (forBnkStatement ? BnkStatementUrl : OppStatementUrl) + "?" + GetUrlForBaseFilters(forBnkStatement);

		protected abstract string BnkStatementUrl { get; }
		protected abstract string OppStatementUrl { get; }
		protected abstract bool IsFilterByActionDate { get; }
		/// <summary>
		/// Builds three filters at consecutive indices: creation date before the period start,
		/// reconciliation state In the listed values with IsNot = true, and modification date
		/// before the period start. If the base filters took indices 0 to 2, these take 3, 4 and 5.
		/// </summary>
		protected override string NotRecOnStFltrs(bool forBnkStatement)
		{
			var values = $"{ReconciledEntityState.Reconciled.ToStringEnumVal()};{ReconciledEntityState.Reconciled.ToStringEnumVal()}";

			return JoinParams(
				GeneratePartForRecOnStFltrs(GetCreationDT(forBnkStatement), FilterOperator.LessThan, DateFromInvariant, false, false),
				GeneratePartForRecOnStFltrs(GetRecState(forBnkStatement), FilterOperator.In, values, false, true),
				GeneratePartForRecOnStFltrs(GetModificationDT(forBnkStatement), FilterOperator.LessThan, DateFromInvariant, false, false)
			);
		}
	}
}
