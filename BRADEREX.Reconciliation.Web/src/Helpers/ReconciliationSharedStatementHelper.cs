/*
 * Translates filters written against the combined bank/GL statement type so they can be applied to
 * the bank side (A) and the GL side (B) grids. Two rule tables are built on first use and then
 * cached. Each maps a shared property path to the matching path on one side, or to an empty string
 * for keys prefixed with a side's class id. Before the base class applies these rules,
 * ReConfigureGridFilter rewrites a "not reconciled" result-type choice. The remaining members pick
 * specific filter items out of a GridFilterModel by property path and operator, and use the
 * EntriesToSearch filter to decide whether a grid is hidden.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine.Helpers;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	/// <summary>
	/// The key type is fixed to long, and both sides are fixed to BnkStatement and GlStatement.
	/// Only the shared statement type varies, and it must derive from BnkGLBaseStatement.
	/// </summary>
	public abstract class ReconciliationSharedStatementHelper<TBnkGLBaseStatement>
		: BaseReconciliationSharedStatementHelper<
			TBnkGLBaseStatement,
			long,
			BnkStatement,
			GlStatement,
			Account2Rec,
			DiscrepancyLimit,
			DiscrepancyApplicability>
		where TBnkGLBaseStatement : BnkGLBaseStatement
	{
		/// <summary>
		/// These fields are static in a generic class, so each closed TBnkGLBaseStatement type
		/// keeps its own cached table. Once built, a table is reused for the life of the process.
		/// </summary>
		private static Dictionary<string, string> _entityAPropertyPathRules;
		private static Dictionary<string, string> _entityBPropertyPathRules;

		/// <summary>
		/// Returns the cached table after the first call, so the class ids read below are captured
		/// only once.
		/// </summary>
		public override IReadOnlyDictionary<string, string> GetEntityAPropertyPathRules()
		{
			if (_entityAPropertyPathRules != null)
			{
				return _entityAPropertyPathRules;
			}

			string entitySharedKey = SharedStatementClassId;
			string entityAKey = EntAStatementClassId;
			string entityBKey = EntBStatementClassId;

			// The first entry maps the shared class id to the A class id. The "#"-prefixed entries
			// rename Bnk-prefixed shared fields to the plain A fields; for example, BnkIsDebit
			// becomes IsDebit and BTC becomes StatementTp. ResTp is routed through Results with
			// ".Result.ResTp" appended. Entries keyed with a class id and "#" map EntriesToSearch
			// and the Gl-prefixed fields to an empty target.
			_entityAPropertyPathRules = new Dictionary<string, string>
			{
				{ entitySharedKey, entityAKey },
				{ "#" + RootEntFieldPath(a => a.Account), "#" + EntAFieldPath(a => a.Account) },
				{ "#" + RootEntFieldPath(a => a.TrnAmount), "#" + EntAFieldPath(a => a.TrnAmount) },
				{ "#" + RootEntFieldPath(a => a.BnkIsDebit), "#" + EntAFieldPath(a => a.IsDebit) },
				{ "#" + RootEntFieldPath(a => a.BnkChequeNB), "#" + EntAFieldPath(a => a.ChequeNB) },
				{ "#" + RootEntFieldPath(a => a.BnkDocumentNB), "#" + EntAFieldPath(a => a.DocumentNB) },
				{ "#" + RootEntFieldPath(a => a.BnkDescription), "#" + EntAFieldPath(a => a.Description) },
				{ "#" + RootEntFieldPath(a => a.BTC), "#" + EntAFieldPath(a => a.StatementTp) },
				{ "#" + RootEntFieldPath(a => a.RcnStateFromEntry), "#" + EntAFieldPath(a => a.RecState) },
				{ "#" + RootEntFieldPath(a => a.ResTp), "#" + EntAFieldPath(a => a.Results) + ".Result.ResTp" },

				{ entityAKey + "#" + RootEntFieldPath(a => a.EntriesToSearch), "" },
				{ entityBKey + "#" + RootEntFieldPath(a => a.EntriesToSearch), "" },
				{ entityAKey + "#" + RootEntFieldPath(a => a.GlIsDebit), "" },
				{ entityAKey + "#" + RootEntFieldPath(a => a.GlType), "" },
				{ entityAKey + "#" + RootEntFieldPath(a => a.GlChequeNB), "" },
				{ entityAKey + "#" + RootEntFieldPath(a => a.GlDocumentNB), "" },
				{ entityAKey + "#" + RootEntFieldPath(a => a.GlDescription), "" },
				{ entityAKey + "#" + RootEntFieldPath(a => a.GlVoucherNo), "" },
			};

			return _entityAPropertyPathRules;
		}

		public override IReadOnlyDictionary<string, string> GetEntityBPropertyPathRules()
		{
			if (_entityBPropertyPathRules != null)
			{
				return _entityBPropertyPathRules;
			}

			string entitySharedKey = SharedStatementClassId;
			string entityAKey = EntAStatementClassId;
			string entityBKey = EntBStatementClassId;

			// This mirrors the A table for the B side. Account paths go one level deeper, so
			// Account.Id becomes Account.Account.Id, and likewise for Branch and Bank. Gl-prefixed
			// fields map to plain B fields, for example GlVoucherNo to VoucherNB and GlType to
			// GlTp. The Bnk-prefixed fields, keyed with the B class id, get an empty target.
			_entityBPropertyPathRules = new Dictionary<string, string>
			{
				{ entitySharedKey, entityBKey },
				{ "#" + RootEntFieldPath(a => a.Account.Id), "#" + EntBFieldPath(a => a.Account.Account.Id) },
				{ "#" + RootEntFieldPath(a => a.Account.Master.Branch.Id), "#" + EntBFieldPath(a => a.Account.Account.Master.Branch.Id) },
				{ "#" + RootEntFieldPath(a => a.Account.Master.Branch.Bank.Id), "#" + EntBFieldPath(a => a.Account.Account.Master.Branch.Bank.Id) },
				{ "#" + RootEntFieldPath(a => a.TrnAmount), "#" + EntBFieldPath(a => a.TrnAmount) },
				{ "#" + RootEntFieldPath(a => a.GlIsDebit), "#" + EntBFieldPath(a => a.IsDebit) },
				{ "#" + RootEntFieldPath(a => a.GlChequeNB), "#" + EntBFieldPath(a => a.ChequeNB) },
				{ "#" + RootEntFieldPath(a => a.GlDocumentNB), "#" + EntBFieldPath(a => a.DocumentNB) },
				{ "#" + RootEntFieldPath(a => a.GlDescription), "#" + EntBFieldPath(a => a.Description) },
				{ "#" + RootEntFieldPath(a => a.GlVoucherNo), "#" + EntBFieldPath(a => a.VoucherNB) },
				{ "#" + RootEntFieldPath(a => a.GlType), "#" + EntBFieldPath(a => a.GlTp) },
				{ "#" + RootEntFieldPath(a => a.RcnStateFromEntry), "#" + EntBFieldPath(a => a.RecState) },
				{ "#" + RootEntFieldPath(a => a.ResTp), "#" + EntBFieldPath(a => a.Results) + ".Result.ResTp" },

				{ entityAKey + "#" + RootEntFieldPath(a => a.EntriesToSearch), "" },
				{ entityBKey + "#" + RootEntFieldPath(a => a.EntriesToSearch), "" },
				{ entityBKey + "#" + RootEntFieldPath(a => a.BnkIsDebit), "" },
				{ entityBKey + "#" + RootEntFieldPath(a => a.BTC), "" },
				{ entityBKey + "#" + RootEntFieldPath(a => a.BnkChequeNB), "" },
				{ entityBKey + "#" + RootEntFieldPath(a => a.BnkDocumentNB), "" },
				{ entityBKey + "#" + RootEntFieldPath(a => a.BnkDescription), "" },
			};

			return _entityBPropertyPathRules;
		}

		/// <summary>
		/// A null collection returns null without calling the base implementation.
		/// </summary>
		protected override IReadOnlyCollection<ConfigurationFilterItem> ReConfigureGridFilter(
			ICollection<ConfigurationFilterItem> baseFilterItems,
			IReadOnlyDictionary<string, string> rules)
		{
			if (baseFilterItems == null)
			{
				return null;
			}
			// This runs first so that the rewritten result-type filter and any added OR item reach
			// the base rule translation.
			PrepareRcnTypeFilter(baseFilterItems);
			return base.ReConfigureGridFilter(baseFilterItems, rules);
		}

		private static void PrepareRcnTypeFilter(ICollection<ConfigurationFilterItem> baseFilterItems)
		{
			if (baseFilterItems == null)
			{
				return;
			}
			// Only the first item whose path ends in "#ResTp" is examined. The ordinal
			// culture-invariant check means case must match.
			ConfigurationFilterItem resultTypeItem = baseFilterItems.FirstOrDefault(t => t.PropertyPath.EndsWith("#ResTp", StringComparison.InvariantCulture));
			FilterItem resultTypeFilter = resultTypeItem?.FilterList.FirstOrDefault();

			// Values are ';'-separated and empty pieces are dropped, so "X;;N" yields two values.
			// A missing item, an empty FilterList or a null FilterValue gives null here, and the
			// method exits.
			string[] resultTypeValues = resultTypeFilter?.FilterValue?.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			if (resultTypeValues == null)
			{
				return;
			}
			string notRecStrValue = RcnTypeExtended.NotReconciled.ToStringEnumVal();
			// The match is exact string equality, so the rewrite happens only when the
			// NotReconciled enum string appears verbatim.
			if (!resultTypeValues.Contains(notRecStrValue))
			{
				return;
			}
			// When "not reconciled" is the only choice, the filter becomes an is-null test. The
			// join further down then leaves the value empty again.
			if (resultTypeValues.Length == 1)
			{
				resultTypeFilter.FilterValue = "";
				resultTypeFilter.Operator = FilterOperator.Null;
			}
			else
			{
				// With several choices, the original item and a new item are placed in OR group 1.
				// The new item has the same path with "#ResTp" replaced by "#Results.Result" and a
				// Null operator. The row then matches either the remaining types or having no
				// result.
				resultTypeItem.IsInOrGroup = true;
				resultTypeItem.OrGroupNumber = 1;
				baseFilterItems.Add(new ConfigurationFilterItem
				{
					PropertyPath = resultTypeItem.PropertyPath.Replace("#ResTp", "#Results.Result"),
					IsInOrGroup = true,
					OrGroupNumber = 1,
					FilterList = new List<FilterItem>()
					{
						new FilterItem
						{
							Operator = FilterOperator.Null
						}
					}
				});
			}
			// The NotReconciled value is removed and the rest are rejoined. For example, "X;N;Y"
			// becomes "X;Y", which is ORed with Results.Result being null.
			resultTypeFilter.FilterValue = string.Join(';'.ToString(), resultTypeValues.Where(t => t != notRecStrValue));
		}

		/// <summary>
		/// The A grid is hidden only if an EntriesToSearch filter exists and its first value is
		/// exactly the GlEntry enum string. Every other value, or no filter at all, leaves it
		/// visible.
		/// </summary>
		public override bool IsGridAHidden(IEnumerable<ConfigurationFilterItem> filters)
		{
			string pp = PropertyPathInfo.New<TBnkGLBaseStatement>(a => a.EntriesToSearch).ToString();
			ConfigurationFilterItem item = filters.FirstOrDefault(t => String.Equals(pp, t.PropertyPath, StringComparison.InvariantCulture));
			return item != null &&
				String.Equals(item.FilterList.FirstOrDefault()?.FilterValue,
				EntriesToSearch.GlEntry.ToStringEnumVal(),
				StringComparison.InvariantCulture);
		}

		/// <summary>
		/// This is the same test for the B grid, triggered by the BnkStatement value instead.
		/// </summary>
		public override bool IsGridBHidden(IEnumerable<ConfigurationFilterItem> filters)
		{
			string pp = PropertyPathInfo.New<TBnkGLBaseStatement>(a => a.EntriesToSearch).ToString();
			ConfigurationFilterItem item = filters.FirstOrDefault(t => String.Equals(pp, t.PropertyPath, StringComparison.InvariantCulture));
			return item != null &&
				String.Equals(item.FilterList.FirstOrDefault()?.FilterValue,
				EntriesToSearch.BnkStatement.ToStringEnumVal(),
				StringComparison.InvariantCulture);
		}

		/// <summary>
		/// Returns the first item of the first Account.Id filter. The lifted comparison is false
		/// when no filter matches, so an empty FilterList and a missing filter both give null.
		/// </summary>
		public override FilterItem GetAccountExtIdFilterItem(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				return null;
			}
			PropertyPathInfo accInfo = PropertyPathInfo.New<TBnkGLBaseStatement>(a => (object)a.Account.Id);
			var accountFilter = filterModel.Filters?.FirstOrDefault(f => f.PropertyPath == accInfo);
			return accountFilter?.FilterList.Count > 0 ? accountFilter.FilterList[0] : null;
		}

		public override FilterItem GetCompanyExtIdFilterItem(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				return null;
			}
			// This works like the account lookup, but the path is Account.Master.AccOwner.Id.
			PropertyPathInfo accInfo = PropertyPathInfo.New<TBnkGLBaseStatement>(a => (object)a.Account.Master.AccOwner.Id);
			var accountFilter = filterModel.Filters?.FirstOrDefault(f => f.PropertyPath == accInfo);
			return accountFilter?.FilterList.Count > 0 ? accountFilter.FilterList[0] : null;
		}

		public override FilterItem GetTransactionDateFilterItem(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				return null;
			}
			var dateInfo = new PropertyPathInfo((Expression<Func<TBnkGLBaseStatement, DateTime>>)(a => a.TrnDate));
			// All TrnDate filters are searched in order. The first non-negated GreaterThanOrEqual
			// item, the lower bound, is returned, or null if there is none.
			return filterModel.Filters?
				.Where(f => f.PropertyPath == dateInfo)
				.SelectMany(f => f.FilterList)
				.FirstOrDefault(fi => (fi.Operator == FilterOperator.GreaterThanOrEqual) && !fi.IsNot);
		}

		public override PropertyPathInfo GetReconciliationDatePPI()
		{
			// The path runs through Results.Result to ReconciliationDate. It is used by
			// GetReconciliationDateFilterItem.
			return PropertyPathInfo.New<TBnkGLBaseStatement>(a => (object)a.Results.Result.ReconciliationDate);
		}

		public override FilterItem GetReconciliationDateFilterItem(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				return null;
			}
			PropertyPathInfo dateInfo = GetReconciliationDatePPI();
			// A strict GreaterThan bound is accepted here as well as GreaterThanOrEqual. The first
			// non-negated item of either kind wins.
			return filterModel.Filters?
				.Where(f => f.PropertyPath == dateInfo)
				.SelectMany(f => f.FilterList)
				.FirstOrDefault(fi => (fi.Operator == FilterOperator.GreaterThanOrEqual || fi.Operator == FilterOperator.GreaterThan) && !fi.IsNot);
		}

		public override FilterItem GetReconciliationDateFromFilterItem(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				return null;
			}
			PropertyPathInfo dateInfo = PropertyPathInfo.New<TBnkGLBaseStatement>(a => (object)a.Results.Result.ReconciliationDate);
			// This uses the same ReconciliationDate path but selects only a non-negated Equal
			// item.
			return filterModel.Filters?
				.Where(f => f.PropertyPath == dateInfo)
				.SelectMany(f => f.FilterList)
				.FirstOrDefault(fi => fi.Operator == FilterOperator.Equal && !fi.IsNot);
		}

		public override FilterItem GetCreateDateTimeFilterItem(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				return null;
			}
			// The date comes from the start time of the run that produced the result, and only a
			// non-negated GreaterThanOrEqual item is selected.
			PropertyPathInfo dateInfo = PropertyPathInfo.New<TBnkGLBaseStatement>(a => (object)a.Results.Result.Run.StartDateTime);
			return filterModel.Filters?
				.Where(f => f.PropertyPath == dateInfo)
				.SelectMany(f => f.FilterList)
				.FirstOrDefault(fi => (fi.Operator == FilterOperator.GreaterThanOrEqual) && !fi.IsNot);
		}

		/// <summary>
		/// Discrepancy limits are looked up for limits that apply to manual reconciliation.
		/// </summary>
		public override void FillEntityFilterAmount(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters guiParams, MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters filterParameters, IReadOnlyCollection<string> propNames)
		{
			// The repository is resolved from IocContainer on every call. It is passed with
			// ManualRec so that only limits with that applicability are considered.
			FillFilterAmount(
				guiParams,
				filterParameters,
				propNames,
				IocContainer.Get<IDiscrepancyLimitRepository>(),
				DiscrepancyApplicability.ManualRec);
		}
	}
}
