/*
 * Computes paged reconciliation statistics per date period, separately for bank transactions and
 * for cash flows. ReadData splits the filter's date range into periods by the chosen step and
 * pages those periods. Inside one transaction it writes the page of periods and the filtered
 * account IDs into two SQL Server temp tables. GetMainPairs builds four COUNT_BIG subqueries per
 * side, each tied to the current period row, and GetResults places the bank and opposite-side
 * columns into one SELECT over the period table. Rows are read back by column position, then each
 * DTO gets a display name, the filter and the account list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Users;

#nullable enable

namespace BRADEREX.Reconciliation.BL.Data
{
    public class CashRcnStatsByDateDataLoader: BasePortletDataLoader
        <
            CashRcnStatsByDateFilter
            , CashRcnStatsByDateDto
            , CashRcnStatsByDateStructure
            >
    {
        /// <summary>
        /// Returned when the date range is reversed, so no query runs and nothing is allocated for
        /// that call.
        /// </summary>
        private static readonly CashRcnStatsByDateDto[] _noDarta = Array.Empty<CashRcnStatsByDateDto>();
        private static readonly string _n_t = Environment.NewLine;
        /// <summary>
        /// Account IDs resolved on first use. While non-empty, the list is returned on later calls
        /// on this instance, whatever filter is passed.
        /// </summary>
        private IReadOnlyList<long>? _acssIDs;
        
        /// <summary>
        /// Keeps entity metadata together with the alias it gets in the generated SQL, so FROM
        /// clauses and column references use the same alias.
        /// </summary>
        private class TableMdWithQueryAlias
        {
            public readonly EntityMapMetaData MD;
            public readonly string Alias;

            public TableMdWithQueryAlias(EntityMapMetaData mD, string alias) {
                Alias = alias;
                MD = mD;
            }
        }

        public CashRcnStatsByDateDataLoader(ISessionHelper ses)
            : base(ses) { }
        

        protected override IReadOnlyCollection<CashRcnStatsByDateDto> ReadData(
            CashRcnStatsByDateFilter filter
            , CashRcnStatsByDateStructure structure
            , IReadOnlyCollection<Expression<Func<CashRcnStatsByDateDto, object>>> requiredFields
            , int page, int pageSize, out long count) {
            if (filter == null) {
                throw new ArgumentNullException(nameof(filter));
            }

            var trnDateFrom = (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(filter.DateFrom, null);
            var trnDateTo = (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(filter.DateTo, null);

            // A reversed range produces no periods, so an empty page with a total of zero is
            // returned.
            if (trnDateFrom > trnDateTo) {
                count = 0;
                return _noDarta;
            }

            // Page is 1-based: page 3 with pageSize 20 skips 40 periods and takes 20.
            int skip = (page - 1) * pageSize;
            int take = pageSize;

            // Both temp tables are #-prefixed and exist only on the session's connection. Creating
            // and querying them must therefore run on this same session. If anything throws, the
            // transaction is disposed without commit.
            using (var tr = _ses.BeginTransaction()) {
                (string dateTableName, int _count) = GetNameToTempTableCreatedFromParseDate(trnDateFrom, trnDateTo, filter.DateStep, skip, take);
                // This is the total number of periods over all pages, not the size of the returned
                // page.
                count = _count;
                var accIDsTableName = GetNameToTempTableCreatedFromParseFilterValues(filter);
                var usrIds = filter.Users.Select(x => x.Id).ToList();
                var btcIds = filter.BTCs.Select(x => x.Id).ToList();
                var results = GetResults(requiredFields, filter.DateFilterType, dateTableName, accIDsTableName, usrIds, btcIds);
                tr.Commit();
                // Runs after commit. The results are already materialized in a list, so they no
                // longer depend on the reader or the transaction.
                SetFilterFieldToResults(results, filter);
                return results;
            }
        }

        /// <summary>
        /// Fills the DTO fields that do not come from SQL. GetAccsForTrn has already run while the
        /// account temp table was built, so while that list is non-empty every row receives the
        /// same cached list.
        /// </summary>
        private void SetFilterFieldToResults
            (IEnumerable<CashRcnStatsByDateDto> results, CashRcnStatsByDateFilter filter) {
            foreach (var item in results) {
                item.FriendlyPeriodName = GetFriendlyName(item.DateFrom, item.DateTo, filter.DateStep);
                item.Filter = filter;
                item.AccIds = GetAccsForTrn(filter);
            }
        }

        private IReadOnlyCollection<CashRcnStatsByDateDto> GetResults(
            IReadOnlyCollection<Expression<Func<CashRcnStatsByDateDto, object>>> requiredFields
            , RcnStatsDateFilterType dateType, string dateTTName, string accIDsTableName, 
            IReadOnlyCollection<int> usrIds, IReadOnlyCollection<short> btcIds) {
            var bnkFields = GetFields(true, requiredFields, dateType, accIDsTableName, "dTT", usrIds, btcIds);
            var oppFields = GetFields(false, requiredFields, dateType, accIDsTableName, "dTT", usrIds, btcIds);
            // Bank fields come first, then opposite-side fields, each in GetMainPairs order.
            // ExecuteQueryAndGetREsults reads columns 3 to 10 by exactly that position.
            var unionFields = bnkFields.Union(oppFields);

            var dictArr = PooledStringBuilder.Get(512)
                .Append("SELECT ")
                .Append("dTT").Append(".[NUMBER] AS [NUMBER], ")
                .Append("dTT").Append(".[DATEFROM] AS [DATEFROM],")
                .Append("dTT").Append(".[DATETO] AS [DATETO]");

            foreach (var item in unionFields) {
                dictArr.Append(item.Sql);
            }

            // Each appended field is a subquery that refers to alias dTT, so its count is
            // evaluated once per period row of the current page.
            dictArr.Append(_n_t).Append("FROM (SELECT [NUMBER], [DATEFROM], [DATETO] FROM ").Append(dateTTName).Append(") AS ").Append("dTT");
            return ExecuteQueryAndGetREsults(PooledStringBuilder.GetStringAndRelease(dictArr));
        }

        /// <summary>
        /// Values are read by ordinal, not by name. Unrequested fields come back as cast(0 as
        /// bigint), so GetInt64 still finds a bigint in every slot.
        /// </summary>
        private IReadOnlyCollection<CashRcnStatsByDateDto> ExecuteQueryAndGetREsults(string sql) {
            var list = new List<CashRcnStatsByDateDto>();
            using var dr = _ses.CreateCommand(sql).ExecuteReader();
            while (dr.Read()) {
                list.Add(new CashRcnStatsByDateDto {
                    No = dr.GetInt32(0),
                    DateFrom = dr.GetDateTime(1),
                    DateTo = dr.GetDateTime(2),
                    Bnk_NotRecOnStartCount = dr.GetInt64(3),
                    Bnk_ImportedCount = dr.GetInt64(4),
                    Bnk_ManualReconciledCount = dr.GetInt64(5),
                    Bnk_AutoReconciledCount = dr.GetInt64(6),

                    Opp_NotRecOnStartCount = dr.GetInt64(7),
                    Opp_ImportedCount = dr.GetInt64(8),
                    Opp_ManualReconciledCount = dr.GetInt64(9),
                    Opp_AutoReconciledCount = dr.GetInt64(10),
                });
            }

            return list;
        }

        /// <summary>
        /// Turns the bank-named pairs from GetMainPairs into SELECT-list fragments for one side,
        /// keeping every field in its slot.
        /// </summary>
        private static IEnumerable<FieldToSqlPair<CashRcnStatsByDateDto>> GetFields(bool forBnkStatement,
            IReadOnlyCollection<Expression<Func<CashRcnStatsByDateDto, object>>> requiredFields,
            RcnStatsDateFilterType dateType,
            string accIDsTableName,
            string dateTableAlias, IReadOnlyCollection<int> usrIds, IReadOnlyCollection<short> btcIds) {
            var requiredFieldsNames = requiredFields.Select(StaticReflection.GetMemberName).ToList();

            var pairsFromAll = GetMainPairs(
                dateType,
                forBnkStatement, accIDsTableName, dateTableAlias, usrIds, btcIds);
            foreach (var item in pairsFromAll) {
                // GetMainPairs always uses Bnk names. For the opposite side the prefix is swapped,
                // e.g. Bnk_ImportedCount becomes Opp_ImportedCount, and that name is checked
                // against requiredFields and used as the column alias.
                var field = forBnkStatement ? item.Field : item.Field.Replace("Bnk", "Opp");
                if (requiredFieldsNames.NotContains(field)) {
                    // An unrequested field keeps its column with a constant zero instead of being
                    // dropped, so the column positions read later never shift.
                    item.Sql = Environment.NewLine + "(cast(0 as bigint))";
                }

                // The leading comma lets GetResults append each fragment straight after the DATETO
                // column.
                item.Sql = ", (" + item.Sql + ") AS " + field;
            }

            return pairsFromAll;
        }

        /// <summary>
        /// Builds every period first so the total can be reported, then keeps only the requested
        /// page. NUMBER values stay global, e.g. the second page of size 10 starts at 10.
        /// </summary>
        private  (string TableName, int Count) GetNameToTempTableCreatedFromParseDate(DateTime dateFrom, DateTime dateTo, DateStep dateStep, int skip, int take) {
            var arr = ParseDatesToArrayByStep(dateFrom, dateTo, dateStep).ToList();

            int count = arr.Count;
            arr = arr.Skip(skip).Take(take).ToList();
            return (TableName: CreateTempTableForSteps(arr), Count: count);
        }

        /// <summary>
        /// Builds the four count subqueries for one side: not reconciled at period start, imported
        /// in period, manually reconciled, and auto-reconciled. All of them are correlated to the
        /// period alias.
        /// </summary>
        private static IReadOnlyCollection<FieldToSqlPair<CashRcnStatsByDateDto>> GetMainPairs(
            RcnStatsDateFilterType filterDateType,
            bool forBnk, string accsIDsTTName, string dateTTAlias , IReadOnlyCollection<int> usrsIds, IReadOnlyCollection<short> btcIds) {
            // smnt is the statement side: bank transactions for the bank side, cash flows for the
            // opposite side.
            var smntMd = new TableMdWithQueryAlias(
                forBnk
                    ? MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(BankTransaction))
                    : MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(CashFlow)), "smnt");

            // entRes links statement rows to reconciliation results. rcnRes holds the result with
            // its manual flag and RUN_ID.
            var entResMd = new TableMdWithQueryAlias(
                forBnk
                    ? MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(RcnBnkFlow2Bnk))
                    : MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(RcnBnkFlow2Flow)), "entRes");
            var rcnResMd = new TableMdWithQueryAlias(MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(RcnBnkFlowResult)), "rcnRes");
            var rcnRegMd = new TableMdWithQueryAlias(MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(OperationRegistry)), "opReg");
            // Only the primary-key names of these three are used, as the names of the matching
            // columns on smnt or opReg.
            var accMd = MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
            var usrMd = MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(User));
            var btcMd = MiroLin.BL.EntityMetaDataManager.EntityMetaData(typeof(BnkStatementType));

            var reconciledEntityState_Reconciled = "RecState".ToUpperInvariant();
            var reconciledEntityState_Origin = "Origin".ToUpperInvariant();
            var reconciledEntityState_IsManual = "IsManual".ToUpperInvariant();

            var dateTypeDbName = ParseDateTypeToSqlNames(filterDateType);

            var dateSqlSelectCount = _n_t + @"SELECT COUNT_BIG(*) ";
            var dateSqlFromJoinStart = _n_t + @"FROM " + smntMd.MD.TableName + " AS " + smntMd.Alias;

            // Shared filter: the row's account must be in the account temp table and its primary
            // key must be positive. An empty account table makes every count zero.
            var dateSqlFromJoinMiddle = _n_t + @"WHERE "
                                               + smntMd.Alias + "." + accMd.PKName + @" IN (SELECT [ACC_ID] " +
                                               @" FROM " + accsIDsTTName + ")"
                                               + @" AND " + smntMd.Alias + "." + smntMd.MD.PKName + " > 0";
                                

            // Only for cash flows: rows whose ORIGIN equals the treasury origin ID are not
            // counted.
            if (!forBnk) {
                dateSqlFromJoinMiddle += @"AND " + smntMd.Alias + "." + reconciledEntityState_Origin + @" != " +
                                         TreasuryOrigin.ID_VAL.ToStringInvariant();
            }
            
            // With no statement types selected, no type condition is added, so every type counts.
            if (btcIds.Count > 0) {
                dateSqlFromJoinMiddle += _n_t + @" AND " + smntMd.Alias + "." + btcMd.PKName + " IN (" + string.Join(",", btcIds) + @") ";
            }
           

            // Both period bounds are inclusive. Each DATETO ends 2 ms before the next period's
            // start, so a row falls into at most one period.
            var dateSqlFromJoin1 = dateSqlFromJoinMiddle +
                                     _n_t + @" AND " + smntMd.Alias + "." + dateTypeDbName + @" >= " + dateTTAlias + @".[DATEFROM]" +
                                     @" AND " + smntMd.Alias + "." + dateTypeDbName + @" <= " + dateTTAlias +
                                     @".[DATETO]";

            // Join text is kept apart from the WHERE text because it must sit between FROM and
            // WHERE when assembled: start + join2 + join3, where join3 begins with WHERE.
            var dateSqlFromJoin2 = _n_t + @"JOIN " + entResMd.MD.TableName + " AS " + entResMd.Alias + " ON " +
                                   entResMd.Alias + "." + smntMd.MD.PKName + @" = " + smntMd.Alias + "." + smntMd.MD.PKName

                                   + _n_t + @"JOIN " + rcnResMd.MD.TableName + " AS " + rcnResMd.Alias + " ON " +
                                   rcnResMd.Alias + "." + rcnResMd.MD.PKName + @" = " + entResMd.Alias + "." +
                                   rcnResMd.MD.PKName;

            // For the reconciled counts, only rows whose state is one of the two listed
            // ReconciledEntityState values count.
            var dateSqlFromJoin3 = dateSqlFromJoin1 +
                                   _n_t + @" AND " + smntMd.Alias + "." + reconciledEntityState_Reconciled + @" IN " +
                                   @"(" + ReconciledEntityState.Reconciled.ToStringEnumVal()
                                   + "," + ReconciledEntityState.NotReconciled.ToStringEnumVal() + ")" +
                                   " ";

            // The operation registry is joined only when users are filtered. The user condition
            // goes into join3, so only the manual and auto counts are narrowed by user.
            if (usrsIds.Count > 0) {
                dateSqlFromJoin2 += _n_t + @"JOIN " + rcnRegMd.MD.TableName + " AS " + rcnRegMd.Alias + " ON " +
                                     rcnRegMd.Alias + "." + rcnRegMd.MD.PKName + @" = " + rcnResMd.Alias + ".[RUN_ID]";

                dateSqlFromJoin3 += _n_t + @" AND " + rcnRegMd.Alias + "." + usrMd.PKName + @" IN (" +
                                     CashDataLoaderHelper.JoinIdsForSql(usrsIds) + @")";
            }

            // Not-reconciled-at-start ignores the period's date column. It counts filtered rows
            // created before the period whose state is outside the two listed values, or inside
            // them but modified at or after the period start.
            var list = new List<FieldToSqlPair<CashRcnStatsByDateDto>> {
                new (x => x.Bnk_NotRecOnStartCount, dateSqlSelectCount + dateSqlFromJoinStart + dateSqlFromJoinMiddle
                    + _n_t + @" AND " + smntMd.Alias + ".CreationDateTime < " + dateTTAlias + ".[DATEFROM]"
                    + @" AND (" + smntMd.Alias + "." + reconciledEntityState_Reconciled + @" NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal()
                    + "," + ReconciledEntityState.NotReconciled.ToStringEnumVal() + @")"
                    + _n_t
                    + @" OR (" + smntMd.Alias + "." + reconciledEntityState_Reconciled + @" IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal()
                    + "," + ReconciledEntityState.NotReconciled.ToStringEnumVal() + @") AND " + smntMd.Alias + @".ModificationDateTime >= " + dateTTAlias + @".[DATEFROM])) "),
                new (x => x.Bnk_ImportedCount, dateSqlSelectCount + dateSqlFromJoinStart + dateSqlFromJoin1),
                new (x => x.Bnk_ManualReconciledCount, dateSqlSelectCount + dateSqlFromJoinStart + dateSqlFromJoin2 +
                                                 dateSqlFromJoin3
                                                 + _n_t + "AND "
                                                 + rcnResMd.Alias + @"." + reconciledEntityState_IsManual + @" = 1 "),

                new (x => x.Bnk_AutoReconciledCount, dateSqlSelectCount + dateSqlFromJoinStart + dateSqlFromJoin2 +
                                               dateSqlFromJoin3
                                               + _n_t + "AND "
                                               + rcnResMd.Alias + @"." + reconciledEntityState_IsManual + @" = 0 "),
                
            };

            return list;

        }

        /// <summary>
        /// Maps the filter's date choice to the upper-cased column name used in the period
        /// condition. Any other value throws NotImplementedException.
        /// </summary>
        private static string ParseDateTypeToSqlNames(RcnStatsDateFilterType type) {
            var rez = type switch {
                RcnStatsDateFilterType.TrnDate => nameof(BankTransaction.TrnDate),
                RcnStatsDateFilterType.ValueDate => nameof(BankTransaction.ValueDate),
                RcnStatsDateFilterType.ModificationDateTime => nameof(BankTransaction.ModificationDateTime),
                _ => throw new NotImplementedException()
            };
            return rez.ToUpperInvariant();
        }

        /// <summary>
        /// Drops and recreates #CS_STTSBDT_DATES, then inserts every step in one VALUES list. The
        /// table name is returned so callers can query it on the same session.
        /// </summary>
        public string CreateTempTableForSteps(IEnumerable<(int number, DateTime dateFrom, DateTime dateTo)> steps) {
            if (steps == null) {
                throw new ArgumentNullException(nameof(steps));
            }

            var sql = new StringBuilder("IF(OBJECT_ID('tempdb..#CS_STTSBDT_DATES') IS NOT NULL) DROP TABLE #CS_STTSBDT_DATES " +
                                        @"
CREATE TABLE #CS_STTSBDT_DATES (
    [NUMBER] INT NOT NULL PRIMARY KEY,
    [DATEFROM] DATETIME,
    [DATETO] DATETIME 
);

INSERT INTO #CS_STTSBDT_DATES(NUMBER, DATEFROM, DATETO)
VALUES");
            foreach (var s in steps) {
                var number = s.number;
                var dateFrom = s.dateFrom;
                var dateTo = s.dateTo;
                sql.Append('(').Append(number.ToStringInvariant()).Append(", ")
                    .Append(SlidingDateCalculator.ConvertdateToSQLDateTimeStr(dateFrom)).Append(", ")
                    .Append(SlidingDateCalculator.ConvertdateToSQLDateTimeStr(dateTo))
                    .Append("), ").Append(Environment.NewLine);
            }

            // The loop leaves ", " plus a newline after the last row. FormatInsertSqlStatement
            // cuts that off before execution.
            _ses.CreateCommand(FormatInsertSqlStatement(sql.ToString())).ExecuteNonQuery();
            return "#CS_STTSBDT_DATES";
        }

        /// <summary>
        /// Returns the start of the period after the one containing dateFrom. Week and two-week
        /// steps align to the user culture's first day of week via StartOfWeek. Month, quarter,
        /// half-year and year align to calendar boundaries. Ten days is counted from dateFrom
        /// itself. Quarter example: May 20 gives (5-1)/3*3+1 = 4, so April 1 plus 3 months, which
        /// is July 1.
        /// </summary>
        private static DateTime GetNextStepDate(DateTime dateFrom, DateStep dateStep) {
            var startCulture = UserCultureLocalizationHelper.GetDateNumberCulture().DateTimeFormat.FirstDayOfWeek;
            return dateStep switch {
                DateStep.Day => dateFrom.AddDays(1),
                DateStep.Week => dateFrom.StartOfWeek(startCulture).AddDays(7),
                DateStep.TenDays => dateFrom.AddDays(10),
                DateStep.TwoWeeks => dateFrom.StartOfWeek(startCulture).AddDays(14),
                DateStep.Month => new DateTime(dateFrom.Year, dateFrom.Month, 1).AddMonths(1),
                DateStep.Quarter => new DateTime(dateFrom.Year, (dateFrom.Month - 1) / 3 * 3 + 1, 1).AddMonths(3),
                DateStep.SixMonths => new DateTime(dateFrom.Year, dateFrom.Month < 7 ? 1 : 7, 1).AddMonths(6),
                DateStep.Year => new DateTime(dateFrom.Year, 1, 1).AddYears(1),
                _ => dateFrom
            };
        }

        /// <summary>
        /// Lazily yields numbered periods from 0. Each period starts where the previous one ended,
        /// so only the first can start off-boundary. Month example from Jan 15 to Mar 10: Jan 15 to
        /// Jan 31 23:59:59.998, then Feb 1 to the last day of February, then Mar 1 to Mar 10
        /// 23:59:59.998, because Apr 1 is past dateTo and the cap dateTo+1 day is used instead.
        /// Subtracting 2 ms rather than 1 keeps the value inside the day once SQL DATETIME rounds
        /// to its roughly 3 ms precision.
        /// </summary>
        private static IEnumerable<(int number, DateTime dateFrom, DateTime dateTo)> ParseDatesToArrayByStep(DateTime dateFrom, DateTime dateTo, DateStep step) {
            var iterationEndDate = dateFrom;
            var indexer = 0;
            while (dateTo >= iterationEndDate) {
                var iterationStartDate = iterationEndDate;
                iterationEndDate = GetNextStepDate(iterationEndDate, step);

                yield return (indexer++, iterationStartDate,
                    (iterationEndDate > dateTo ? dateTo.AddDays(1) : iterationEndDate).AddMilliseconds(-2));
            }
        }

        /// <summary>
        /// Resolves which accounts the filter covers. Explicit accounts win. Otherwise the bank,
        /// branch and company filters are combined with AND through chained Where calls, and with
        /// none of them set, every account is returned.
        /// </summary>
        private IReadOnlyList<long> GetAccsForTrn(CashRcnStatsByDateFilter filter) {
            if (!_acssIDs.IsNullOrEmpty()) {
                return _acssIDs;
            }

            var accRep = IocContainer.Get<IRepository<Account2Cash, long>>();
            IQueryable<Account2Cash>? queryable = null;
            if (filter.Accounts.Count != 0) {
                var accsIds = filter.Accounts.Select(y => y.Id).ToList();
                queryable = accRep.Queryable
                    .Where(x => accsIds.Contains(x.Id));
            }
            else {
                if (filter.Banks.Count != 0) {
                    queryable = accRep.Queryable;
                    var bankIDs = filter.Banks.Select(y => y.Id);
                    // Bank and branch are reached through Master cast to GeneralSetup.BL.Account.
                    // The cast is part of the LINQ expression that the repository's provider
                    // translates.
                    queryable = queryable.Where(x => bankIDs.Contains(((GeneralSetup.BL.Account)x.Master).Branch.Bank.Id));
                }

                if (filter.Branches.Count != 0) {
                    queryable = queryable ?? accRep.Queryable;
                    var branchesIDs = filter.Branches.Select(y => y.Id);
                    queryable = queryable.Where(x => branchesIDs.Contains(((GeneralSetup.BL.Account)x.Master).Branch.Id));
                }

                if (filter.Companies.Count != 0) {
                    queryable = queryable ?? accRep.Queryable;
                    var companyIds = filter.Companies.Select(y => y.Id);
                    queryable = queryable.Where(x => companyIds.Contains(x.Master.AccOwner.Id));
                }
            }

            // Without any filter, queryable stays null and GetAll supplies every account ID.
            _acssIDs = queryable?.AsEnumerable().Select(x => x.Id).AsList() ?? accRep.GetAll().Select(x => x.Id).AsList();
            return _acssIDs;
        }

        /// <summary>
        /// Drops and recreates #CS_STTSBDT_ACCS and fills it with the resolved account IDs for the
        /// IN subquery in GetMainPairs.
        /// </summary>
        private string GetNameToTempTableCreatedFromParseFilterValues(CashRcnStatsByDateFilter filter) {
            var accs = GetAccsForTrn(filter);
            var sql = new StringBuilder(@"If(OBJECT_ID('tempdb..#CS_STTSBDT_ACCS') IS NOT NULL) DROP TABLE #CS_STTSBDT_ACCS 
CREATE TABLE #CS_STTSBDT_ACCS (
    [ACC_ID] BIGINT 
);
");
            // With no accounts, only the empty table is created, since an INSERT with an empty
            // VALUES list cannot run.
            if (accs.Count == 0) {
                _ses.CreateCommand(sql.ToString()).ExecuteNonQuery();
                return "#CS_STTSBDT_ACCS";
            }

            sql.Append(@"
INSERT INTO #CS_STTSBDT_ACCS(ACC_ID)
VALUES");
            foreach (var acc in accs) {
                sql.Append('(').Append(acc.ToStringInvariant()).Append("), ");
            }

            _ses.CreateCommand(FormatInsertSqlStatement(sql.ToString())).ExecuteNonQuery();
            return "#CS_STTSBDT_ACCS";
        }

        /// <summary>
        /// Removes everything from the last comma to the end, e.g. "VALUES(1), (2), " becomes
        /// "VALUES(1), (2)".
        /// </summary>
        private static string FormatInsertSqlStatement(string sql) {
            int lastIndx = sql.LastIndexOf(',');
            return sql.Remove(lastIndx, sql.Length - lastIndx);
        }

        /// <summary>
        /// Shows a "from - to" range for multi-day periods. Day steps, and periods that start and
        /// end on the same date, show just the start date, e.g. the one-day tail of a monthly
        /// split.
        /// </summary>
        private static string GetFriendlyName(DateTime dateFrom, DateTime dateTo, DateStep step) {
            if (step != DateStep.Day && dateFrom.Date != dateTo.Date) {
                return string.Format(Cult.Inv(), "{0} - {1}",
                    dateFrom.ToString(UserCultureLocalizationHelper.ShortDateFormat),
                    dateTo.ToString(UserCultureLocalizationHelper.ShortDateFormat));
            }

            return dateFrom.ToString(UserCultureLocalizationHelper.ShortDateFormat);
        }
    }
}
