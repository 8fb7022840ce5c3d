/*
 * Base for helpers that carry grid filters from a shared reconciliation statement over to its two
 * entity grids, and that widen amount filters by an account's discrepancy limit. Subclasses supply
 * a rule dictionary for each grid. ReConfigureGridAFilter and ReConfigureGridBFilter pass filters
 * through ReConfigureGridFilter to PrepareFiltersByRules, which rewrites each property path with
 * those rules and keeps only paths with a '#' after the first character. FillFilterAmount, a
 * protected step for subclasses, finds the account named by an equality filter, fetches its limit
 * and turns the matching decimal filter into a range bound, adding a second filter when needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using ALRIMEX.Web.Main;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace MiroLin.Tech.BL.RecEngine.Helpers
{
	public abstract class BaseReconciliationSharedStatementHelper<TSharedStatement, TId, TEntA, TEntB, TAccount, TDiscrepancyLimit, TDicrepancyApplicabilityEnum> : IReconciliationSharedStatementHelper<TSharedStatement, TId>
		where TSharedStatement : Entity<TId>
		where TId : IEquatable<TId>
		where TAccount : class, IEntityExtender, IEntity<long>
		where TDiscrepancyLimit : class, IEntity<short>, IDiscrepancyLimitBase
		where TDicrepancyApplicabilityEnum : struct
	{
		/// <summary>
		/// Class identifiers of the generic types from ClassesByIdRegistry; each is looked up again
		/// on every read.
		/// </summary>
		protected static string SharedStatementClassId
		{
			get { return ClassesByIdRegistry.GetIdByTypeAsStr(typeof (TSharedStatement)); }
		}

		protected static string EntAStatementClassId
		{
			get { return ClassesByIdRegistry.GetIdByTypeAsStr(typeof (TEntA)); }
		}

		protected static string EntBStatementClassId
		{
			get { return ClassesByIdRegistry.GetIdByTypeAsStr(typeof (TEntB)); }
		}

		public abstract IReadOnlyDictionary<string, string> GetEntityAPropertyPathRules();

		public abstract IReadOnlyDictionary<string, string> GetEntityBPropertyPathRules();

		public virtual bool IsGridAHidden(IEnumerable<ConfigurationFilterItem> filters)
		{
			return false;
		}

		public virtual bool IsGridBHidden(IEnumerable<ConfigurationFilterItem> filters)
		{
			return false;
		}

		public abstract FilterItem GetAccountExtIdFilterItem(GridFilterModel filterModel);

		public abstract FilterItem GetCompanyExtIdFilterItem(GridFilterModel filterModel);

		public abstract FilterItem GetTransactionDateFilterItem(GridFilterModel filterModel);

		public abstract FilterItem GetReconciliationDateFilterItem(GridFilterModel filterModel);

		public abstract PropertyPathInfo GetReconciliationDatePPI();

		public abstract FilterItem GetReconciliationDateFromFilterItem(GridFilterModel filterModel);

		public IReadOnlyCollection<ConfigurationFilterItem> ReConfigureGridAFilter(ICollection<ConfigurationFilterItem> baseFilterItems)
		{
			return ReConfigureGridFilter(
				baseFilterItems,
				GetEntityAPropertyPathRules());
		}

		/// <summary>
		/// Replaces the model's Filters with a new list; a null Filters stays null because
		/// ReConfigureGridFilter returns null for it and the ?. operator skips ToList.
		/// </summary>
		public void ReConfigureGridAFilter(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				throw new ArgumentNullException("filterModel");
			}

			filterModel.Filters = ReConfigureGridFilter(
				filterModel.Filters,
				GetEntityAPropertyPathRules())?.ToList();
		}

		public IReadOnlyCollection<ConfigurationFilterItem> ReConfigureGridBFilter(ICollection<ConfigurationFilterItem> baseFilterItems)
		{
			return ReConfigureGridFilter(
				baseFilterItems,
				GetEntityBPropertyPathRules());
		}

		public void ReConfigureGridBFilter(GridFilterModel filterModel)
		{
			if (filterModel == null)
			{
				throw new ArgumentNullException("filterModel");
			}

			filterModel.Filters = ReConfigureGridFilter(
				filterModel.Filters,
				GetEntityBPropertyPathRules())?.ToList();
		}

		/// <summary>
		/// Each item is copied, so the caller's filters keep their paths. Every rule is a plain
		/// substring replacement applied in dictionary enumeration order, so a later rule can
		/// rewrite an earlier rule's output. Null input returns an empty list before rules are
		/// checked, so null rules only throw when items are given.
		/// </summary>
		protected List<ConfigurationFilterItem> PrepareFiltersByRules(
			IEnumerable<ConfigurationFilterItem> baseFilterItems,
			IReadOnlyDictionary<string, string> rules)
		{
			if (baseFilterItems == null)
			{
				return new List<ConfigurationFilterItem>();
			}

			if (rules == null)
			{
				throw new ArgumentNullException("rules");
			}

			var reconFilterItems = new List<ConfigurationFilterItem>();

			foreach (ConfigurationFilterItem item in baseFilterItems)
			{
				ConfigurationFilterItem reconItem = new ConfigurationFilterItem()
				{
					PropertyPath = item.PropertyPath,
					FilterList = item.FilterList,
					IsInOrGroup = item.IsInOrGroup,
					OrGroupNumber = item.OrGroupNumber,
					IsRequired = item.IsRequired
				};

				foreach (KeyValuePair<string, string> rule in rules)
				{
					reconItem.PropertyPath = reconItem.PropertyPath.Replace(rule.Key, rule.Value);
				}

				// Keeps only rewritten paths with '#' at index 1 or later: 'A#B' is kept, while
				// '#B' and 'AB' are dropped.
				if (!string.IsNullOrEmpty(reconItem.PropertyPath) &&
					reconItem.PropertyPath.IndexOf("#", StringComparison.Ordinal) > 0)
				{
					reconFilterItems.Add(reconItem);
				}
			}

			return reconFilterItems;
		}

		protected string RootEntFieldPath(Expression<Func<TSharedStatement, object>> exp)
		{
			return new PropertyPathInfo(exp).PropertyPathFromRoot;
		}

		protected string EntAFieldPath(Expression<Func<TEntA, object>> exp)
		{
			return new PropertyPathInfo(exp).PropertyPathFromRoot;
		}

		protected string EntBFieldPath(Expression<Func<TEntB, object>> exp)
		{
			return new PropertyPathInfo(exp).PropertyPathFromRoot;
		}

		/// <summary>
		/// Unlike PrepareFiltersByRules, a null input gives null here rather than an empty list; an
		/// override changes the result for both grids.
		/// </summary>
		protected virtual IReadOnlyCollection<ConfigurationFilterItem> ReConfigureGridFilter(
			ICollection<ConfigurationFilterItem> baseFilterItems,
			IReadOnlyDictionary<string, string> rules)
		{
			return baseFilterItems == null
				? null
				: PrepareFiltersByRules(baseFilterItems, rules);
		}

		public abstract void FillEntityFilterAmount(
			EntityViewParameters guiParams,
			EntityFilterParameters filterParameters,
			IReadOnlyCollection<string> propNames);

		/// <summary>
		/// Mutates filterParameters in place. The view parameters and repository are required;
		/// missing or empty filters end the call without changes.
		/// </summary>
		protected void FillFilterAmount(
			EntityViewParameters entityViewParameters,
			EntityFilterParameters filterParameters,
			IReadOnlyCollection<string> applicablePropertyNames,
			IBaseDiscrepancyLimitRepository<TDiscrepancyLimit, TAccount, TDicrepancyApplicabilityEnum> discrRepo,
			TDicrepancyApplicabilityEnum applicability)
		{
			if (entityViewParameters == null)
			{
				throw new ArgumentNullException("entityViewParameters");
			}

			if (discrRepo == null)
			{
				throw new ArgumentNullException("discrRepo");
			}

			if (filterParameters == null || filterParameters.Filters.Count == 0)
			{
				return;
			}

			// Only unmapped calculated columns whose property name is in applicablePropertyNames
			// are handled.
			foreach (EntityViewColumnParameter calcColumn in entityViewParameters.Columns.Where(
					col =>
					!col.IsMappedColumn &&
					col.GetPropertyPathInfo().IsCalculated &&
					applicablePropertyNames.Contains(col.GetPropertyPathInfo().PropertyName)))
			{
				// The amount filter is the first decimal filter whose field is one of the fields
				// this calculated column is computed from; a non-numeric value skips the column.
				EntityFilterParameter amountFilterValue = filterParameters.Filters
					.FirstOrDefault(
						filter =>
							filter.GetPropertyPathInfo().PropertyType == typeof(decimal) &&
							calcColumn.GetPropertyPathInfo().PropertiesForCalculation
								.Any(calc => calc.PropertyPath_AsFieldName == filter.GetPropertyPathInfo().PropertyPath_AsFieldName));

				decimal filterValue;
				if (amountFilterValue == null || !decimal.TryParse(amountFilterValue.FilterPropertyValue, out filterValue))
				{
					continue;
				}

				// The account is taken from the first non-negated Equal filter on a TAccount
				// property, and its value must parse as a long id.
				string accountIdStr = filterParameters.Filters
					.FirstOrDefault(
						x =>
							!x.IsNot && 
							x.Operator == FilterOperator.Equal &&
							x.GetPropertyPathInfo().PropertyEntityType == typeof(TAccount))?.FilterPropertyValue;

				long accountId;
				if (string.IsNullOrWhiteSpace(accountIdStr) || !long.TryParse(accountIdStr, out accountId))
				{
					continue;
				}

				// The repository is resolved from the container for each matching column, and the
				// limit is the one in force at the current local time.
				TAccount account = IocContainer.Get<IRepository<TAccount, long>>().Get(accountId, EagerLoadingMode.FirstLevelRelations);
				decimal discrepancy = discrRepo.GetDiscrepancyLimitByAccount(account, applicability, out bool isPercentage, DateTime.Now);

				// A zero limit leaves the amount filter exactly as it was.
				if (discrepancy == decimal.Zero)
				{
					continue;
				}

				// Example: 100 with an absolute limit of 5 gives 95 and 105, and a percentage
				// limit of 0.05 gives the same. For -100 at 0.05 the pair is -95 and -105, so the
				// sign test makes -105 the start value; an absolute limit's pair is already in order.
				string[] amountStr = GetAmountAccordingToDiscrepancy(filterValue, discrepancy, isPercentage);
				amountFilterValue.FilterPropertyValue = filterValue > decimal.Zero || !isPercentage ? amountStr[0] : amountStr[1];

				string amountEndFilterValue = filterValue > decimal.Zero || !isPercentage ? amountStr[1] : amountStr[0];
				FilterOperator? endOperator = null;

				// Equal becomes a pair: the existing filter turns into LessThan with the start
				// value, and a new GreaterThan filter carries the end value. For example, 100 with
				// limit 5 gives LessThan 95 and GreaterThan 105.
				switch (amountFilterValue.Operator)
				{
					case FilterOperator.Equal:
						if (amountFilterValue.IsNot)
						{
							// a != f  <=> a < f OR f < a
							amountFilterValue.IsInOrGroup = true;
							// A negated equality moves to a new OR group numbered one above the
							// highest group in use, so a highest group of 2 gives 3.
							amountFilterValue.OrGroupNumber = filterParameters.Filters.Max(f => f.OrGroupNumber) + 1;
						}

						amountFilterValue.Operator = FilterOperator.LessThan;
						endOperator = FilterOperator.GreaterThan;
						break;

					// GreaterThan and GreaterThanOrEqual take the end value alone, so > 100 with
					// limit 5 becomes > 105. LessThan and other operators keep the start value set
					// above and get no second filter.
					case FilterOperator.GreaterThan:
					case FilterOperator.GreaterThanOrEqual:
						amountFilterValue.FilterPropertyValue = amountEndFilterValue;
						break;
				}

				if (endOperator.HasValue)
				{
					// The added filter copies the row, OR group, required and negation flags, so
					// it combines with the rewritten filter in the same way.
					var endFilter = filterParameters.AddFilter(amountFilterValue.GetPropertyPathInfo(), endOperator.Value, amountEndFilterValue,
						amountFilterValue.GetPropertyPathInfo().PropertyType);
					endFilter.InFilteringRow = amountFilterValue.InFilteringRow;
					endFilter.IsInOrGroup = amountFilterValue.IsInOrGroup;
					endFilter.IsRequired = amountFilterValue.IsRequired;
					endFilter.IsNot = amountFilterValue.IsNot;
					endFilter.OrGroupNumber = amountFilterValue.OrGroupNumber;
				}
			}
		}

		/// <summary>
		/// Returns the lower and upper bounds as invariant-culture strings: value minus and plus an
		/// absolute limit, or value times (1 - limit) and (1 + limit) for a fractional one. For
		/// example, 200 at 0.1 gives 180 and 220.
		/// </summary>
		private static string[] GetAmountAccordingToDiscrepancy(decimal filterValue, decimal discrepancy, bool isPercentage)
		{
			return new[]
			{
				(isPercentage ? filterValue * (1 - discrepancy) : filterValue - discrepancy).ToStringInvariant(),
				(isPercentage ? filterValue * (1 + discrepancy) : filterValue + discrepancy).ToStringInvariant()
			};
		}

		public abstract FilterItem GetCreateDateTimeFilterItem(GridFilterModel filterModel);
	}
}
