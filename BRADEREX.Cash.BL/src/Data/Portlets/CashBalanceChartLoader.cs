/*
 * Builds the data rows for a cash balance chart portlet. ReadData selects accounts from the filter
 * through GetAccounts, splits the date range into period columns, and asks a CashBalanceDataLoader
 * for balances, using a currency rate provider. With no grouping it emits one total balance row
 * per period. Otherwise it groups the accounts with the single grouping from
 * ConvertFromCashBalanceChartAccountsGroupingType, narrowed by the group ids from
 * GetEntitiesGroupsIds, and emits one row per period and group. Balance reading runs inside one
 * session transaction, and the out count reports the number of periods, or zero when no rows
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Portlets
{
	public class CashBalanceChartLoader : BasePortletDataLoader<CashGridFilter, CashBalanceChartDto,
		CashBalanceChartStructure>
	{
		public CashBalanceChartLoader(ISessionHelper ses)
			: base(ses)
		{
		}

		/// <summary>
		/// Maps the chart's grouping choice onto a one-element grid grouping list at Order 0, so
		/// the chart has a single grouping level. None and any unlisted value throw
		/// InvalidOperationException, so callers must resolve None before calling.
		/// </summary>
		private static List<CashGridAccountsGrouping> ConvertFromCashBalanceChartAccountsGroupingType(
			CashBalanceChartAccountsGroupingType type)
		{
			var grouping = new CashGridAccountsGrouping
			{
				Order = 0
			};
			switch (type)
			{
				case CashBalanceChartAccountsGroupingType.Company:
					grouping.Type = CashGridAccountsGroupingType.Company;
					break;
				case CashBalanceChartAccountsGroupingType.Bank:
					grouping.Type = CashGridAccountsGroupingType.Bank;
					break;
				case CashBalanceChartAccountsGroupingType.Account:
					grouping.Type = CashGridAccountsGroupingType.Account;
					break;
				case CashBalanceChartAccountsGroupingType.CompanyGroup:
					grouping.Type = CashGridAccountsGroupingType.CompanyGroup;
					break;
				case CashBalanceChartAccountsGroupingType.BankGroup:
					grouping.Type = CashGridAccountsGroupingType.BankGroup;
					break;
				case CashBalanceChartAccountsGroupingType.AccountGroup:
					grouping.Type = CashGridAccountsGroupingType.AccountGroup;
					break;
				default:
					throw new InvalidOperationException("Cannot cast from " + type.ToStringEnum());
			}

			return new List<CashGridAccountsGrouping>
			{
				grouping
			};
		}

		/// <summary>
		/// Joins the ids of the groups selected in the filter into one comma-separated string,
		/// keyed by the grid grouping type. For example, account groups 4 and 7 give {AccountGroup:
		/// "4, 7"}. Non-group grouping types yield an empty dictionary.
		/// </summary>
		private static Dictionary<CashGridAccountsGroupingType, string> GetEntitiesGroupsIds(
			CashBalanceChartAccountsGroupingType accGroupings, CashGridFilter filter)
		{
			//accGroupings = CashBalanceChartAccountsGroupingType.CompanyGroup, AccountGroup, BankGroup
			var additionalQueryParamater = new Dictionary<CashGridAccountsGroupingType, string>();

			switch (accGroupings)
			{
				case CashBalanceChartAccountsGroupingType.AccountGroup:
					var accgrpString = string.Join(", ", filter.AccountGroups.Select(x => x.Id));
					// Join over an empty selection yields an empty string, so no entry is added
					// when no groups are selected.
					if (!string.IsNullOrWhiteSpace(accgrpString))
					{
						additionalQueryParamater.Add(CashGridAccountsGroupingType.AccountGroup, accgrpString);
					}

					break;
				case CashBalanceChartAccountsGroupingType.BankGroup:
					var bnkgrpString = string.Join(", ", filter.BankGroups.Select(x => x.Id));
					if (!string.IsNullOrWhiteSpace(bnkgrpString))
					{
						additionalQueryParamater.Add(CashGridAccountsGroupingType.BankGroup, bnkgrpString);
					}

					break;
				case CashBalanceChartAccountsGroupingType.CompanyGroup:
					var comgrpString = string.Join(", ", filter.CompanyGroups.Select(x => x.Id));
					if (!string.IsNullOrWhiteSpace(comgrpString))
					{
						additionalQueryParamater.Add(CashGridAccountsGroupingType.CompanyGroup, comgrpString);
					}

					break;
			}

			return additionalQueryParamater;
		}

		protected override IReadOnlyCollection<CashBalanceChartDto> ReadData(CashGridFilter filter,
			CashBalanceChartStructure structure, IReadOnlyCollection<Expression<Func<CashBalanceChartDto, object>>> requiredFields, int page,
			int pageSize,
			out long count)
		{
			if (filter == null)
				throw new ArgumentNullException(nameof(filter));
			if (structure == null)
				throw new ArgumentNullException(nameof(structure));

			var rows = new List<CashBalanceChartDto>();
			// count stays zero on every early return before the periods are calculated.
			count = 0;
			var accounts = GetAccounts(filter);
			if (accounts.Count == 0)
				return rows;

			var decimalDigits = UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits;

			// Both dates are converted to a nullable DateTime. If either comes back null, the
			// chart is empty.
			var newFrom = new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.FromDate, null);
			var newTo = new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.ToDate, null);

			if (newFrom == null || newTo == null)
				return new List<CashBalanceChartDto>();

			var to = (DateTime) newTo;
			var from = (DateTime) newFrom;

			// Each period column becomes one chart point, and count reports periods rather than
			// rows.
			var columns = CashGridHelper.CalculatePeriods(from, to, filter.TimeStep);
			count = columns.Count;
			if (columns.Count == 0)
				return new List<CashBalanceChartDto>();

			// A missing quotation place or reference currency falls back to the default settings.
			// The reference currency can still be null when the default area has none.
			var dqp = filter.QuotationPlace ?? IocContainer.Get<DefaultQPSetting>().Value;
			var refCcy = filter.RefCcy ?? IocContainer.Get<DefaultAreaSetting>().Value?.RefCurrency;

			// Rates are taken at the current UTC time for LastEntered, otherwise at the end of the
			// range.
			var provider = new CashCurrencyRateProvider(dqp, refCcy, filter.Ccy,
				filter.RateDateOptions == RateDateOptions.LastEntered ? DateTimeHelper.UtcNow : to);

			// A grouping set in the filter overrides the structure's grouping. None in the filter
			// means the structure's grouping is used.
			var groupingType = (filter.BalanceGroupingType) == CashBalanceChartAccountsGroupingType.None
				? structure.GroupingType
				: filter.BalanceGroupingType;

			var dataLoader = new CashBalanceDataLoader(new BaseDataLoaderConfig<CashFlowStatus>(accounts, columns,
				filter.DateType, null, filter.GetFlowStatuses(), new List<CashGridGrouping>(), provider,
				decimalDigits, filter.RateType));

			// PrepareData2 runs before GetBalancesByDates, and both run within the same
			// transaction.
			IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
			{
				dataLoader.PrepareData2(from, to);
				if (groupingType == CashBalanceChartAccountsGroupingType.None)
				{
					// With no account sets passed, only index 0 of the second dimension is read,
					// giving one total series.
					var balanceByDatas = dataLoader.GetBalancesByDates(columns, null);

					for (int c = 0; c < columns.Count; c++)

					{
						rows.Add(new CashBalanceChartDto
						{
							Balance = balanceByDatas[c, 0],
							Date = columns[c].GetName(),
							Ccy = filter.Ccy?.Id,
							Code = SR.Report_Balance
						});
					}


					// Returns from the lambda only, so the row check after the transaction still
					// runs.
					return;
				}

				// Groups whose code (Item1) is null are dropped. Each remaining tuple pairs a
				// group code with its accounts.
				var groupedAccounts = CashGridHelper
					.GetAccountsGrouped(accounts,
						ConvertFromCashBalanceChartAccountsGroupingType(groupingType), 0,
						GetEntitiesGroupsIds(groupingType, filter)).Where(x => x.Item1 != null).ToList().AsReadOnly();
				if (groupedAccounts.Count == 0)
				{
					return;
				}

				// One id list per group makes the second index of bals line up with
				// groupedAccounts, so bals[c, i] is group i's balance in period c.
				var bals = dataLoader.GetBalancesByDates(columns, groupedAccounts.Select(x => x.Item2.Select(t => t.Id))
					.ToList());

				// Rows are ordered by period, then group. For example, 3 periods and 2 groups give
				// 6 rows: P1G1, P1G2, P2G1, P2G2, P3G1, P3G2.
				for (int c = 0; c < columns.Count; c++)

				{
					for (var i = 0; i < groupedAccounts.Count; i++)
					{
						rows.Add(new CashBalanceChartDto
						{
							Balance = bals[c, i],
							Date = columns[c].GetName(),
							Ccy = filter.Ccy?.Id,
							Code = groupedAccounts[i].Item1
						});
					}
				}
			});

			// When grouping leaves no groups, no rows were added, so the period count set earlier
			// is reset.
			if (rows.Count == 0)
			{
				count = 0;
			}

			return rows;
		}

		private static IEnumerable<TId> GetIdsFromFilter<TId>(IEnumerable<IEntity<TId>> entities) where TId : struct
		{
			return entities.Select(x => x.Id);
		}

		/// <summary>
		/// Returns the member entity ids of the given groups. Distinct runs after AsEnumerable, so
		/// ids shared by several groups are de-duplicated in memory.
		/// </summary>
		private static IEnumerable<TId> GetEtitiesDistIdsFromEntityGroup<TEntityGroup, TEntity, TId>(
			IEnumerable<TId> entityGroupsIds)
			where TId : IEquatable<TId> where TEntityGroup : GroupBase<TEntity, TId>
			where TEntity : EntityVersioned<TId>
		{
			return IocContainer.Get<IRepository<TEntityGroup, TId>>().Queryable
				.Where(grp => entityGroupsIds.Contains(grp.Id))
				.SelectMany(grp => grp.Entities.Select(subGrp => subGrp.Id)).AsEnumerable().Distinct();
		}

		/// <summary>
		/// Accounts picked explicitly in the filter take precedence, and every other criterion is
		/// then ignored. Otherwise each non-empty criterion among banks, companies, company groups,
		/// account groups and bank groups adds another Where, so an account must match all of them.
		/// With no criterion at all, an empty list is returned and ReadData yields no rows.
		/// </summary>
		private static IReadOnlyCollection<Account2Cash> GetAccounts(CashGridFilter filter)
		{
			var repo = IocContainer.Get<IRepository<Account2Cash, long>>();
			IQueryable<Account2Cash> q = null;
			if (filter.Accounts.Count > 0)
			{
				var accountIds = GetIdsFromFilter(filter.Accounts);
				q = repo.Queryable.Where(x => accountIds.Contains(x.Id));
			}
			else
			{
				if (filter.Banks.Count > 0)
				{
					var bankIds = GetIdsFromFilter(filter.Banks);
					// The bank is reached by casting Master to Account, then going through its
					// branch.
					q = repo.Queryable.Where(x => bankIds.Contains(((Account) x.Master).Branch.Bank.Id));
				}

				if (filter.Companies.Count > 0)
				{
					var companyIds = GetIdsFromFilter(filter.Companies);
					// q ?? repo.Queryable starts a new query when no earlier criterion applied,
					// and otherwise narrows the existing one.
					q = (q ?? repo.Queryable).Where(x => companyIds.Contains(x.Master.AccOwner.Id));
				}

				if (filter.CompanyGroups.Count > 0)
				{
					var comGroupIds = GetIdsFromFilter(filter.CompanyGroups);
					var companiesInGroup = GetEtitiesDistIdsFromEntityGroup<CompanyGroup, Company, int>(comGroupIds);
					q = (q ?? repo.Queryable).Where(x => companiesInGroup.Contains(x.Master.AccOwner.Id));
				}

				if (filter.AccountGroups.Count > 0)
				{
					var accGroupIds = GetIdsFromFilter(filter.AccountGroups);
					var accountsInGroup = GetEtitiesDistIdsFromEntityGroup<AccountGroup, Account, long>(accGroupIds);
					q = (q ?? repo.Queryable).Where(x => accountsInGroup.Contains(x.Id));
				}

				if (filter.BankGroups.Count > 0)
				{
					var bnkGroupIds = GetIdsFromFilter(filter.BankGroups);
					var banksInGroup = GetEtitiesDistIdsFromEntityGroup<BankGroup, Bank, int>(bnkGroupIds);
					q = (q ?? repo.Queryable).Where(x => banksInGroup.Contains(((Account) x.Master).Branch.Bank.Id));
				}
			}

			if (q == null)
			{
				return new List<Account2Cash>();
			}

			// Fetch loads each account's Master eagerly along with the accounts.
			return q.Fetch(x => x.Master).ToList();
		}
	}
}
