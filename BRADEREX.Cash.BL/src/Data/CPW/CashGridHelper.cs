/*
 * Splits a date range into cash-grid periods and groups Account2Cash items into keyed, ordered
 * lists for the grid. Direct groupings by company, bank, currency or account are evaluated in
 * memory through LINQ, either as typed expressions or as Dynamic LINQ string paths. Account,
 * company and bank group memberships are read with raw SQL through ISessionHelper, and the
 * matching accounts are then fetched from the repository. When several groupings are combined,
 * each group key is a ", "-joined list of values in the order of the groupings list. Groups are
 * ordered by key and the accounts inside a group by Master.Code, and the date-based
 * CalculatePeriods overload turns each group into a one-day period.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.Localization;
using System.Linq.Dynamic;

namespace BRADEREX.Cash.BL.Data.CPW {
    public static class CashGridHelper {
        public const string EMPTY_BUDGET_CODE = "CPW_BC_EMPTY";
        public const string EMPTY_BUDGET_CODE_CAT = "CPW_BCCAT_EMPTY";
        private const string COMPANY_PATH = "Master.AccOwner.Code";
        private const string CURRENCY_PATH = "Master.Currency.Id";
        private const string ACC_PATH = "Master.Code";
        private static readonly Expression<Func<Account2Cash, string>> _companyExpr = x => x.Master.AccOwner.Code;
        /// <summary>
        /// Yields null for an item without a bank account, so in single-level grouping those items
        /// share one null key, which the default string comparer orders first.
        /// </summary>
        private static readonly Expression<Func<Account2Cash, string>> _bankExpr = x => x.GetAccount() != null ? x.GetAccount().Branch.Bank.Code : null;
        private static readonly Expression<Func<Account2Cash, string>> _currencyExpr = x => x.Master.Currency.Id;
        private static readonly Expression<Func<Account2Cash, string>> _accExpr = x => x.Master.Code;
        /// <summary>
        /// Dynamic LINQ form of the bank path, built with nameof so the string follows the method
        /// name; it yields an empty string where _bankExpr yields null.
        /// </summary>
        private static readonly string _bankPath = $@"({nameof(Account2Cash.GetAccount)}() != null ? {nameof(Account2Cash.GetAccount)}().Branch.Bank.Code : """")";

        /// <summary>
        /// Walks from fromDate to toDate and emits consecutive periods whose ends snap to calendar
        /// boundaries of the step, clipping the last one to toDate. It returns an empty list when
        /// fromDate is after toDate. For example, Month from Jan 15 to Mar 10 gives Jan 15–31, Feb
        /// 1–28/29 and Mar 1–10.
        /// </summary>
        public static IList<ICashGridPeriod> CalculatePeriods(DateTime fromDate, DateTime toDate, CashDateStep step) {
            List<ICashGridPeriod> periods = new List<ICashGridPeriod>();
            DateTime current = fromDate;
            while (current <= toDate) {
                // A step not handled below, such as Day, leaves endDate equal to current and so
                // produces one-day periods.
                DateTime endDate = current;
                switch (step)
                {
                    case CashDateStep.Week:
                    {
                        // The week start comes from the user's culture, so the first period can be
                        // partial. With a Monday start, a Wednesday fromDate gives Wednesday to
                        // Sunday, and full weeks follow.
                        DateTime startOfWeek = StartOfWeek(current, UserCultureLocalizationHelper.GetDateNumberCulture().DateTimeFormat.FirstDayOfWeek);
                        endDate = startOfWeek.AddDays(6);
                        break;
                    }
                    case CashDateStep.TenDays:
                    {
                        // Ten-day blocks are counted from fromDate, not aligned to any calendar
                        // boundary.
                        endDate = current.AddDays(9);
                        break;
                    }
                    case CashDateStep.TwoWeeks:
                    {
                        DateTime startOfWeek = StartOfWeek(current, UserCultureLocalizationHelper.GetDateNumberCulture().DateTimeFormat.FirstDayOfWeek);
                        // Every later block starts the day after a 13-day span that began on a
                        // week start, so it also starts on a week start.
                        endDate = startOfWeek.AddDays(13);
                        break;
                    }
                    case CashDateStep.Month:
                    {
                        var startOfMonth = new DateTime(current.Year, current.Month, 1);
                        endDate = startOfMonth.AddMonths(1).AddDays(-1);
                        break;
                    }
                    case CashDateStep.Quarter:
                    {
                        // Maps months 1–12 to quarters 1–4. For example, May (5) gives (5+2)/3 =
                        // 2, so the quarter starts in month 4 and ends June 30.
                        int quarterNo = (current.Month + 2)/3;
                        var startOfQuarter = new DateTime(current.Year, 3*quarterNo - 2, 1);
                        endDate = startOfQuarter.AddMonths(3).AddDays(-1);
                        break;
                    }
                    case CashDateStep.SixMonths:
                    {
                        var startOfPeriode = new DateTime(current.Year, current.Month < 7 ? 1 : 7, 1);
                        endDate = startOfPeriode.AddMonths(6).AddDays(-1);
                        break;
                    }
                    case CashDateStep.Year:
                    {
                        var startOfYear = new DateTime(current.Year, 1, 1);
                        endDate = startOfYear.AddYears(1).AddDays(-1);
                        break;
                    }
                }
                // Only the stored end is clipped. The next start uses the unclipped end, so the
                // loop stops once it passes toDate.
                var period = new CashGridPeriod() {
                    StartDate = current, EndDate = endDate > toDate ? toDate : endDate, Step = step
                };
                periods.Add(period);
                current = endDate.AddDays(1);
            }


            return periods;
        }

        /// <summary>
        /// Gives each account group a single-day period on date, with the group's accounts and its
        /// key (stored as NameStore), in the order GetAccountsGrouped returns the groups.
        /// </summary>
        public static IList<ICashGridPeriod> CalculatePeriods(IReadOnlyCollection<Account2Cash> accs, DateTime date,
            IList<CashGridAccountsGrouping> groupings, IDictionary<CashGridAccountsGroupingType, string> qfGroupingByEntityGroups) {
            List<ICashGridPeriod> periods = new List<ICashGridPeriod>();
            var al = GetAccountsGrouped(accs, groupings, qfGroupingByEntityGroups);
            foreach (var item in al)
            {
                var period = new CashDayPositionGridPeriod
                {
                    StartDate = date, EndDate = date, Step = CashDateStep.Day, Accounts = item.Item2, NameStore = item.Item1
                };
                periods.Add(period);
            }
            return periods;
        }

        /// <summary>
        /// Steps back 0 to 6 days to the nearest preceding or same startOfWeek. For example, with a
        /// Monday start, Wednesday gives diff 2, and Sunday gives -1 + 7 = 6, landing on the Monday
        /// before.
        /// </summary>
        public static DateTime StartOfWeek(DateTime dt, DayOfWeek startOfWeek) {
            int diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0) {
                diff += 7;
            }

            return dt.AddDays(-1 * diff);
        }

        /// <summary>
        /// Pairs each listed account with the code of each company group its company belongs to.
        /// Inner joins drop accounts whose company is in no group, and an account appears once per
        /// group.
        /// </summary>
        private static string GetSql4Cmp4Grp(string accounts2Cash, string groupIds)
        {
            var result = @"SELECT acc.ACC_ID, cmpGrp.CODE
FROM [dbo].[GS_ACC_ROOT] AS acc
JOIN [dbo].[GS_ACC_BASE] AS accbase ON acc.[ACC_ID] = accbase.[ACC_ID]
JOIN [dbo].[GS_CMPGRP_2_CMP] as cmp2acc ON accbase.[CMP_ID] = cmp2acc.[CMP_ID]
JOIN [dbo].[GS_CMPGRP] AS cmpGrp ON cmpGrp.[CMPGRP_ID] = cmp2acc.[CMPGRP_ID]
WHERE accbase.[ACC_ID] IN " + accounts2Cash + @" " + (string.IsNullOrWhiteSpace(groupIds) ? "" : "AND cmpGrp.[CMPGRP_ID] IN (" + ToSqlIdList(groupIds) + ")");

            return result;
        }

        /// <summary>
        /// Pairs accounts with their account-group codes. The left joins keep ungrouped accounts
        /// with a NULL code, but when groupIds is given the condition on the group id also removes
        /// those rows.
        /// </summary>
        private static string GetSql4Acc4Grp(string accounts2Cash, string groupIds)
        {
            var result = @"SELECT acc.ACC_ID, accGrp.CODE
FROM [dbo].[GS_ACC_ROOT] AS acc
LEFT JOIN [dbo].[GS_ACCGRP_2_ACC] AS cmp2acc ON acc.[ACC_ID] = cmp2acc.[ACC_ID]
LEFT JOIN [dbo].[GS_ACCGRP] AS accGrp ON accGrp.[ACCGRP_ID] = cmp2acc.[ACCGRP_ID]
WHERE acc.[ACC_ID] IN " + accounts2Cash + @" " + (string.IsNullOrWhiteSpace(groupIds) ? "" : "AND accGrp.[ACCGRP_ID] IN (" + ToSqlIdList(groupIds) + ")");

            return result;
        }

        /// <summary>
        /// Reaches the bank group through the account's bank branch and bank, returning one row per
        /// account and bank group.
        /// </summary>
        private static string GetSql4Bnk4Grp(string accounts2Cash, string groupIds)
        {
            var result = @"SELECT acc.ACC_ID, bnkGrp.CODE
FROM [dbo].[GS_ACC_ROOT] as accRoot
LEFT JOIN [dbo].[GS_ACC] AS acc ON accRoot.[ACC_ID] = acc.[ACC_ID]
LEFT JOIN [dbo].[GS_BNKBR] AS bnkBrnch ON acc.[BNKBR_ID] = bnkBrnch.[BNKBR_ID]
LEFT JOIN [dbo].[GS_BNKGRP_2_BNK] as bnk2acc ON bnkBrnch.[BNK_ID] = bnk2acc.[BNK_ID]
LEFT JOIN [dbo].[GS_BNKGRP] AS bnkGrp ON bnkGrp.[BNKGRP_ID] = bnk2acc.[BNKGRP_ID]
WHERE acc.[ACC_ID] IN " + accounts2Cash + @" " + (string.IsNullOrWhiteSpace(groupIds) ? "" : "AND bnkGrp.[BNKGRP_ID] IN (" + ToSqlIdList(groupIds) + ")");

            return result;
        }

        /// <summary>
        /// Only called with a non-blank string. Parts that do not parse as integers are skipped, so
        /// "3, x, 7" becomes "3, 7". If nothing parses, it returns "NULL", and IN (NULL) then
        /// matches no group.
        /// </summary>
        private static string ToSqlIdList(string groupIds)
        {
            var ids = new List<long>();
            foreach (var part in groupIds.Split(','))
            {
                if (long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var id))
                {
                    ids.Add(id);
                }
            }

            return ids.Count == 0 ? "NULL" : string.Join(", ", ids);
        }

        /// <summary>
        /// Produces a parenthesised list of distinct ids such as "(4, 9)". Callers pass a non-empty
        /// collection, since an empty one would give "()".
        /// </summary>
        private static string ConvertListToSqlArray(IEnumerable<Account2Cash> account2Cash)
        {
            var distinctList = account2Cash.Select(acc => acc.Id).Distinct();
            return "(" + string.Join(", ", distinctList) + ")";
        }

        /// <summary>
        /// Returns null for the entity-group types; those are handled by
        /// GetAccountsGroupedbyEntityGroup instead.
        /// </summary>
        private static Expression<Func<Account2Cash, string>> GetGroupExpression(CashGridAccountsGrouping grouping) {
            switch (grouping.Type) {
                case CashGridAccountsGroupingType.Company:
                    return _companyExpr;
                case CashGridAccountsGroupingType.Bank:
                    return _bankExpr;
                case CashGridAccountsGroupingType.Currency:
                    return _currencyExpr;
                case CashGridAccountsGroupingType.Account:
                    return _accExpr;
            }

            return null;
        }

        private static string GetGroupPath(CashGridAccountsGrouping grouping) {
            switch (grouping.Type) {
                case CashGridAccountsGroupingType.Company:
                    return COMPANY_PATH;
                case CashGridAccountsGroupingType.Bank:
                    return _bankPath;
                case CashGridAccountsGroupingType.Currency:
                    return CURRENCY_PATH;
                case CashGridAccountsGroupingType.Account:
                    return ACC_PATH;
            }

            return null;
        }

        /// <summary>
        /// Builds composite groups. Property groupings are applied first in one Dynamic LINQ pass,
        /// then each entity grouping is joined in by account Id, with its code spliced into the
        /// key. With no groupings, each account becomes its own group keyed by Master.Code. Passing
        /// a null groupings list throws.
        /// </summary>
        public static IList<Tuple<string, IReadOnlyList<Account2Cash>>> GetAccountsGrouped(IReadOnlyCollection<Account2Cash> accs,
            IList<CashGridAccountsGrouping> groupings, IDictionary<CashGridAccountsGroupingType, string> qfGroupingbyEntityGroup) {
            if (groupings == null) {
                throw new ArgumentNullException(nameof(groupings));
            }

            var result = new List<Tuple<string, IReadOnlyList<Account2Cash>>>();
            var groupingsByDB = groupings.Where(x => !GroupingAsociateWithEntituesGroup(x.Type)).ToList();
            var groupingsByEntityGroup = groupings.Where(x => GroupingAsociateWithEntituesGroup(x.Type)).ToList();

            if (groupings.Count > 0) {
                var paths = new List<string>();
                if (groupingsByDB.Count > 0)
                {
                    paths.AddRange(groupingsByDB.Select(GetGroupPath));
                    // Builds an ascending sort over every path, for example "Master.AccOwner.Code
                    // asc,Master.Currency.Id asc", with the trailing comma handed to TrimEndChar.
                    var eachFieldInOrder = paths.Aggregate(string.Empty, (current, field) => current + (field + " asc,")).TrimEndChar(',');
                    // Makes a Dynamic LINQ concatenation such as Master.AccOwner.Code+",
                    // "+Master.Currency.Id, so a key reads like "C1, EUR". Bank values enter as an
                    // empty string when there is no account.
                    var concatExpression = string.Join("+\", \"+", paths);
                    var forTransformResGroupingKeyItems = "new (it.Key as Key, it as Items)";
                    // The projection gives anonymous objects with Key and Items members, so they
                    // are read through dynamic.
                    foreach (dynamic groupQueryRes in accs.AsQueryable().OrderBy(eachFieldInOrder).GroupBy(concatExpression, "it").Select(forTransformResGroupingKeyItems))
                    {
                        IEnumerable<Account2Cash> simples = groupQueryRes.Items;
                        result.Add(new Tuple<string, IReadOnlyList<Account2Cash>>(groupQueryRes.Key, simples.OrderBy(x => x.Master.Code).ToList()));
                    }
                }

                if (groupingsByEntityGroup.Count == 0)
                {
                    return result;
                }

                foreach (var grouping in groupingsByEntityGroup)
                {
                    if (groupingsByDB.Count == 0 && grouping == groupingsByEntityGroup[0])
                    {
                        // When no grouping has been applied yet, the entity-group result is taken as the whole
                        // result, so an entity grouping that comes first starts the key list
                        // instead of being merged into it.
                        result = GetAccountsGroupedbyEntityGroup(accs, grouping, qfGroupingbyEntityGroup).AsList();
                        continue;
                    }

                    // Entity-group accounts come from the repository, not from accs, so the join
                    // below matches them by Id.
                    var byGroup = GetAccountsGroupedbyEntityGroup(accs, grouping, qfGroupingbyEntityGroup);
                    // Flattens the current groups into (key, account) pairs so they can be joined
                    // with the group memberships.
                    var selected = new List<(string, Account2Cash)>();
                    foreach (var item in result)
                    {
                        foreach (var acc2cash in item.Item2)
                        {
                            selected.Add((item.Item1, acc2cash));
                        }
                    }

                    var byGroup2 = new List<(string, Account2Cash)>();
                    foreach (var item in byGroup)
                    {
                        foreach (var acc2cash in item.Item2)
                        {
                            byGroup2.Add((item.Item1, acc2cash));
                        }
                    }
                    // Accounts present on only one side of the join are dropped. An account in two
                    // groups yields two rows and ends up under two keys.
                    var indexOfGroupingCode = groupings.IndexOf(grouping);
                    result = byGroup2
                        .Join(selected, x => x.Item2.Id, x => x.Item2.Id,
                            (byGroup, simple) =>
                            {
                                // The key built so far is the ", "-joined list of group values.
                                // Splitting it and inserting this grouping's code at its position
                                // in groupings keeps every key part in the order the caller asked
                                // for. For example, key "C1, EUR" with a bank group at index 1
                                // becomes "C1, BG, EUR". Empty values are kept, so each part stays
                                // at its position.
                                var splitted = simple.Item1.Split(new[] { ", " }, StringSplitOptions.None).ToList();
                                splitted.Insert(indexOfGroupingCode, byGroup.Item1);
                                return (string.Join(", ", splitted), byGroup.Item2);
                            })
                        .OrderBy(x => x.Item1)
                        .ThenBy(x => x.Item2.Master.Code)
                        .GroupBy(x => x.Item1)
                        .Select(x => new Tuple<string, IReadOnlyList<Account2Cash>>(x.Key, x.Select(d => d.Item2).ToList()))
                        .ToList();
                }

                return result;
            }

            foreach (var item in accs.OrderBy(x => x.Master.Code)) {
                result.Add(new Tuple<string, IReadOnlyList<Account2Cash>>(item.Master.Code, new List<Account2Cash>() {item}));
            }

            return result;
        }

        /// <summary>
        /// Groups by only the grouping at groupingLevel, giving one group per distinct value
        /// ordered by key and then Master.Code. Without a grouping at that level, it falls back to
        /// one group per account keyed by Master.Code.
        /// </summary>
        public static IList<Tuple<string, IReadOnlyList<Account2Cash>>> GetAccountsGrouped(IReadOnlyCollection<Account2Cash> accs,
            IList<CashGridAccountsGrouping> groupings, int groupingLevel, IDictionary<CashGridAccountsGroupingType, string> qfGroupingsByEntityGroup) {
            if (groupings == null) {
                throw new ArgumentNullException(nameof(groupings));
            }

            var result = new List<Tuple<string, IReadOnlyList<Account2Cash>>>();
            if (groupings.Count > groupingLevel) {
                var grouping = groupings[groupingLevel];
                if (GroupingAsociateWithEntituesGroup(grouping.Type))
                {
                    result.AddRange(GetAccountsGroupedbyEntityGroup(accs, grouping, qfGroupingsByEntityGroup));
                }
                else
                {
                    Expression<Func<Account2Cash, string>> groupingExpression = GetGroupExpression(grouping);
                    // The later GroupBy keeps the order in which keys first appear, so this sort
                    // fixes both the group order and the account order within each group.
                    foreach (var grouped in accs.AsQueryable().OrderBy(groupingExpression).ThenBy(x => x.Master.Code).GroupBy(groupingExpression)) {
                        result.Add(new Tuple<string, IReadOnlyList<Account2Cash>>(grouped.Key, grouped.ToList()));
                    }
                }
            }
            else {
                foreach (var acc in accs.OrderBy(x => x.Master.Code)) {
                    result.Add(new Tuple<string, IReadOnlyList<Account2Cash>>(acc.Master.Code, new List<Account2Cash>() {acc}));
                }
            }

            return result;
        }

        /// <summary>
        /// These three types need a database lookup of group membership. All other types are read
        /// from properties of Account2Cash.
        /// </summary>
        public static bool GroupingAsociateWithEntituesGroup(CashGridAccountsGroupingType type)
        {
            return type == CashGridAccountsGroupingType.AccountGroup || type == CashGridAccountsGroupingType.CompanyGroup || type == CashGridAccountsGroupingType.BankGroup;
        }

        /// <summary>
        /// Runs the membership query for the requested group type, fetches the found accounts from
        /// the repository and groups them by group code. Groups are ordered by code and accounts by
        /// Master.Code. A null grouping throws, and an empty or null accs returns an empty list
        /// without touching the database.
        /// </summary>
        public static IReadOnlyList<Tuple<string, IReadOnlyList<Account2Cash>>> GetAccountsGroupedbyEntityGroup(IReadOnlyCollection<Account2Cash> accs,
            CashGridAccountsGrouping requestedGrouping, IDictionary<CashGridAccountsGroupingType, string> qfGroupingsByEntityGroup)
        {
            if (requestedGrouping == null)
            {
                throw new ArgumentNullException(nameof(requestedGrouping));
            }

            if (accs == null || accs.Count == 0)
            {
                return Array.Empty<Tuple<string, IReadOnlyList<Account2Cash>>>();
            }
            
            var sql = string.Empty;
            var accs2cashAsSqlArray = ConvertListToSqlArray(accs);
            switch (requestedGrouping.Type)
            {
                case CashGridAccountsGroupingType.AccountGroup:
                    // A missing entry gives a null filter, which means no group restriction. The
                    // dictionary itself must not be null here, since FirstOrDefault throws on a
                    // null source.
                    var accGrps = qfGroupingsByEntityGroup.FirstOrDefault(x => x.Key == CashGridAccountsGroupingType.AccountGroup).Value;
                    sql = GetSql4Acc4Grp(accs2cashAsSqlArray, accGrps);
                    break;
                case CashGridAccountsGroupingType.CompanyGroup:
                    var cmpGrps = qfGroupingsByEntityGroup.FirstOrDefault(x => x.Key == CashGridAccountsGroupingType.CompanyGroup).Value;
                    sql = GetSql4Cmp4Grp(accs2cashAsSqlArray, cmpGrps);
                    break;
                case CashGridAccountsGroupingType.BankGroup:
                    var bnkGrps = qfGroupingsByEntityGroup.FirstOrDefault(x => x.Key == CashGridAccountsGroupingType.BankGroup).Value;
                    sql = GetSql4Bnk4Grp(accs2cashAsSqlArray, bnkGrps);
                    break;
            }

            var dbcmd = IocContainer.Get<ISessionHelper>().CreateCommand(sql);
            List<(long, string)> accIdsAndGroupings = new List<(long, string)>();
            using (IDataReader rdr = dbcmd.ExecuteReader())
            { 
                while (rdr.Read())
                {
                    // The first column is read as a 64-bit id. A NULL group code becomes an empty
                    // string, so ungrouped accounts form a group with an empty key.
                    accIdsAndGroupings.Add((rdr.GetInt64(0), rdr.IsDBNull(1) ? string.Empty : rdr.GetString(1)));
                }
            }

            // Ids are de-duplicated because an account can appear in several rows, one per group.
            var accounts2Cash = IocContainer.Get<IRepository<Account2Cash, long>>().GetByIds(accIdsAndGroupings.Select(pre => pre.Item1).Distinct().AsReadOnlyCollection());

            // Rows whose id the repository does not return are dropped by the join, and an account
            // in several groups is listed under each of those group codes.
            return accIdsAndGroupings.Join(accounts2Cash, outhKey => outhKey.Item1, innerKey => innerKey.Id, (sqlRes, acc) => (sqlRes.Item2, acc)).OrderBy(x => x.Item1).ThenBy(x => x.Item2.Master.Code).GroupBy(x => x.Item1).Select(x => new Tuple<string, IReadOnlyList<Account2Cash>>(x.Key, x.Select(y => y.Item2).ToList())).ToList();
        }
    }
}
