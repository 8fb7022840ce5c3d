/*
 * Holds reconciliation counters for a Bnk side and an Opp side and builds grid filter query
 * strings for drill-down links. Derived classes supply one property path per field and side
 * through the abstract members, and the Get* selectors pick the Bnk or Opp path by the
 * forBnkStatement flag. Every filter fragment is numbered from the shared counter i, which
 * GetFilterUrl and GeneratePartForRecOnStFltrs advance by one per filter. A caller therefore
 * resets i before building a URL and emits fragments in order, so indices stay unique and
 * consecutive within one query string.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.GridConfiguration;

namespace ALRIMEX.Web.Main.Models.RecPortlets
{
	public abstract class RcnStatsModelBase<TFilterDto, TRcnFilterType>
		where TFilterDto : RcnStatsFilterDtoBase<TRcnFilterType>
		where TRcnFilterType : struct, Enum
	{
		public long Bnk_NotRecOnStartCount { get; set; }
		public long Bnk_ImportedCount { get; set; }
		public long Bnk_AutoReconciledCount { get; set; }
		public long Bnk_ManualReconciledCount { get; set; }
		public virtual long Bnk_EntriesCount { get; set; }
		/// <summary>
		/// Has no setter and is never assigned in this class, so it reads 0 unless a derived class
		/// overrides it; Opp_Remaining behaves the same.
		/// </summary>
		public virtual long Bnk_Remaining { get; }


		public long Opp_NotRecOnStartCount { get; set; }
		public long Opp_ImportedCount { get; set; }
		public long Opp_AutoReconciledCount { get; set; }
		public long Opp_ManualReconciledCount { get; set; }
		public virtual long Opp_EntriesCount { get; set; }
		public virtual long Opp_Remaining { get; }

		public TFilterDto Filter { get; set; }

		public virtual string DateFromInvariant
		{
			get
			{
				// A null converted date yields a null string, which GetFilterForDate treats as an
				// open start; otherwise the date is cut to midnight and formatted with the shared
				// C# date format.
				var dtF = (DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(Filter.DateFrom);
				return dtF?.StartOfDay().ToString(BaseLocalizationHelper.CSharpDateFormat);
			}
		}

		public virtual string DateToInvariant
		{
			get
			{
				var dtT = (DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(Filter.DateTo);
				// The end is pushed to midnight of the next day so it can serve as an exclusive
				// bound: day D at 14:00 becomes day D+1 at 00:00, and the LessThan filter then
				// keeps all of day D.
				return dtT?.AddDays(1).StartOfDay().ToString(BaseLocalizationHelper.CSharpDateFormat);
			}
		}

		protected abstract PropertyPathInfo _Bnk_modificationDT { get; }
		protected abstract PropertyPathInfo _Bnk_bookDT { get; }
		protected abstract PropertyPathInfo _Bnk_creationDT { get; }
		protected abstract PropertyPathInfo _Bnk_accId { get; }
		protected abstract PropertyPathInfo _Bnk_bnkId { get; }
		protected abstract PropertyPathInfo _Bnk_cmpId { get; }
		protected abstract PropertyPathInfo _Bnk_branchId { get; }
		protected abstract PropertyPathInfo _Bnk_btcId { get; }
		protected abstract PropertyPathInfo _Bnk_prcsId { get; }
		protected abstract PropertyPathInfo _Bnk_ruleId { get; }
		protected abstract PropertyPathInfo _Bnk_origin { get; }
		protected abstract PropertyPathInfo _Bnk_recState { get; }
		protected abstract PropertyPathInfo _Bnk_isManual { get; }

		protected abstract PropertyPathInfo _Opp_modificationDT { get; }
		protected abstract PropertyPathInfo _Opp_bookDT { get; }
		protected abstract PropertyPathInfo _Opp_creationDT { get; }
		protected abstract PropertyPathInfo _Opp_accId { get; }
		protected abstract PropertyPathInfo _Opp_bnkId { get; }
		protected abstract PropertyPathInfo _Opp_cmpId { get; }
		protected abstract PropertyPathInfo _Opp_branchId { get; }
		protected abstract PropertyPathInfo _Opp_prcsId { get; }
		protected abstract PropertyPathInfo _Opp_ruleId { get; }
		protected abstract PropertyPathInfo _Opp_origin { get; }
		protected abstract PropertyPathInfo _Opp_recState { get; }
		protected abstract PropertyPathInfo _Opp_isManual { get; }

		/// <summary>
		/// Chooses which date property the period filter in GetFilterForDate applies to for the
		/// given side.
		/// </summary>
		protected abstract PropertyPathInfo GetTimePPI(bool forBnkStatement);

		protected PropertyPathInfo GetModificationDT(bool forBnkStatement) => forBnkStatement ? _Bnk_modificationDT : _Opp_modificationDT;
		protected PropertyPathInfo GetBookDT(bool forBnkStatement) => forBnkStatement ? _Bnk_bookDT : _Opp_bookDT;
		protected PropertyPathInfo GetCreationDT(bool forBnkStatement) => forBnkStatement ? _Bnk_creationDT : _Opp_creationDT;
		protected PropertyPathInfo GetAccId(bool forBnkStatement) => forBnkStatement ? _Bnk_accId : _Opp_accId;
		protected PropertyPathInfo GetBnkId(bool forBnkStatement) => forBnkStatement ? _Bnk_bnkId : _Opp_bnkId;
		protected PropertyPathInfo GetCmpId(bool forBnkStatement) => forBnkStatement ? _Bnk_cmpId : _Opp_cmpId;
		protected PropertyPathInfo GetBranchId(bool forBnkStatement) => forBnkStatement ? _Bnk_branchId : _Opp_branchId;
		/// <summary>
		/// Only the Bnk side has this path; asking for the Opp side throws NotSupportedException,
		/// so code shared by both sides must not call it.
		/// </summary>
		protected PropertyPathInfo GetBtcId(bool forBnkStatement)
		{
			if (!forBnkStatement)
			{
				throw new NotSupportedException();
			}

			return _Bnk_btcId;
		}
		protected PropertyPathInfo GetPrcsId(bool forBnkStatement) => forBnkStatement ? _Bnk_prcsId : _Opp_prcsId;
		protected PropertyPathInfo GetRuleId(bool forBnkStatement) => forBnkStatement ? _Bnk_ruleId : _Opp_ruleId;
		protected PropertyPathInfo GetOrigin(bool forBnkStatement) => forBnkStatement ? _Bnk_origin : _Opp_origin;
		protected PropertyPathInfo GetRecState(bool forBnkStatement) => forBnkStatement ? _Bnk_recState : _Opp_recState;
		protected PropertyPathInfo GetIsManual(bool forBnkStatement) => forBnkStatement ? _Bnk_isManual : _Opp_isManual;

		/// <summary>
		/// Index of the next filter in a query string; each generated filter takes its current
		/// value and increments it, and nothing in this class resets it.
		/// </summary>
		protected int i { get; set; }

		/// <summary>
		/// string.Join keeps separators for null or empty parts, so ("a", "", "b") gives
		/// "a&amp;&amp;b".
		/// </summary>
		protected string JoinParams(params string[] value) => string.Join("&", value);

		/// <summary>
		/// Throws on a null sequence; an empty one returns null and consumes no index, otherwise
		/// one In filter is made with the values joined by semicolons, e.g. {3, 7} gives the value
		/// "3;7".
		/// </summary>
		protected string GetFilterFor<T>(IEnumerable<T> ids, PropertyPathInfo ppi)
		{
			if (ids == null)
			{
				throw new ArgumentNullException(nameof(ids));
			}

			var items = ids.AsReadOnlyCollection();

			return
				items.Count != 0
				? GetFilterUrl(ppi, FilterOperator.In, items, false)
				: null;
		}

		/// <summary>
		/// Passes the current i to the grid helper and then increments it, so two calls in one
		/// expression get consecutive indices.
		/// </summary>
		protected string GetFilterUrl(PropertyPathInfo ppi, FilterOperator op, string value, bool isNot = false) => GridFilterHelper.GenerateFilterForUrl(i++, (string)ppi, op, value, isNot);
		protected string GetFilterUrl<T>(PropertyPathInfo ppi, FilterOperator op, IEnumerable<T> values, bool isNot = false) => GridFilterHelper.GenerateFilterForUrl(i++, (string)ppi, op, string.Join(";", values), isNot);

		/// <summary>
		/// Builds the period filter on the date property for the chosen side. With both ends set,
		/// it uses two indices: from the start and before the exclusive end. With one end set, it
		/// uses one index. With neither set, it returns an empty string and uses no index.
		/// </summary>
		protected string GetFilterForDate(bool forBnkStatement)
		{
			var pPi = (string)GetTimePPI(forBnkStatement);

			var DateFrom = this.DateFromInvariant;
			var DateTo = this.DateToInvariant;

			if (DateFrom.IsNullOrEmpty() && DateTo.IsNullOrEmpty())
			{
				return String.Empty;
			}

			if (DateFrom.IsNullOrEmpty())
			{
				return GetFilterUrl(ppi: (PropertyPathInfo)pPi, op: FilterOperator.LessThan, value: DateTo, isNot: false);
			}
			else if (DateTo.IsNullOrEmpty())
			{
				return GetFilterUrl(ppi: (PropertyPathInfo)pPi, op: FilterOperator.GreaterThanOrEqual, value: DateFrom, isNot: false);
			}
			else
			{
				var fromFilter = GetFilterUrl(ppi: (PropertyPathInfo)pPi, op: FilterOperator.GreaterThanOrEqual, value: DateFrom, isNot: false);
				var toFilter = GetFilterUrl(ppi: (PropertyPathInfo)pPi, op: FilterOperator.LessThan, value: DateTo, isNot: false);

				return fromFilter + "&" + toFilter;
			}
		}

		protected abstract string GetUrlForBaseFiltersWithoutdate(bool forBnkStatement);
		/// <summary>
		/// C# evaluates arguments left to right, so the derived base filters take their indices
		/// before the date filters; when no date is set the result ends with a trailing "&amp;".
		/// </summary>
		protected string GetUrlForBaseFilters(bool forBnkStatement) => JoinParams(GetUrlForBaseFiltersWithoutdate(forBnkStatement), GetFilterForDate(forBnkStatement));


		/// <summary>
		/// Writes one indexed filter by hand, optionally marked as a member of OR group 1, and
		/// increments i only in the final IsNot key, so every key shares one index: with i = 2 all
		/// keys use Filters[2] and i becomes 3. IsNot is written as lowercase "true" or "false".
		/// </summary>
		protected string GeneratePartForRecOnStFltrs(PropertyPathInfo propertyPath, FilterOperator @operator, string filterValue,
			bool isForGrpng, bool isNot)
		{
			var tmpIndex = i;
            var index = MiroLin.Tools.StringExtentions.ToStringInvariant(tmpIndex);

			var sb = PooledStringBuilder.Get(512);

			sb.Append("filterModel.Filters[").Append(index).Append("].PropertyPath=").Append((string)propertyPath);
			if (isForGrpng)
            {
				sb.Append("&filterModel.Filters[").Append(index).Append("].IsInOrGroup=true")
					.Append("&filterModel.Filters[").Append(index).Append("].OrGroupNumber=1");
			}
			sb
				.Append("&filterModel.Filters[").Append(index).Append("].FilterList[0].Operator=").Append(MiroLin.Tools.EnumExtensions.ToStringEnum(@operator))
				.Append("&filterModel.Filters[").Append(index).Append("].FilterList[0].FilterValue=").Append(filterValue)
				.Append("&filterModel.Filters[").Append(MiroLin.Tools.StringExtentions.ToStringInvariant(i++)).Append("].FilterList[0].IsNot=").Append(MiroLin.Tools.StringExtentions.ToStringInvariant(isNot).ToLowerInvariant());

			return sb.GetStringAndRelease();
		}
		/// <summary>
		/// Supplies the filter part that the by-date model's NotRecOnStartLinkImpl appends after
		/// the base filters without date.
		/// </summary>
		protected abstract string NotRecOnStFltrs(bool forBnkStatement);
	}
}
