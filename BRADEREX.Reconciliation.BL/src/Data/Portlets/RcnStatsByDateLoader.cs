/*
 * Builds a paged reconciliation-statistics report in which each row is one date period, with
 * counts of bank and GL statement entries that were imported, auto-reconciled, manually
 * reconciled, or still unreconciled at the start of that period. ReadData splits the filter's date
 * range into periods with CalculatePeriods and keeps the requested page of them. It then sends one
 * SQL batch that fills the temp tables #bnk and #gl with the filtered statements and returns one
 * UNION ALL row per period. Each column in that row is a correlated count subquery from
 * GetSupportedFields, and only the requested fields are included. The private helpers read the
 * _filter field, so they work only after ReadData has set it.
 */
using MiroLin.BL;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{    
    using MiroLin.BL.Localization;
    using MiroLin.BL.SlidingDate;
    using MiroLin.Tech.BL.BalanceEngine;
    using MiroLin.Tech.BL.Dashboards;
    using MiroLin.Tech.BL.Localization;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Tools;
    using MiroLin.Tools.ExtensionClasses;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRADEREX.GeneralSetup.BL;

    public class RcnStatsByDateLoader : BasePortletDataLoader<RcnStatsByDateFilter, RcnStatsByDateDto, RcnStatsByDateStructure>
    {
        /// <summary>
        /// Holds the filter of the current ReadData call; the SQL-building helpers and the
        /// f_dateFilter and _byActionDate properties read it instead of taking it as a parameter.
        /// </summary>
        private RcnStatsByDateFilter _filter;
        /// <summary>
        /// Column name used for the "reconciled after the period started" test and as the date
        /// column when the filter type is ModificationDate.
        /// </summary>
        private readonly string _modificationDate = "ModificationDateTime";

        public RcnStatsByDateLoader(ISessionHelper ses) : base(ses)
        {

        }

        protected override IReadOnlyCollection<RcnStatsByDateDto> ReadData(
            RcnStatsByDateFilter filter,
            RcnStatsByDateStructure structure,
            IReadOnlyCollection<System.Linq.Expressions.Expression<Func<RcnStatsByDateDto, object>>> requiredFields,
            int page, int pageSize, out long count)
        {
            // The filter must be stored before anything else, because GetJoins, GetConditions and
            // the other helpers read _filter.
            _filter = filter ?? throw new ArgumentNullException(nameof(filter));

            // A blank DateFrom or DateTo becomes the current UTC time (see GetDateTime), so an
            // empty filter gives a range that ends now.
            DateTime dateFrom = GetDateTime(_filter.DateFrom);
            DateTime dateTo = GetDateTime(_filter.DateTo);

            // An inverted range produces no periods, so an empty result and a zero total are
            // returned without running any SQL.
            if (dateFrom > dateTo)
            {
                count = 0;
                return _noDarta;
            }

            // All periods are built so that count can report the total for the pager, and only one
            // page is turned into SQL. Pages are 1-based: for page 3 with pageSize 10, skip is 20
            // and the rows are numbered 21 to 30.
            var periodsAll = CalculatePeriods(dateFrom, dateTo, _filter.DateStep).ToList();
            int skip = (page - 1) * pageSize;
            int take = pageSize;
            var periods = periodsAll.Skip(skip).Take(take).ToList();

            // Copies the filtered bank statements into #bnk once, so that every per-period
            // subquery scans this small indexed table and does not repeat the account, company,
            // bank and branch joins.
            var temptblAll = $@"
create table #bnk ({BnkTable.PKName} bigint, RecState tinyint, CreationDateTime datetime2(7), ModificationDateTime datetime2(7), TrnDate date);
insert into #bnk
select b.{BnkTable.PKName}, b.RecState, b.CreationDateTime, b.ModificationDateTime, TrnDate
from
{BnkTable.TableName} b
{GetJoins("b", true)}
where
{GetConditions("b", true, false)}
;
create index I1 on #bnk (CreationDateTime, RecState, ModificationDateTime)";

            // Fills #gl the same way for GL statements reached through the GL-account link table,
            // leaving out entries whose Origin is the balancing origin. The aliases passed to
            // GetJoins and GetConditions are rc2gl here, while the GL rows themselves keep the
            // alias b.
            var temptblAll2 = $@"
create table #gl ({GlTable.PKName} bigint, RecState tinyint, CreationDateTime datetime2(7), ModificationDateTime datetime2(7), TrnDate date);
insert into #gl
select b.{GlTable.PKName}, b.RecState, b.CreationDateTime, b.ModificationDateTime, TrnDate
from
{GlTable.TableName} b
inner join {Rc2AccGlTable.TableName} AS rc2gl on rc2gl.{Rc2AccGlTable.PKName} = b.{Rc2AccGlTable.PKName}
{GetJoins("rc2gl", true)}
where
{GetConditions("rc2gl", true, true)}
and Origin != {BalancingOrigin.ID_VAL.ToStringInvariant()}
;
create index I1 on #gl (CreationDateTime, RecState, ModificationDateTime)";

            // Only the subqueries for the DTO members named in requiredFields are added, so fields
            // that were not asked for cost nothing in SQL. Each fragment starts with a comma
            // because it follows the DateTo column.
            var otherColumns = requiredFields.Select(StaticReflection.GetMemberName).ToList();
            var suppFields = GetSupportedFields("#bnk", "#gl");

            var sbOtherColumns = PooledStringBuilder.Get(256);

            foreach (var suppField in suppFields)
            {
                if (otherColumns.Contains(suppField.Field))
                {
                    sbOtherColumns.Append(',');
                    sbOtherColumns.Append(suppField.Sql);
                }
            }

            var otherColumnsString = sbOtherColumns.GetStringAndRelease();

            var sbSql = PooledStringBuilder.Get(512);

            sbSql.AppendLine(temptblAll);
            sbSql.AppendLine(temptblAll2);

            // Each period on the page becomes a one-row derived table t holding its number and
            // bounds. The count subqueries refer to t.DateFrom and t.DateTo, and the rows are
            // glued together with UNION ALL, with no separator after the last one.
            for (var index = 0; index < periods.Count; index++)
            {
                var sqlPeriod = $@"
SELECT
    t.No as No,
    t.DateFrom as DateFrom,
    t.DateTo as DateTo
    {otherColumnsString}
FROM
(
    Select {(skip + index + 1).ToStringInvariant()} as No, {SlidingDateCalculator.ConvertdateToSQLDateTimeStr(periods[index].StartDate)} AS DateFrom, {SlidingDateCalculator.ConvertdateToSQLDateTimeStr(periods[index].EndDate)} AS DateTo
) t
";
                sbSql.AppendLine(sqlPeriod);
                if (index + 1 != periods.Count)
                {
                    sbSql.AppendLine("Union all");
                }
            }

            var sql = sbSql.GetStringAndRelease();
            var sqlQuery = _ses.CreateSQLQuery(sql);

            // A named parameter is bound only when its placeholder appears in the generated text,
            // so the query never gets a binding for a name it does not use.
            if (sql.IndexOf(":dateFrom", StringComparison.Ordinal) > -1)
            {
                sqlQuery.SetDateTime("dateFrom", dateFrom);
            }

            if (sql.IndexOf(":dateTo", StringComparison.Ordinal) > -1)
            {
                sqlQuery.SetDateTime("dateTo", dateTo);
            }

            // The total is the number of periods in the whole range, not the number of rows on
            // this page.
            count = periodsAll.Count;

            IEnumerable<long> future = null;

            // When accounts are filtered, the distinct GL-account link ids for those accounts are
            // loaded as an NHibernate future. It is registered before the main future is
            // enumerated, so both queries go to the server in one batch.
            if (_filter.Accounts.Count > 0)
            {
                var sql2 = $@"
 select distinct glaccounts2_.RC2GLA_ID
 from 
 RC_STMBNK bnkstateme0_ 
 inner join RC_RC2GLA glaccounts2_ on bnkstateme0_.RC2ACC_ID=glaccounts2_.RC2ACC_ID 
 where glaccounts2_.RC2ACC_ID in ({JoinIds(_filter.Accounts?.Select(t => t.Id).ToList())})
";
                future = _ses.CreateSQLQuery(sql2).Future<long>();
            }

            // AliasToBean maps each column alias, such as No, DateFrom and Bnk_ImportedCount, onto
            // the DTO property of the same name. ToList runs the batched futures.
            var dtos = sqlQuery.SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<RcnStatsByDateDto>())
                .Future<RcnStatsByDateDto>().ToList();

            List<long> ids = null;
   
            // When the page holds no periods, ids stays null and the account future is never read.
            if (periods.Count > 0)
            {
                ids = future?.ToList();
            }

            // Rows are paired with periods by position: row index i gets the display name of
            // periods[i], the filter, and the shared id list.
            for (var index = 0; index < periods.Count; index++)
            {
                dtos[index].FriendlyPeriodName = periods[index].GetName();
                dtos[index].Filter = _filter;
                dtos[index].BnkIdToGlIdFilter = ids;
            }

            return dtos;
        }

        /// <summary>
        /// Returns the eight DTO members that can be computed, each with its SQL column expression.
        /// The bank and GL table names are passed in so that the same fragments run against the
        /// temp tables.
        /// </summary>
        private FieldToSqlPair<RcnStatsByDateDto>[] GetSupportedFields(string bnkName, string glName)
        {
            // Counts bank rows created before the period start that were then either not in state
            // 2 or 4, or in state 2 or 4 but changed at or after the start. Such a row was still
            // open when the period began.
            var bnkNotRec =
                $@"FROM
    {bnkName} i1
WHERE
    i1.{f_CreationDate} < t.DateFrom 
    AND ((i1.{f_RecState} NOT IN (2, 4))
    OR
    (
    i1.{f_RecState} IN (2, 4)
    AND i1.{_modificationDate} >= t.DateFrom)
    )";

            // Same "open at period start" test as bnkNotRec, applied to the GL temp table.
            var glNotRec = 
                $@"FROM
    {glName} gl1
WHERE
    gl1.{f_CreationDate} < t.DateFrom 
    AND ((gl1.{f_RecState} NOT IN (2, 4))
    OR
    (
    gl1.{f_RecState} IN (2, 4)
    AND gl1.{_modificationDate} >= t.DateFrom)
    )";

            // Counts rows that fall in the half-open range from t.DateFrom up to but not including
            // t.DateTo. When the filter type is ModificationDate, CreationDateTime is compared;
            // otherwise TrnDate is.
            var inputBnkSQL = GetStatementSelectCount(
                    $@"FROM {bnkName} i1
WHERE t.DateFrom <= i1.{(_byActionDate ? f_CreationDate : f_trnDate)} AND i1.{(_byActionDate ? f_CreationDate : f_trnDate)} < t.DateTo", "Bnk_ImportedCount");

            var inputGlSQL = GetStatementSelectCount(
                    $@"FROM {glName} AS gl1 
WHERE t.DateFrom <= gl1.{(_byActionDate ? f_CreationDate : f_trnDate)} AND gl1.{(_byActionDate ? f_CreationDate : f_trnDate)} < t.DateTo", "Opp_ImportedCount");

            // The false and true arguments choose automatic and manual reconciliation results, so
            // each side gets two separate counts.
            var autoRecedBNKSQL = GetStatementSelectCount(GetReconsiledBnkStatementSql(false, bnkName), "Bnk_AutoReconciledCount");
            var manRecedBNKSQL = GetStatementSelectCount(GetReconsiledBnkStatementSql(true, bnkName), "Bnk_ManualReconciledCount");

            var autoRecedGLSQL = GetStatementSelectCount(GetReconsiledGlStatementSql(false, glName), "Opp_AutoReconciledCount");
            var manRecedGLSQL = GetStatementSelectCount(GetReconsiledGlStatementSql(true, glName), "Opp_ManualReconciledCount");

            return new[]
            {
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Bnk_NotRecOnStartCount, $@" (select count(1) {bnkNotRec} ) as Bnk_NotRecOnStartCount"),
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Opp_NotRecOnStartCount, $@" (select count(1) {glNotRec} ) as Opp_NotRecOnStartCount"),
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Bnk_ImportedCount, inputBnkSQL),
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Opp_ImportedCount, inputGlSQL),
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Bnk_AutoReconciledCount, autoRecedBNKSQL),
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Opp_AutoReconciledCount, autoRecedGLSQL),
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Bnk_ManualReconciledCount, manRecedBNKSQL),
                new FieldToSqlPair<RcnStatsByDateDto>(t => t.Opp_ManualReconciledCount, manRecedGLSQL)
            };
        }

        /// <summary>
        /// Builds the FROM and WHERE text for counting GL rows in the period that are linked to a
        /// reconciliation result with the given IsManual flag and are in state Reconciled or
        /// Canceled. When users are filtered, the result's run is joined to the operation registry
        /// and limited to those user ids.
        /// </summary>
        private string GetReconsiledGlStatementSql(bool isManual, string tempTblName)
        {
            var userIds = JoinIds(_filter.Users?.Select(t => t.Id).ToList());
            string opRegTableName = "";
            string userConditions = "";
            if (userIds != null)
            {
                opRegTableName = $@"JOIN {OpRegTable.TableName} op ON r.RUN_ID = op.{OpRegTable.PKName}";
                userConditions = $@" AND op.USR_ID IN ({userIds})";
            }

            // The period test uses f_dateFilter, which is TrnDate or ModificationDateTime
            // depending on the filter type, unlike the imported counts.
            var sql = $@"FROM {tempTblName} AS gl1 
JOIN {RecRes2GlTable.TableName} bnk2Gle2 on bnk2Gle2.{GlTable.PKName} = gl1.{GlTable.PKName}
JOIN {o_recRes} r ON r.{id_recRes} = bnk2Gle2.{id_recRes}
{opRegTableName}
WHERE    
    t.DateFrom <= gl1.{f_dateFilter} and gl1.{f_dateFilter} < t.DateTo
    AND r.{f_res_IsManual} = {(isManual ? "1" : "0")} 
    AND gl1.{f_RecState} IN ({ReconciledEntityState.Reconciled.ToStringEnumVal()}, {ReconciledEntityState.Canceled.ToStringEnumVal()})
    {userConditions}";

            return sql;
        }

        /// <summary>
        /// Bank-side counterpart of GetReconsiledGlStatementSql. It reaches the result through the
        /// bank link table and applies the same state, manual flag and user rules.
        /// </summary>
        private string GetReconsiledBnkStatementSql(bool isManual, string tempTblName)
        {
            var userIds = JoinIds(_filter.Users?.Select(t => t.Id).ToList());

            string opRegTableName = "";
            string userConditions = "";
            if (userIds != null)
            {
                opRegTableName = $@"JOIN {OpRegTable.TableName} op ON r.RUN_ID = op.{OpRegTable.PKName}";
                userConditions = $@" AND op.USR_ID IN ({userIds})";
            }

            var sql = $@"FROM {tempTblName} i1
JOIN {o_recRes2Bnk} i2r ON i2r.{id_bnkStatement} = i1.{id_bnkStatement}
JOIN {o_recRes} r ON r.{id_recRes} = i2r.{id_recRes} 
{opRegTableName}
WHERE t.DateFrom <= i1.{f_dateFilter} and i1.{f_dateFilter} < t.DateTo
    AND i1.{f_RecState} IN ({ReconciledEntityState.Reconciled.ToStringEnumVal()}, {ReconciledEntityState.Canceled.ToStringEnumVal()})
    AND r.{f_res_IsManual} = {(isManual ? "1" : "0")}
    {userConditions}";

            return sql;
        }

        /// <summary>
        /// Adds the account joins only when some filter needs them: rcAcc and acc when accounts,
        /// companies, banks or branches are filtered, accBase for companies, and branch for banks.
        /// These aliases must match the ones GetConditions uses for the same filter.
        /// </summary>
        private string GetJoins(string stAlias, bool ignoreUser)
        {
            var bnkAccInfo = GetTableInfo(BnkTable.Relations["Account"].MetaData.EntityType);
            string bnkAcc2RecName = bnkAccInfo.TableName;
            string bnkAcc2RecId = bnkAccInfo.PKName;

            string accName = AccTable.TableName;
            string accId = AccTable.PKName;

            var glAccountIds = JoinIds(_filter.Accounts?.Select(t => t.Id).ToList());
            var companyIds = JoinIds(_filter.Companies?.Select(t => t.Id).ToList());
            var banksIds = JoinIds(_filter.Banks?.Select(t => t.Id).ToList());
            var branchesIds = JoinIds(_filter.Branches?.Select(t => t.Id).ToList());
            var userIds = JoinIds(_filter.Users?.Select(t => t.Id).ToList());
            string joins = "";

            if (glAccountIds != null || companyIds != null || banksIds != null || branchesIds != null)
            {
                joins = $@"
                    JOIN {bnkAcc2RecName} rcAcc ON {stAlias}.{bnkAcc2RecId} = rcAcc.{bnkAcc2RecId}
                    JOIN {accName} acc ON rcAcc.{bnkAcc2RecId} = acc.{accId}";
            }
            if (companyIds != null)
            {
                joins += $@"
                    JOIN {AccBaseTable.TableName} accBase ON rcAcc.{bnkAcc2RecId} = accBase.{accId}";
            }
            if (banksIds != null)
            {
                joins += $@"
                    JOIN {BrnchTable.TableName} branch ON branch.{BrnchTable.PKName} = acc.{BrnchTable.PKName}";
            }
            // Both callers pass ignoreUser as true, so user filtering is applied only inside the
            // reconciled-count subqueries.
            if (!ignoreUser && userIds != null)
            {
                joins += $@"
                    JOIN {OpRegTable.TableName} op ON r.RUN_ID = op.{OpRegTable.PKName}";
            }

            return joins;
        }

        /// <summary>
        /// Builds the WHERE clause for one temp-table fill. It always limits rows to known
        /// account-to-reconcile ids and adds a term for each filter that is set. JoinIds returns
        /// null for a filter that is absent.
        /// </summary>
        private string GetConditions(string stAlias, bool ignoreUser, bool isGlEntry)
        {
            var bnkAccInfo = GetTableInfo(BnkTable.Relations["Account"].MetaData.EntityType);
            var statementInfo = GetTableInfo(isGlEntry ? typeof(GlStatement) : typeof(BnkStatement));
            string bnkAcc2RecId = bnkAccInfo.PKName;
            // Loads every Account2Rec id from the repository on each call; the account filter is
            // then narrowed to ids within this set.
            var allGlAccountIdList = IocContainer.Get<IRepository<Setup.Account2Rec, long>>().Queryable.Select(t => t.Id).ToList();
            var allGlAccountIds = JoinIds(allGlAccountIdList);
            var glAccountIds = _filter.Accounts?.Select(t => t.Id).ToList();
            var companyIds = JoinIds(_filter.Companies?.Select(t => t.Id).ToList());
            var banksIds = JoinIds(_filter.Banks?.Select(t => t.Id).ToList());
            var branchesIds = JoinIds(_filter.Branches?.Select(t => t.Id).ToList());
            var btcIds = JoinIds(_filter.BTCs?.Select(t => t.Id).ToList());
            var userIds = JoinIds(_filter.Users?.Select(t => t.Id).ToList());

            // With a filter, the ids are intersected: all ids {1,2,3} with filter {2,5} gives "in
            // (2)". Without a filter, all known ids are used. When no Account2Rec rows exist, the
            // placeholder " null = null" keeps the clause well-formed before the AND terms are
            // added.
            string conditions =
                (allGlAccountIdList.Count > 0 ? (glAccountIds?.Count > 0 ? $" {stAlias}.{bnkAcc2RecId} in ({JoinIds(allGlAccountIdList.Intersect(glAccountIds).ToList())})" : $" {stAlias}.{bnkAcc2RecId} in ({allGlAccountIds})") : " null = null");

            // Uses the literal alias b, which is the statement table in both temp-table queries,
            // whatever stAlias is.
            conditions += $" AND b.{statementInfo.PKName} > 0";
            // Bank statement type ids are filtered only for bank rows, never for GL rows.
            if (btcIds != null && isGlEntry == false)
            {
                conditions += $" AND {stAlias}.BNKSTTP_ID in ({btcIds})";
            }

            if (companyIds != null)
            {
                conditions += $" AND accBase.CMP_ID IN ({companyIds})";
            }
            if (branchesIds != null)
            {
                conditions += $" AND acc.BNKBR_ID IN ({branchesIds})";
            }
            if (banksIds != null)
            {
                conditions += $" AND branch.BNK_ID IN ({banksIds})";
            }

            if (!ignoreUser && userIds != null)
            {
                conditions += $" AND op.USR_ID IN ({userIds})";
            }

            return conditions;
        }

        private string GetDateFilter()
        {
            // Maps the filter type to the column that the reconciled counts compare against the
            // period. Any other type throws NotImplementedException.
            switch (_filter.DateFilterType)
            {
                case RcnStatsDateFilterType.TrnDate:
                    return f_trnDate;
                case RcnStatsDateFilterType.ModificationDate:
                    return _modificationDate;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns a comma-separated list, such as "4,7,9", or null for a null or empty collection.
        /// Callers treat null as "filter not set" and leave out the matching join or condition.
        /// </summary>
        private static string JoinIds<T>(IReadOnlyCollection<T> ids) where T : struct
        {
            if (!ids.IsNullOrEmpty())
            {
                return string.Join(",", ids);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Each metadata property calls EntityMetaDataManager again on every access.
        /// </summary>
        private static EntityMapMetaData BnkTable => GetTableInfo(typeof(BnkStatement));
        private static EntityMapMetaData Rc2AccGlTable => GetTableInfo(typeof(Setup.GlAccount2Rec));
        private static EntityMapMetaData RecRes2BnkTable => GetTableInfo(typeof(RcnBnkGl2Bnk));
        private static EntityMapMetaData RecRes2GlTable => GetTableInfo(typeof(RcnBnkGl2Gl));
        private static EntityMapMetaData RecResTable => GetTableInfo(typeof(RcnBnkGlResult));
        private static EntityMapMetaData OpRegTable => GetTableInfo(typeof(MiroLin.Tech.BL.RecEngine.OperationRegistry));
        private static EntityMapMetaData AccTable => GetTableInfo(typeof(BRADEREX.GeneralSetup.BL.Account));
        private static EntityMapMetaData BrnchTable => GetTableInfo(typeof(BankBranch));
        private static EntityMapMetaData AccBaseTable => GetTableInfo(typeof(BRADEREX.GeneralSetup.BL.AccountBaseCompany));
        private static EntityMapMetaData GlTable => GetTableInfo(typeof(GlStatement));

        private static string id_bnkStatement => BnkTable.PKName;

        private static string f_RecState => $"RecState";

        private static string f_res_IsManual => $"IsManual";

        private static string f_trnDate => $"TrnDate";

        private static string f_CreationDate => $"CreationDateTime";

        private static string o_recRes2Bnk => RecRes2BnkTable.TableName;

        private static string o_recRes => RecResTable.TableName;

        private static string id_recRes => RecResTable.PKName;

        /// <summary>
        /// Reads _filter each time, so it is valid only while a ReadData call is running.
        /// </summary>
        private string f_dateFilter => GetDateFilter();
        private static readonly RcnStatsByDateDto[] _noDarta = Array.Empty<RcnStatsByDateDto>();
        /// <summary>
        /// True for the ModificationDate filter type; in that case the imported counts compare
        /// CreationDateTime instead of TrnDate.
        /// </summary>
        private bool _byActionDate => _filter.DateFilterType == RcnStatsDateFilterType.ModificationDate;

        private static string GetStatementSelectCount(string sources, string propNameFor)
        {
            return GetCountBaseQuery(sources, propNameFor);
        }

        private static string GetCountBaseQuery(string sources, string propNameFor)
        {
            return $@"
            (
              SELECT COUNT(1)
              {sources}
            ) as {propNameFor}";
        }

        /// <summary>
        /// A non-blank string is converted by FilterParameterConverter, and a blank one falls back
        /// to the current UTC time.
        /// </summary>
        private static DateTime GetDateTime(string dateTime)
        {
            if (!string.IsNullOrWhiteSpace(dateTime))
            {
                return (DateTime) new FilterParameterConverter(typeof(DateTime)).ConvertValue(dateTime, null);
            }

            return DateTimeHelper.UtcNow;
        }

        /// <summary>
        /// Splits the range into consecutive periods. Week, two-week, month, quarter, half-year and
        /// year steps end on calendar boundaries, so the first period can be shorter, while day and
        /// ten-day steps count from each period's start. The week start comes from the user's
        /// culture.
        /// </summary>
        public static IEnumerable<IRcnStatsByDGridPeriod> CalculatePeriods(DateTime fromDate, DateTime toDate,
            DateStep step)
        {
            var startDate = fromDate;
            var firstDayOfWeek = UserCultureLocalizationHelper.GetDateNumberCulture().DateTimeFormat.FirstDayOfWeek;

            while (startDate <= toDate)
            {
                var endDate = startDate;
                switch (step)
                {
                    case DateStep.Day:
                        endDate = startDate.AddDays(1);
                        break;
                    case DateStep.Week:
                        endDate = startDate.StartOfWeek(firstDayOfWeek).AddDays(7);
                        break;
                    case DateStep.TenDays:
                        endDate = startDate.AddDays(10);
                        break;
                    case DateStep.TwoWeeks:
                        endDate = startDate.StartOfWeek(firstDayOfWeek).AddDays(14);
                        break;
                    case DateStep.Month:
                        endDate = new DateTime(startDate.Year, startDate.Month, 1).AddMonths(1);
                        break;
                    case DateStep.Quarter:
                        // (month + 2) / 3 gives the quarter number, and 3q - 2 gives its first
                        // month. For May: (5 + 2) / 3 = 2, the quarter starts in April, and the
                        // period ends on 1 July.
                        var quatertActual = (startDate.Month + 2) / 3;
                        endDate = new DateTime(startDate.Year, (3 * quatertActual) - 2, 1).AddMonths(3);
                        break;
                    case DateStep.SixMonths:
                        endDate = new DateTime(startDate.Year, startDate.Month < 7 ? 1 : 7, 1).AddMonths(6);
                        break;
                    case DateStep.Year:
                        endDate = new DateTime(startDate.Year, 1, 1).AddYears(1);
                        break;
                }

                // The end is clamped to the day after toDate and then moved back 2 ms, so it never
                // equals the next period's start. For example, 15 January to 10 March by month
                // gives periods ending just before 1 February, 1 March and 11 March.
                yield return new RcnStatsByDGridPeriod
                {
                    StartDate = startDate,
                    EndDate = (endDate > toDate.AddDays(1) ? toDate.AddDays(1) : endDate).AddMilliseconds(-2),
                    Step = step
                };

                // The next period starts at the unclamped boundary. Once that boundary passes
                // toDate, the loop stops.
                startDate = endDate;
            }
        }

        private static EntityMapMetaData GetTableInfo(System.Type type)
        {
            return EntityMetaDataManager.EntityMetaData(type);
        }
    }
}
