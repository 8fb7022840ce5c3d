using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation
{
    public class CashRcnResultStatsLoader : BasePortletDataLoader<CashRcnResultStatsFilter, CashRcnResultStatsDto, CashRcnResultStatsStructure>
    {
        private CashRcnResultStatsFilter _filter;
        private IEnumerable<Expression<Func<CashRcnResultStatsDto, object>>> _fields;

        private EntityMapMetaData _dimensionMetadata; //metadata of grouping type entity
        private IEnumerable<string> _idsFromGrpng; //list of ids from grouping type entity

        private IReadOnlyCollection<Account2Cash> _accounts4Trn;

        //used for better readability in generated sql
        private static readonly string _n_t = Environment.NewLine;

        public CashRcnResultStatsLoader(ISessionHelper ses) : base(ses) {}

        protected override IReadOnlyCollection<CashRcnResultStatsDto> ReadData(CashRcnResultStatsFilter filter, CashRcnResultStatsStructure structure, IReadOnlyCollection<Expression<Func<CashRcnResultStatsDto, object>>> requiredFields, int page, int pageSize, out long count)
        {
            _filter = filter ?? throw new ArgumentNullException(nameof(filter));
            _fields = requiredFields;

            // The page number is 1-based: page 1 skips 0 rows, and page 3 with a page size of 20
            // skips 40.
            var skip = (page - 1) * pageSize;
            var take = pageSize;

            // The count runs before the page query. A zero count returns early, so no data query
            // is built for an empty result.
            count = GetSqlCountForEntities(filter.HideFieldsWithNoData);
            if (count == 0)
            {
                return new CashRcnResultStatsDto[0];
            }

            var gridFields = GetFields(true);
            var sqlStrTrn = GetSqlQueryForEntities(gridFields, true, skip, take, filter.HideFieldsWithNoData);

            var trnResults = GetResultsForTrn(sqlStrTrn);

            // When there are no transaction rows, or the grouping is by statement type, the
            // cash-flow side is not queried. Statement type exists only on bank transactions, and
            // an empty id list would produce an empty IN clause.
            if (trnResults.Count == 0 || _filter.DimentionForStats == RcnStatsDimention.BTC)
            {
                PrepereResultsForSingleCollection(trnResults);

                return trnResults;
            }

            // Must run before the cash-flow SQL is built. Its WHERE clause reads _idsFromGrpng to
            // restrict cash flows to the groups on the current page.
            SetIdsFromGrouping(trnResults);

            var flowGridFields = GetFields(false);
            var sqlStrFlow = GetSqlQueryForEntities(flowGridFields, false, skip, take, filter.HideFieldsWithNoData);

            var flowResults = GetResultsForFlow(sqlStrFlow);

            return MergeResults(trnResults, flowResults);
        }

        /// <summary>
        /// Used when no cash-flow query runs. The DTOs still get the filter and the group ids, the
        /// same as in MergeResults.
        /// </summary>
        private void PrepereResultsForSingleCollection(IEnumerable<CashRcnResultStatsDto> results)
        {
            foreach (var dto in results)
            {
                dto.Filter = _filter;
                dto.Acc_Ids = _idsFromGrpng;
            }
        }

        private IReadOnlyCollection<CashRcnResultStatsDto> MergeResults(IReadOnlyCollection<CashRcnResultStatsDto> trnResults, IReadOnlyCollection<CashRcnResultStatsDto> flowRes)
        {
            foreach (var trnResult in trnResults)
            {
                trnResult.Filter = _filter;
                trnResult.Acc_Ids = _idsFromGrpng;

                // The two result sets are matched by group id. A group with no cash-flow row keeps
                // its Opp_ counters at their defaults.
                CashRcnResultStatsDto flowResult = flowRes.FirstOrDefault(x => x.AccountId == trnResult.AccountId);
                if (flowResult == null)
                {
                    continue;
                }

                trnResult.Opp_EntriesOnStartCount = flowResult.Opp_EntriesOnStartCount;
                trnResult.Opp_RecOnStartCount = flowResult.Opp_RecOnStartCount;
                trnResult.Opp_NotRecOnStartCount = flowResult.Opp_NotRecOnStartCount;
                trnResult.Opp_ImportedCount = flowResult.Opp_ImportedCount;
                trnResult.Opp_EntriesCount = flowResult.Opp_EntriesCount;
                trnResult.Opp_NonReconciledCount = flowResult.Opp_NonReconciledCount;
                trnResult.Opp_AutoReconciledCount = flowResult.Opp_AutoReconciledCount;
                trnResult.Opp_ManualReconciledCount = flowResult.Opp_ManualReconciledCount;
                trnResult.Opp_ProposalsCount = flowResult.Opp_ProposalsCount;
            }

            return trnResults;
        }

        private IReadOnlyCollection<CashRcnResultStatsDto> GetResultsForTrn(string sqlQuery)
        {
            IDbCommand cmd = _ses.CreateCommand(sqlQuery).CreateDbCommand();
            List<CashRcnResultStatsDto> result = new List<CashRcnResultStatsDto>();

            using (IDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Columns are read by position: the id, the name, then the nine counters in
                    // the order GenerateSqlForEntities adds them. Reordering that list changes
                    // which property each value lands in.
                    result.Add(new CashRcnResultStatsDto
                    {
                        AccountId = dr.GetString(0),
                        AccountName = dr.GetString(1),
                        Bnk_EntriesOnStartCount = dr.GetInt64(2),
                        Bnk_RecOnStartCount = dr.GetInt64(3),
                        Bnk_NotRecOnStartCount = dr.GetInt64(4),
                        Bnk_ImportedCount = dr.GetInt64(5),
                        Bnk_EntriesCount = dr.GetInt64(6),
                        Bnk_NonReconciledCount = dr.GetInt64(7),
                        Bnk_AutoReconciledCount = dr.GetInt64(8),
                        Bnk_ManualReconciledCount = dr.GetInt64(9),
                        Bnk_ProposalsCount = dr.GetInt64(10)
                    });
                }
            }

            return result;
        }

        private IReadOnlyCollection<CashRcnResultStatsDto> GetResultsForFlow(string sqlQuery)
        {
            IDbCommand cmd = _ses.CreateCommand(sqlQuery).CreateDbCommand();
            List<CashRcnResultStatsDto> result = new List<CashRcnResultStatsDto>();

            using (IDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    result.Add(new CashRcnResultStatsDto
                    {
                        AccountId = dr.GetString(0),
                        AccountName = dr.GetString(1),
                        Opp_EntriesOnStartCount = dr.GetInt64(2),
                        Opp_RecOnStartCount = dr.GetInt64(3),
                        Opp_NotRecOnStartCount = dr.GetInt64(4),
                        Opp_ImportedCount = dr.GetInt64(5),
                        Opp_EntriesCount = dr.GetInt64(6),
                        Opp_NonReconciledCount = dr.GetInt64(7),
                        Opp_AutoReconciledCount = dr.GetInt64(8),
                        Opp_ManualReconciledCount = dr.GetInt64(9),
                        Opp_ProposalsCount = dr.GetInt64(10)
                    });
                }
            }

            return result;
        }

        private int GetSqlCountForEntities(bool isAbbreivative)
        {
            var (selectStmnt, joinStmnt, groupByStmnt, _, grpngIdField) = GetSelectJoinGroupBySqlStatementForMainQuery(_filter.DimentionForStats, true, isAbbreivative);
            var (fromStmnt, whereStmnt) = GetFromWhereSqlStatementForMainQuery(true, grpngIdField);

            if (isAbbreivative)
            {
                var (abbreviativeWhere, abbreviativeJoin) = GetWhereAndJoinStmntForShortCount();
                // The Process and Rule groupings already join the reconciliation result as rcnRes
                // in the main join. Adding the short-count join as well would declare that alias
                // twice.
                if (!(new[] { RcnStatsDimention.Process, RcnStatsDimention.Rule }.Contains(_filter.DimentionForStats)))
                {
                    joinStmnt += abbreviativeJoin;
                }

                // In the short count the row must match at least one requested counter, so groups
                // with no data are left out of both the total and the page.
                whereStmnt += " AND " + abbreviativeWhere;
            }

            // Counts the grouped rows, which is the number of groups, by wrapping the grouped
            // query in an outer COUNT(*). The inner COUNT(*) is there only so the subquery has a
            // column.
            var sqlCountPrefix = "SELECT COUNT(*) " + _n_t + " FROM ( SELECT COUNT(*) AS _ ";
            var sqlCountPostfix = _n_t + ") AS _";
            var result = new StringBuilder(sqlCountPrefix + fromStmnt + joinStmnt + whereStmnt + groupByStmnt + sqlCountPostfix);

            IDbCommand cmd = _ses.CreateCommand(result.ToString()).CreateDbCommand();
            using (IDataReader dr = cmd.ExecuteReader())
            {
                return dr.Read() ? dr.GetInt32(0) : 0;
            }
        }

        private string GetSqlQueryForEntities(List<FieldToSqlPair<CashRcnResultStatsDto>> fields, bool forTrn, int skip, int take, bool isAbbreivative)
        {
            var (selectStmnt, joinStmnt, groupByStmnt, orderByStmnt, grpngIdField) = GetSelectJoinGroupBySqlStatementForMainQuery(_filter.DimentionForStats, forTrn, isAbbreivative);
            var (fromStmnt, whereStmnt) = GetFromWhereSqlStatementForMainQuery(forTrn, grpngIdField);
            //for BankTransaction! To increase speed statistic we use short count for trn
            var isUsedShortCountForTrn = isAbbreivative && forTrn;
            // In the short-count mode the grouped query is closed as derived table "ent". A row is
            // kept only if the sum of its requested counters is above 0, which drops groups with
            // no data. Counters that were not requested are selected as 0, so they add nothing to
            // the sum.
            var abbreviatedWhere = isUsedShortCountForTrn ? ") as ent " + _n_t + " Where " + string.Join(" + ", fields.Select(x => "ent." + NormalizeFieldName(x.Field, true))) + " > 0 " + _n_t : "";
            // Fills the alias into the ORDER BY template. In short-count mode the ordering uses
            // ent.AccountName, because the group alias is not visible outside the derived table.
            orderByStmnt = string.Format(Cult.Inv(), orderByStmnt, isUsedShortCountForTrn ? "ent" : grpngIdField);
            // Only the transaction query is paged. The cash-flow query is instead limited to the
            // group ids of the page that was already read, so the two sides line up.
            var skipTakeStmnt = forTrn ? _n_t + " OFFSET " + skip.ToStringInvariant() + " ROWS FETCH NEXT " + take.ToStringInvariant() + " ROWS ONLY" : "";

            var result = new StringBuilder(200);
            result.Append(selectStmnt);

            foreach (var field in fields)
            {
                result.Append(field.Sql);
            }

            result.Append(fromStmnt).Append(joinStmnt).Append(whereStmnt).Append(groupByStmnt).Append(abbreviatedWhere).Append(orderByStmnt).Append(skipTakeStmnt);
            return result.ToString();
        }

        private static string NormalizeFieldName(string field, bool isForBnk)
        {
            if (isForBnk)
                return field;

            // Maps a bank-side field to its cash-flow counterpart by replacing everything before
            // the first underscore. For example, Bnk_ImportedCount becomes Opp_ImportedCount. A
            // name with no underscore would make Substring fail.
            return "Opp" + field.Substring(field.IndexOf('_'));
        }

        private List<FieldToSqlPair<CashRcnResultStatsDto>> GetFields(bool forBnkStatement)
        {
            // The field names must match the DTO member names exactly, because they are compared
            // with the SQL column aliases built from those names.
            var selected = _fields.Select(StaticReflection.GetMemberName<CashRcnResultStatsDto>).ToList();

            List<FieldToSqlPair<CashRcnResultStatsDto>> fieldsCode = GenerateSqlForEntities(forBnkStatement);

            foreach (var fieldPair in fieldsCode)
            {
                var key = NormalizeFieldName(fieldPair.Field, forBnkStatement);
                if (selected.NotContains(key))
                {
                    // A counter that was not requested is still selected, as a constant bigint 0.
                    // This keeps the column order fixed for the readers, which read by position,
                    // and gives 0 to the short-count sum.
                    fieldPair.Sql = Environment.NewLine + "(cast(0 as bigint))";
                }

                fieldPair.Sql = "," + fieldPair.Sql + " AS " + key;
            }

            return fieldsCode;
        }

        public static string GetMainAlias(bool forTrn)
        {
            return forTrn ? "trn" : "cf";
        }

        public static string GetSubAlias(bool forTrn)
        {
            return forTrn ? "trn1" : "cf1";
        }

        private (string fromStmnt, string whereStmnt) GetFromWhereSqlStatementForMainQuery(bool forTrn, string lastJoinAlias)
        {
            EntityMapMetaData accountMetaData = GetMetadata(typeof(Account2Cash));
            EntityMapMetaData entityMetaData = GetMetadata(forTrn ? typeof(BankTransaction) : typeof(CashFlow));

            //FROM
            var fromStmntGrpng = _n_t + " FROM " + entityMetaData.TableName + " AS " + GetMainAlias(forTrn);

            //WHERE
            var whereStmntGrpng = _n_t + " WHERE " + (Accounts4Trn?.Count > 0 ? GetMainAlias(forTrn) + "." + accountMetaData.PKName + " in (" + JoinIds(Accounts4Trn) + ") " : " null = null ");
            whereStmntGrpng += _n_t + " AND " + GetMainAlias(forTrn) + "." + entityMetaData.PKName + " > 0";

            if (forTrn && _filter.BTCs.Count > 0)
            {
                whereStmntGrpng += _n_t + " AND " + GetMainAlias(true) + "." + GetMetadata(typeof(BnkStatementType)).PKName + " IN (" + string.Join(",", _filter.BTCs.Select(expr => expr.Id)) + ")";
            }

            if (!forTrn)
            {
                // Cash flows are restricted to the group ids from the transaction page, so this
                // must run after SetIdsFromGrouping. lastJoinAlias is the alias of the group table
                // from the main joins.
                whereStmntGrpng += _n_t + " AND " + GetMainAlias(false) + "." + "Origin".ToUpperInvariant() + " != " + TreasuryOrigin.ID_VAL.ToStringInvariant()
                                   + _n_t + " AND " + lastJoinAlias + "." + _dimensionMetadata.PKName + " IN (" + string.Join(", ", _idsFromGrpng) + ")";
            }

            if (_filter.DimentionForStats == RcnStatsDimention.Rule)
            {
                if (_filter.Rules?.Count > 0)
                {
                    whereStmntGrpng += _n_t + " AND " + lastJoinAlias + "." + _dimensionMetadata.PKName + " IN (" + JoinIds(_filter.Rules.ToArray()) + ") ";
                }
            }

            if (_filter.DimentionForStats == RcnStatsDimention.Process)
            {
                if (_filter.Processes?.Count > 0)
                {
                    whereStmntGrpng += _n_t + " AND " + lastJoinAlias + "." + _dimensionMetadata.PKName + " IN (" + JoinIds(_filter.Processes.ToArray()) + ") ";
                }
            }

            return (fromStmntGrpng, whereStmntGrpng);
        }

        private (string selectStmnt, string joinStmnt, string groupByStmnt, string orderByStmnt, string grpngIdField) GetSelectJoinGroupBySqlStatementForMainQuery(RcnStatsDimention grpngType, bool forTrn, bool isAbbreviated)
        {
            var codeField = "Code".ToUpperInvariant();
            EntityMapMetaData accountMetaData = GetMetadata(typeof(Account2Cash));
            EntityMapMetaData partyMetaData = GetMetadata(typeof(PartyBase));

            string joinStmnt = string.Empty;
            // {0} and {1} are filled per grouping with the group alias and its key column. The id
            // is cast to text so that AccountId is read with GetString for every grouping.
            var selectStmnt = "SELECT DISTINCT CAST({0}.{1} AS NVARCHAR(21)) AS AccountId, {0}.Code AS AccountName";
            if (isAbbreviated && forTrn)
            {
                // In short-count mode the grouped query is opened as a derived table here.
                // GetSqlQueryForEntities closes it with ") as ent".
                selectStmnt = "SELECT * FROM (" + _n_t + selectStmnt;
                //for BankTransaction! To increase speed statistic we use short count for trn
            }

            var groupByStmntGrpng = string.Empty;

            var orderByStmntGrpng = _n_t + " ORDER BY {0}." + ((isAbbreviated && forTrn) ? "AccountName" : codeField);

            string grpngIdField;
            switch (grpngType)
            {
                case RcnStatsDimention.Company:
                    EntityMapMetaData grpngMetaData = GetMetadata(typeof(AccountBaseCompany));
                    EntityMapMetaData companyMetaData = GetMetadata(typeof(BRADEREX.GeneralSetup.BL.Company));

                    grpngIdField = "cmp";

                    _dimensionMetadata = partyMetaData;
                    joinStmnt = _n_t + " JOIN " + grpngMetaData.TableName + " AS grp ON grp." + grpngMetaData.PKName
                                + " = " + GetMainAlias(forTrn) + "." + accountMetaData.PKName
                                + _n_t + " JOIN " + partyMetaData.TableName + " AS " + grpngIdField + "  ON " + grpngIdField + "." + partyMetaData.PKName + " = grp." + companyMetaData.PKName + " ";

                    groupByStmntGrpng = _n_t + " GROUP BY " + grpngIdField + "." + partyMetaData.PKName + ", " + grpngIdField + "." + codeField;
                    selectStmnt = string.Format(Cult.Inv(), selectStmnt, grpngIdField, partyMetaData.PKName);
                    break;

                case RcnStatsDimention.Bank:
                    EntityMapMetaData bnkMetaData = GetMetadata(typeof(Bank));
                    EntityMapMetaData branchMetaData = GetMetadata(typeof(BankBranch));
                    EntityMapMetaData accountWithBranchMetaData = GetMetadata(typeof(Account));

                    grpngIdField = "bnk";

                    _dimensionMetadata = partyMetaData;
                    joinStmnt = _n_t + " JOIN " + accountWithBranchMetaData.TableName + " AS grp ON grp." + accountWithBranchMetaData.PKName
                                + " = " + GetMainAlias(forTrn) + "." + accountMetaData.PKName
                                + _n_t + " JOIN " + branchMetaData.TableName + " AS bnkBrnch ON bnkBrnch." + branchMetaData.PKName + " = grp." + branchMetaData.PKName
                                + _n_t + " JOIN " + partyMetaData.TableName + " AS " + grpngIdField + " ON " + grpngIdField + "." + partyMetaData.PKName + " = bnkBrnch." + bnkMetaData.PKName;

                    groupByStmntGrpng = _n_t + " GROUP BY " + grpngIdField + "." + partyMetaData.PKName + ", " + grpngIdField + "." + codeField;
                    selectStmnt = string.Format(Cult.Inv(), selectStmnt, grpngIdField, partyMetaData.PKName);
                    break;

                case RcnStatsDimention.Branch:
                    accountWithBranchMetaData = GetMetadata(typeof(Account));

                    grpngIdField = "bnkBrnch";

                    _dimensionMetadata = partyMetaData;
                    joinStmnt = _n_t + " JOIN " + accountWithBranchMetaData.TableName + " AS grp ON grp." + accountWithBranchMetaData.PKName
                                + " = " + GetMainAlias(forTrn) + "." + accountMetaData.PKName
                                + _n_t + " JOIN " + partyMetaData.TableName + " AS " + grpngIdField + " ON " + grpngIdField + "." + partyMetaData.PKName
                                + " = grp." + GetMetadata(typeof(BankBranch)).PKName;

                    groupByStmntGrpng = _n_t + " GROUP BY " + grpngIdField + "." + partyMetaData.PKName + ", " + grpngIdField + "." + codeField;
                    selectStmnt = string.Format(Cult.Inv(), selectStmnt, grpngIdField, partyMetaData.PKName);
                    break;

                case RcnStatsDimention.BTC:
                    if (forTrn)
                    {
                        var statementTypeMetaData = GetMetadata(typeof(BnkStatementType));

                        _dimensionMetadata = statementTypeMetaData;

                        grpngIdField = "stmnt";
                        joinStmnt = _n_t + " JOIN " + statementTypeMetaData.TableName + " AS " + grpngIdField + " ON " + grpngIdField + "." + statementTypeMetaData.PKName + " = " + GetMainAlias(true) + "." + statementTypeMetaData.PKName;

                        groupByStmntGrpng = _n_t + " GROUP BY " + grpngIdField + "." + statementTypeMetaData.PKName + ", " + grpngIdField + "." + codeField;
                        selectStmnt = string.Format(Cult.Inv(), selectStmnt, grpngIdField, statementTypeMetaData.PKName);
                        break;
                    }

                    // With the statement-type grouping there is no cash-flow join. ReadData never
                    // runs the cash-flow query in this case.
                    grpngIdField = string.Empty;
                    break;

                case RcnStatsDimention.Rule:
                    var bnkEntityMetaData = GetMetadata(forTrn ? typeof(BankTransaction) : typeof(CashFlow));
                    var relEntityMetaData = GetMetadata(forTrn ? typeof(RcnBnkFlow2Bnk) : typeof(RcnBnkFlow2Flow));
                    var rcnResultMetaData = GetMetadata(typeof(RcnBnkFlowResult));
                    var rulesMetaData = GetMetadata(typeof(CashRcnRule));

                    grpngIdField = "rle"; //short id from grouping type without dot

                    _dimensionMetadata = rulesMetaData;
                    joinStmnt = _n_t + " JOIN " + relEntityMetaData.TableName + " AS entRec ON entRec." + bnkEntityMetaData.PKName + " = " + GetMainAlias(forTrn) + "." + bnkEntityMetaData.PKName
                                + _n_t + " JOIN " + rcnResultMetaData.TableName + " as rcnRes ON rcnRes." + rcnResultMetaData.PKName + " = entRec." + rcnResultMetaData.PKName
                                + _n_t + " JOIN " + rulesMetaData.TableName + " as " + grpngIdField + " ON " + grpngIdField + "." + rulesMetaData.PKName + " = rcnRes." + rulesMetaData.PKName;

                    groupByStmntGrpng = _n_t + " GROUP BY " + grpngIdField + "." + rulesMetaData.PKName + ", " + grpngIdField + "." + codeField;
                    selectStmnt = string.Format(Cult.Inv(), selectStmnt, grpngIdField, rulesMetaData.PKName);
                    break;

                case RcnStatsDimention.Process:
                    bnkEntityMetaData = GetMetadata(forTrn ? typeof(BankTransaction) : typeof(CashFlow));
                    relEntityMetaData = GetMetadata(forTrn ? typeof(RcnBnkFlow2Bnk) : typeof(RcnBnkFlow2Flow));
                    rcnResultMetaData = GetMetadata(typeof(RcnBnkFlowResult));
                    var processMetaData = GetMetadata(typeof(CashRcnProcess));

                    grpngIdField = "prcss";

                    _dimensionMetadata = processMetaData;
                    joinStmnt = _n_t + " JOIN " + relEntityMetaData.TableName + " AS entRec ON entRec." + bnkEntityMetaData.PKName + " = " + GetMainAlias(forTrn) + "." + bnkEntityMetaData.PKName
                                + _n_t + " JOIN " + rcnResultMetaData.TableName + " as rcnRes ON rcnRes." + rcnResultMetaData.PKName + " = entRec." + rcnResultMetaData.PKName
                                + _n_t + " JOIN " + processMetaData.TableName + " as " + grpngIdField + " ON " + grpngIdField + "." + processMetaData.PKName + " = rcnRes." + processMetaData.PKName;

                    groupByStmntGrpng = _n_t + " GROUP BY " + grpngIdField + "." + processMetaData.PKName + ", " + grpngIdField + "." + codeField;
                    selectStmnt = string.Format(Cult.Inv(), selectStmnt, grpngIdField, processMetaData.PKName);
                    break;

                case RcnStatsDimention.Account:
                    EntityMapMetaData accountBaseMetaData = GetMetadata(typeof(AccountBase));
                    grpngIdField = "accRoot";

                    _dimensionMetadata = accountBaseMetaData;
                    joinStmnt = _n_t + " JOIN " + accountBaseMetaData.TableName + " AS " + grpngIdField + " ON " + grpngIdField + "." + accountBaseMetaData.PKName
                                + " = " + GetMainAlias(forTrn) + "." + accountMetaData.PKName;

                    groupByStmntGrpng = _n_t + " GROUP BY " + grpngIdField + "." + accountBaseMetaData.PKName + ", " + grpngIdField + "." + codeField;
                    selectStmnt = string.Format(Cult.Inv(), selectStmnt, grpngIdField, accountBaseMetaData.PKName);
                    break;

                default:
                    grpngIdField = string.Empty;
                    break;
            }

            return (selectStmnt, joinStmnt, groupByStmntGrpng, orderByStmntGrpng, grpngIdField);
        }

        private (string joinStmnt, string whereStmnt) GetSqlStatementForSubQuery(RcnStatsDimention grpngType, bool forTrn)
        {
            EntityMapMetaData accMetadataKey = GetMetadata(typeof(Account2Cash));
            EntityMapMetaData partyMetaData = GetMetadata(typeof(PartyBase));

            // Each counter is a correlated subquery. The conditions built here tie the subquery's
            // row (alias trn1 or cf1) to the current group of the outer query, through aliases
            // such as cmp, bnk, stmnt, rle, prcss and accRoot. Every part ends with " AND " or a
            // condition, because the counter filters that follow each start with " AND ".
            string whereStmnt = _n_t + " WHERE " + (forTrn ? "" : (GetSubAlias(false) + "." + "Origin".ToUpperInvariant() + " != " + TreasuryOrigin.ID_VAL.ToStringInvariant() + " " + _n_t + " AND "));

            if (forTrn && _filter.BTCs.Count > 0)
            {
                var filterValues = _filter.BTCs.Select(x => x.Id.ToStringInvariant());

                var btcMetadata = GetMetadata(typeof(BnkStatementType));
                whereStmnt += GetSubAlias(true) + "." + btcMetadata.PKName + " IN (" + string.Join(",", filterValues) + ") AND ";
            }

            if (grpngType != RcnStatsDimention.BTC)
            {
                // This uses the same account list as the outer query, so the counters cover only
                // the selected accounts.
                whereStmnt += _n_t + "  " + GetSubAlias(forTrn) + "." + GetMetadata(typeof(Account2Cash)).PKName + " IN (" + JoinIds(Accounts4Trn) + ") AND ";
            }

            string joinStmnt = string.Empty;
            switch (grpngType)
            {
                case RcnStatsDimention.Company:
                    EntityMapMetaData grpngMetaData = GetMetadata(typeof(AccountBaseCompany));
                    EntityMapMetaData grpngBasePKMetaData = GetMetadata(typeof(BRADEREX.GeneralSetup.BL.Company));
                    joinStmnt = joinStmnt + _n_t + " JOIN " + grpngMetaData.TableName + " AS cmp1 ON cmp1." + grpngMetaData.PKName
                                + " = " + GetSubAlias(forTrn) + "." + accMetadataKey.PKName;

                    whereStmnt += "cmp1." + grpngBasePKMetaData.PKName + " = cmp." + partyMetaData.PKName + " ";
                    break;

                case RcnStatsDimention.Bank:
                    EntityMapMetaData grpngBankMetaData = GetMetadata(typeof(Bank));
                    EntityMapMetaData grpngMetaData1 = GetMetadata(typeof(BankBranch));
                    EntityMapMetaData grpngWithBranchMetaData = GetMetadata(typeof(Account));

                    joinStmnt = joinStmnt + _n_t + " JOIN " + grpngWithBranchMetaData.TableName + " AS grp1 ON grp1." + grpngWithBranchMetaData.PKName + " = " + GetSubAlias(forTrn) + "." + accMetadataKey.PKName
                                + _n_t + " JOIN " + grpngMetaData1.TableName + " AS bnk1 ON bnk1." + grpngMetaData1.PKName + " = grp1." + grpngMetaData1.PKName;

                    whereStmnt += "bnk1." + grpngBankMetaData.PKName + " = bnk." + partyMetaData.PKName;
                    break;

                case RcnStatsDimention.Branch:
                    EntityMapMetaData grpngWithBranchMetaData1 = GetMetadata(typeof(Account));

                    joinStmnt = joinStmnt + _n_t + " JOIN " + grpngWithBranchMetaData1.TableName + " AS bnkBrnch1 ON bnkBrnch1." + grpngWithBranchMetaData1.PKName + " = " + GetSubAlias(forTrn) + "." + accMetadataKey.PKName;

                    whereStmnt += "bnkBrnch1." + GetMetadata(typeof(BankBranch)).PKName + " = bnkBrnch." + partyMetaData.PKName;
                    break;

                case RcnStatsDimention.BTC:
                    if (forTrn)
                    {
                        var btcMetadata = GetMetadata(typeof(BnkStatementType));
                        joinStmnt = joinStmnt + _n_t + " JOIN " + btcMetadata.TableName + " AS stmnt1 ON stmnt1." + btcMetadata.PKName + " = " + GetSubAlias(true) + "." + btcMetadata.PKName;

                        whereStmnt += "stmnt1." + btcMetadata.PKName + " = stmnt." + btcMetadata.PKName;
                    }
                    break;
                case RcnStatsDimention.Rule:
                    var (recResultJoinStmnt, recResultMetadataAlias) = GetJoinStmntForRcnResult(forTrn);
                    EntityMapMetaData rulesMetaData = GetMetadata(typeof(CashRcnRule));

                    whereStmnt += recResultMetadataAlias + "." + rulesMetaData.PKName + " = rle." + rulesMetaData.PKName;
                    joinStmnt += recResultJoinStmnt;
                    break;

                case RcnStatsDimention.Process:
                    EntityMapMetaData processMetaData = GetMetadata(typeof(CashRcnProcess));
                    var (processJoinStmnt, processMetadataAlias) = GetJoinStmntForRcnResult(forTrn);

                    whereStmnt += processMetadataAlias + "." + processMetaData.PKName + " = prcss." + processMetaData.PKName;
                    joinStmnt += processJoinStmnt;
                    break;
                case RcnStatsDimention.Account:
                    EntityMapMetaData accountBaseMetaData = GetMetadata(typeof(AccountBase));
                    whereStmnt += GetSubAlias(forTrn) + "." + accMetadataKey.PKName + " = accRoot." + accountBaseMetaData.PKName;
                    break;
            }


            return (joinStmnt, whereStmnt);
        }

        /// <summary>
        /// Joins the subquery row to its reconciliation result as rcnRes1. The Rule and Process
        /// conditions compare that alias with the outer rle or prcss.
        /// </summary>
        private static (string joinStmnt, string metadataAlias) GetJoinStmntForRcnResult(bool forTrn)
        {
            var bnkEntityMetaData = GetMetadata(forTrn ? typeof(BankTransaction) : typeof(CashFlow));
            var relEntityMetaData = GetMetadata(forTrn ? typeof(RcnBnkFlow2Bnk) : typeof(RcnBnkFlow2Flow));
            var rcnResultMetaData = GetMetadata(typeof(RcnBnkFlowResult));

            var joinStmnt = _n_t + " JOIN " + relEntityMetaData.TableName + " AS entRec1 ON entRec1." + bnkEntityMetaData.PKName + " = " + GetSubAlias(forTrn) + "." + bnkEntityMetaData.PKName
                            + _n_t + " JOIN " + rcnResultMetaData.TableName + " as rcnRes1 ON rcnRes1." + rcnResultMetaData.PKName + " = entRec1." + rcnResultMetaData.PKName + " ";
            var metadataAlias = "rcnRes1";
            return (joinStmnt, metadataAlias);
        }

        private List<FieldToSqlPair<CashRcnResultStatsDto>> GenerateSqlForEntities(bool forTrn)
        {
            var bnkAlias = forTrn ? "trn1" : "cf1";

            var recStOnEnd = "RecState".ToUpperInvariant();
            var bnkEntityMetaData = GetMetadata(forTrn ? typeof(BankTransaction) : typeof(CashFlow));
            var relEntityMetaData = GetMetadata(forTrn ? typeof(RcnBnkFlow2Bnk) : typeof(RcnBnkFlow2Flow));
            var rcnResultMetaData = GetMetadata(typeof(RcnBnkFlowResult));

            var dateFilterType = _filter.DateFilterType.ToStringEnum().ToUpperInvariant();
            var modifiedDateTime = "ModificationDateTime".ToUpperInvariant();
            var createdDateTime = "CreationDateTime".ToUpperInvariant();
            var origin = "Origin".ToUpperInvariant();
            var isManual = "IsManual".ToUpperInvariant();

            string dateFilterBnkForStart = _n_t + " AND " + bnkAlias + "." + dateFilterType + " BETWEEN " + ConvertDateFromFilterToSQL(_filter.DateFrom) + " AND " + ConvertDateToFromFilterToSqlAsMaxDateValue(_filter.DateTo) + " ";
            string dateFilterDateFromLessForStart = _n_t + " AND " + bnkAlias + "." + (dateFilterType) + " < " + ConvertDateFromFilterToSQL(_filter.DateFrom) + " ";
            string createDateFilterDateFromLessForStart = _n_t + " AND " + bnkAlias + "." + createdDateTime + " < " + ConvertDateFromFilterToSQL(_filter.DateFrom) + " ";

            string fromForSubQuery = _n_t + " FROM " + bnkEntityMetaData.TableName + "  as " + bnkAlias;

            var (subqueryJoinStmnt, subqueryWhereStmnt) = GetSqlStatementForSubQuery(_filter.DimentionForStats, forTrn);

            // {0} receives the RecState condition. The not-reconciled-on-start variant leaves its
            // parenthesis open, so that the filled text can add an OR on the modification date and
            // close it.
            string createDateFilterForStartCount = _n_t + " AND " + bnkAlias + "." + recStOnEnd + " {0}";

            // requeried for rec flow to with or without
            string createDateFilterForNotRecOnStart = _n_t + " AND (" + bnkAlias + "." + recStOnEnd + " {0}";

            // For Rule and Process the subquery already joins the result as rcnRes1, and rule,
            // process and IsManual conditions must use that alias. Other groupings add their own
            // result join as bres.
            var joinForRuleOrProcessStmnt = _filter.DimentionForStats == RcnStatsDimention.Process || _filter.DimentionForStats == RcnStatsDimention.Rule ? "rcnRes1" : "bres";
            var joinStmnt = _n_t + " JOIN " + relEntityMetaData.TableName + " AS res ON res." + bnkEntityMetaData.PKName + " = " + bnkAlias + "." + bnkEntityMetaData.PKName
                            + _n_t + " JOIN " + rcnResultMetaData.TableName + " AS " + joinForRuleOrProcessStmnt + " ON " + joinForRuleOrProcessStmnt + "." + rcnResultMetaData.PKName + " = res." + rcnResultMetaData.PKName;

            var isUserTakeProcessOrRule = _filter.Processes.Count + _filter.Rules.Count > 0;
            // The naming is reversed: this is true for the Rule and Process groupings, where the
            // result join already exists and joinStmnt must not be added again.
            var isNotGrpngCompany = _filter.DimentionForStats == RcnStatsDimention.Process || _filter.DimentionForStats == RcnStatsDimention.Rule;
            string whereForRuleOrProcessStmnt = string.Empty;
            var whereFilterWithIdCount = _n_t + " AND " + GetSubAlias(forTrn) + "." + bnkEntityMetaData.PKName + " > 0";

            if (isUserTakeProcessOrRule)
            {
                if (_filter.Processes.Count > 0)
                {
                    var processMetaData = GetMetadata(typeof(CashRcnProcess));
                    whereForRuleOrProcessStmnt += _n_t + " AND " + joinForRuleOrProcessStmnt + "." + processMetaData.PKName + " IN (" + JoinIds(_filter.Processes.ToArray()) + ")";
                }

                if (_filter.Rules.Count > 0)
                {
                    var ruleMetaData = GetMetadata(typeof(CashRcnRule));
                    whereForRuleOrProcessStmnt += _n_t + " AND " + joinForRuleOrProcessStmnt + "." + ruleMetaData.PKName + " IN (" + JoinIds(_filter.Rules.ToArray()) + ")";
                }
            }

            var result = new List<FieldToSqlPair<CashRcnResultStatsDto>>();

            //******  Entries on start count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_EntriesOnStartCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + subqueryWhereStmnt + whereFilterWithIdCount + createDateFilterDateFromLessForStart + ")"));

            //******  Reconciled on start count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_RecOnStartCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + subqueryWhereStmnt + whereFilterWithIdCount + dateFilterDateFromLessForStart + createDateFilterDateFromLessForStart +
                string.Format(Cult.Inv(), createDateFilterForStartCount, "IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")") + ")"));

            //******  Not Reconciled on start count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_NotRecOnStartCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + subqueryWhereStmnt + whereFilterWithIdCount + createDateFilterDateFromLessForStart +
                string.Format(Cult.Inv(), "  " + createDateFilterForNotRecOnStart, " NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")"
                                                                                                                                               + _n_t + " OR " + bnkAlias + "." + modifiedDateTime + " >= " + ConvertDateFromFilterToSQL(_filter.DateFrom) + ")") + ")"));

            //******  Imported count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_ImportedCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + subqueryWhereStmnt + whereFilterWithIdCount +
                " AND " + bnkAlias + "." + (_filter.DateFilterType == RcnStatsDateFilterType.ModificationDateTime ? createdDateTime : dateFilterType) + "\r\n" +
                "                        BETWEEN " + ConvertDateFromFilterToSQL(_filter.DateFrom) + " AND " + ConvertDateToFromFilterToSqlAsMaxDateValue(_filter.DateTo) + "\r\n" +
                "                       AND " + bnkAlias + "." + origin + " IN (" + new ImportedOrigin().Id.ToStringInvariant() + ",  " + new ManualCreatedOrigin().Id.ToStringInvariant() + "))"));

            //******  Entries Count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_EntriesCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + subqueryWhereStmnt + whereFilterWithIdCount + dateFilterBnkForStart + ")"));

            //******  Not Reconciled Count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_NonReconciledCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + subqueryWhereStmnt + whereFilterWithIdCount + dateFilterBnkForStart +
                string.Format(Cult.Inv(), createDateFilterForStartCount, " NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")") + ")"));

            //******  Auto reconciled Count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_AutoReconciledCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + (isNotGrpngCompany ? "" : joinStmnt) + subqueryWhereStmnt + whereFilterWithIdCount + whereForRuleOrProcessStmnt + dateFilterBnkForStart +
                string.Format(Cult.Inv(), createDateFilterForStartCount, " IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") "
                                                                                                                                               + _n_t + "  AND " + joinForRuleOrProcessStmnt + "." + isManual + " = 0") + ")"));

            //******  Manual reconciled Count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_ManualReconciledCount,
                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt + (isNotGrpngCompany ? "" : joinStmnt) + subqueryWhereStmnt + whereFilterWithIdCount + whereForRuleOrProcessStmnt + dateFilterBnkForStart +
                string.Format(Cult.Inv(), createDateFilterForStartCount, " IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") "
                                                                                                                                               + _n_t + "  AND " + joinForRuleOrProcessStmnt + "." + isManual + " = 1") + ")"));

            //******  Proposals Count ******
            result.Add(new FieldToSqlPair<CashRcnResultStatsDto>(t => t.Bnk_ProposalsCount,

                _n_t + "(SELECT COUNT_BIG(*)" + fromForSubQuery + subqueryJoinStmnt
                // we use full join for rule and proces because this check if some of rule or process with any status and that propasel under cf. If Flow Entry have 2 proposals by different rules/prcess if we not use full join than imported cf will be in count 2 times (in case that different propasel assigned to one process or ru
                + (isUserTakeProcessOrRule && !isNotGrpngCompany ? joinStmnt : "") + subqueryWhereStmnt + whereFilterWithIdCount + whereForRuleOrProcessStmnt + dateFilterBnkForStart +
                string.Format(Cult.Inv(), createDateFilterForStartCount, " IN (" + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")") + ")"));

            return result;
        }

        /// <summary>
        /// Stores a deferred query over the transaction results, so it is evaluated each time it is
        /// read. The ids are the group ids, even though the property is named AccountId.
        /// </summary>
        private void SetIdsFromGrouping(IEnumerable<CashRcnResultStatsDto> trnRes)
        {
            _idsFromGrpng = trnRes.Select(x => x.AccountId);
        }

        /// <summary>
        /// Loaded on first use and then reused for the whole loader instance, including later
        /// ReadData calls with a different filter.
        /// </summary>
        private IReadOnlyCollection<Account2Cash> Accounts4Trn
        {
            get
            {
                if (_accounts4Trn == null)
                {
                    InitAccsForTrn();
                }

                return _accounts4Trn;
            }
        }

        private void InitAccsForTrn()
        {
            if (_accounts4Trn != null)
            {
                return;
            }

            var accRepo = IocContainer.Get<IRepository<Account2Cash, long>>();
            IQueryable<Account2Cash> query = null;
            if (_filter.Accounts.Count > 0)
            {
                var accsIds = _filter.Accounts.Select(y => y.Id).ToList();
                query = accRepo.Queryable.Where(x => accsIds.Contains(x.Id));
            }
            else
            {
                if (_filter.Banks.Count > 0)
                {
                    query = accRepo.Queryable;
                    var bankIDs = _filter.Banks.Select(y => y.Id);
                    query = query.Where(x => bankIDs.Contains(((Account)x.Master).Branch.Bank.Id));
                }

                if (_filter.Branches.Count > 0)
                {
                    query = query ?? accRepo.Queryable;
                    var branchesIDs = _filter.Branches.Select(y => y.Id);
                    query = query.Where(x => branchesIDs.Contains(((Account)x.Master).Branch.Id));
                }

                if (_filter.Companies.Count > 0)
                {
                    query = query ?? accRepo.Queryable;
                    var companyIds = _filter.Companies.Select(y => y.Id);
                    query = query.Where(x => companyIds.Contains(x.Master.AccOwner.Id));
                }
            }

            // With no account, bank, branch or company filter, all accounts are loaded. With an
            // account filter, the bank, branch and company filters are ignored. Otherwise they
            // narrow the result together, as AND.
            _accounts4Trn = query?.ToList() ?? accRepo.GetAll();
        }

        private (string whereStmnt, string joinStmnt) GetWhereAndJoinStmntForShortCount()
        {
            var forTrn = true;
            var aliasForBnk = GetMainAlias(forTrn);
            var selected = _fields.Select(StaticReflection.GetMemberName<CashRcnResultStatsDto>).ToList();
            var joinStmnt = "";
            // The auto and manual counters read IsManual from the reconciliation result, so the
            // result tables are joined only when one of them is requested. LEFT JOIN keeps
            // transactions that have no result.
            var isNeedJoinForAuto = selected.Intersect(new[] { "Bnk_AutoReconciledCount", "Bnk_ManualReconciledCount" }).Any();
            // For the modification-date filter, the start-of-period counters are also taken into
            // account through the tree. Any other date type filters only by the chosen date column
            // within the range.
            var dateFilter = _filter.DateFilterType == RcnStatsDateFilterType.ModificationDateTime ? GetWhereStatementForCountByModDate(selected, aliasForBnk, "rcnRes") : GetWhereStatementForSimpleDate(selected, aliasForBnk, "rcnRes");
            if (isNeedJoinForAuto)
            {
                var bnkEntityMetaData = GetMetadata(typeof(BankTransaction));
                var relEntityMetaData = GetMetadata(typeof(RcnBnkFlow2Bnk));
                var rcnResultMetaData = GetMetadata(typeof(RcnBnkFlowResult));

                joinStmnt = _n_t + " LEFT JOIN " + relEntityMetaData.TableName + " AS res ON res." + bnkEntityMetaData.PKName + " = " + aliasForBnk + "." + bnkEntityMetaData.PKName
                                + _n_t + " LEFT JOIN " + rcnResultMetaData.TableName + " AS rcnRes ON rcnRes." + rcnResultMetaData.PKName + " = res." + rcnResultMetaData.PKName;
            }

            return (dateFilter, joinStmnt);
        }

        private class CountByModDate
        {
            public readonly string WhereStatement;
            public bool IsUsed;
            public List<CountByModDate> Childs;

            /// <summary>
            /// Throws KeyNotFoundException when the code is not a key of the dictionary, so every
            /// node in the tree needs a matching entry.
            /// </summary>
            public CountByModDate(string code, Dictionary<string, string> fieldsWithCode, List<string> requiredFields)
            {
                WhereStatement = fieldsWithCode[code];
                IsUsed = requiredFields.Contains(code);
            }

            public CountByModDate()
            {
            }
        }

        private string GetWhereStatementForCountByModDate(List<string> fields, string alias, string aliasForRecResult)
        {
            var fieldsWithStatement = BuildDictionaryWithStatementsForCountByModDate(alias, aliasForRecResult);
            var structuredTree = BuildTreeForCountByModDate(fieldsWithStatement, fields);
            var whereStmnt = IterateThrueModDateTree(structuredTree);
            if (string.IsNullOrWhiteSpace(whereStmnt))
            {
                whereStmnt = fieldsWithStatement["ModifiedBeetween"];
            }

            return "(" + whereStmnt + ")";
        }


        private Dictionary<string, string> BuildDictionaryWithStatementsForCountByModDate(string alias, string aliasForRecResult)
        {
            var modifiedDateTime = "ModificationDateTime".ToUpperInvariant();
            // Same counters as GenerateSqlForEntities, but as row conditions against the main
            // alias for the short count. The keys must match the DTO field names, because the tree
            // looks them up by name.
            var createdDateTime = "CreationDateTime".ToUpperInvariant();
            var recStOnEnd = "RecState".ToUpperInvariant();
            var wasManual = "IsManual".ToUpperInvariant();
            var origin = "Origin".ToUpperInvariant();
            var fieldsWithStatement = new Dictionary<string, string>();

            fieldsWithStatement.Add("Bnk_EntriesOnStartCount", " " + alias + "." + createdDateTime + " < " + ConvertDateFromFilterToSQL(_filter.DateFrom) + " ");

            fieldsWithStatement.Add("Bnk_RecOnStartCount", " " + alias + "." + modifiedDateTime + " < " + ConvertDateFromFilterToSQL(_filter.DateFrom) + "  AND " + alias + "." + recStOnEnd + " IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")");

            fieldsWithStatement.Add("Bnk_NotRecOnStartCount", " (" + alias + "." + recStOnEnd + " NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")"
                                                                    + "  OR " + alias + "." + modifiedDateTime + " >= " + ConvertDateFromFilterToSQL(_filter.DateFrom) + ")");

            fieldsWithStatement.Add("ModifiedBeetween", alias + "." + modifiedDateTime + " BETWEEN " + ConvertDateFromFilterToSQL(_filter.DateFrom) + " AND " + ConvertDateToFromFilterToSqlAsMaxDateValue(_filter.DateTo) + " ");

            fieldsWithStatement.Add("Bnk_ImportedCount", " " + alias + "." + origin + " IN (" + 0.ToStringInvariant() + ",  " + 3.ToStringInvariant() + ")");

            fieldsWithStatement.Add("Bnk_NonReconciledCount", " " + alias + "." + recStOnEnd + " NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") ");

            fieldsWithStatement.Add("Bnk_AutoReconciledCount", " " + alias + "." + recStOnEnd + " IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") " + _n_t + "AND " + aliasForRecResult + "." + wasManual + " = 0");

            fieldsWithStatement.Add("Bnk_ManualReconciledCount", " " + alias + "." + recStOnEnd + " IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") " + _n_t + "AND " + aliasForRecResult + "." + wasManual + " = 1");

            fieldsWithStatement.Add("Bnk_ProposalsCount", "  " + alias + "." + recStOnEnd + " IN (" + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") ");
            return fieldsWithStatement;
        }

        /// <summary>
        /// Builds the tree of conditions for the short count by modification date. The root has no
        /// condition of its own. Its children are the start counters and the modified-in-range
        /// counters, and each leaf is marked used when its field is requested.
        /// </summary>
        private static CountByModDate BuildTreeForCountByModDate(Dictionary<string, string> fieldsWithStatement, List<string> fields)
        {
            var impAndNotAndManAndAutoField = new[] { "Bnk_NonReconciledCount", "Bnk_AutoReconciledCount", "Bnk_ManualReconciledCount" };
            return new CountByModDate()
            {
                Childs = new List<CountByModDate>()
                {
                    new CountByModDate("Bnk_EntriesOnStartCount", fieldsWithStatement, fields)
                    {
                        Childs = new List<CountByModDate>()
                        {
                            new CountByModDate("Bnk_RecOnStartCount", fieldsWithStatement, fields),
                            new CountByModDate("Bnk_NotRecOnStartCount", fieldsWithStatement, fields)
                        }
                    },
                    new CountByModDate("ModifiedBeetween", fieldsWithStatement, fields)
                    {
                        Childs = new List<CountByModDate>()
                        {
                            new CountByModDate("Bnk_ImportedCount", fieldsWithStatement, fields),
                            new CountByModDate("Bnk_NonReconciledCount", fieldsWithStatement, fields),
                            new CountByModDate("Bnk_AutoReconciledCount", fieldsWithStatement, fields),
                            new CountByModDate("Bnk_ManualReconciledCount", fieldsWithStatement, fields),
                            new CountByModDate("Bnk_ProposalsCount", fieldsWithStatement, fields)
                        },
                        IsUsed = fields.Intersect(impAndNotAndManAndAutoField).Count() == impAndNotAndManAndAutoField.Length
                    }
                }
            };
        }

        private string IterateThrueModDateTree(CountByModDate current)
        {
            // A used node returns only its own condition. That condition already covers every
            // child, so the children are not visited.
            if (current.IsUsed)
            {
                return " " + current.WhereStatement + " ";
            }

            if (!(current.Childs?.Count > 0))
            {
                return null;
            }

            var childsWhereStmnts = new List<string>(current.Childs.Count);

            foreach (var child in current.Childs)
            {
                childsWhereStmnts.Add(IterateThrueModDateTree(child));
            }

            var notNullChilds = childsWhereStmnts.Where(x => !string.IsNullOrEmpty(x)).ToList();

            // A node with its own condition ANDs that condition with the OR of its children. A
            // node without one wraps the children in parentheses only when there are two or more,
            // so a single child adds no extra brackets.
            var statementStruct = !string.IsNullOrEmpty(current.WhereStatement) ? " " + current.WhereStatement + " AND (({0} ))" : notNullChilds.Count >= 2 ? "({0})" : " {0} ";

            // The children are joined with ") OR (", so each child's condition stays in its own
            // parentheses. If no child gives a condition, the result is null and the parent leaves
            // this branch out.
            return notNullChilds.Count > 0 ? string.Format(Cult.Inv(), statementStruct, string.Join(") OR (", notNullChilds)) : null;
        }

        private string GetWhereStatementForSimpleDate(List<string> requiredFieldsCode, string alias, string aliasForRecResult)
        {
            var stmntAndLength = new List<(int length, string stmnt)>(requiredFieldsCode.Count);

            var dateFilterType = _filter.DateFilterType.ToStringEnum().ToUpperInvariant();
            var dateTake = alias + "." + dateFilterType + "  BETWEEN " + ConvertDateFromFilterToSQL(_filter.DateFrom) + " AND " + ConvertDateToFromFilterToSqlAsMaxDateValue(_filter.DateTo) + " ";
            foreach (var field in requiredFieldsCode.Distinct())
            {
                stmntAndLength.Add(GetFieldWhereStmntForSimpleDate(field, alias, aliasForRecResult));
            }

            // Conditions are sorted by their length rank. Only the group that shares the lowest
            // rank is ORed. A rank of 0 (Bnk_EntriesCount) has an empty condition, so the filter
            // reduces to the date range, which already covers every other counter.
            var orderedIncludedStmnts = new Queue<(int length, string stmnt)>(stmntAndLength.OrderBy(x => x.length).ToList());

            // Dequeue throws when the queue is empty. This needs at least one requested field;
            // with no fields requested it would fail here.
            var lastItem = orderedIncludedStmnts.Dequeue();
            var prevLength = lastItem.length;
            var fullWhere = " " + dateTake + " ";
            var orWhere = new StringBuilder();

            // The loop stops at the first entry with a higher rank, so fields of rank 1000
            // (unknown names) never add a condition while a lower rank is present.
            while (lastItem.length == prevLength)
            {
                if (!string.IsNullOrWhiteSpace(lastItem.stmnt))
                {
                    orWhere.Append(lastItem.stmnt).AppendLine(" )");
                }

                if (orderedIncludedStmnts.Count == 0)
                {
                    break;
                }

                lastItem = orderedIncludedStmnts.Dequeue();
                // Each entry after the first gets an "OR (" prefix. The ") " appended above closes
                // each of these groups, and the opening "(( " in the return closes the first.
                lastItem.stmnt = "OR (" + lastItem.stmnt;
            }

            //at least one counter must be included
            return fullWhere + (orWhere.Length <= 0 ? "" : (" AND (( " + orWhere + ")"));
        }

        /// <summary>
        /// The rank decides which conditions take part: 0 needs no extra condition, 1 needs a
        /// RecState check (and IsManual for auto and manual), and 1000 is for fields with no
        /// condition of their own.
        /// </summary>
        private static (int length, string stmnt) GetFieldWhereStmntForSimpleDate(string field, string alias, string aliasForRecResult)
        {
            var stmnt = string.Empty;

            var wasRecOnEnd = "RecState".ToUpperInvariant();
            var wasManual = "IsManual".ToUpperInvariant();

            int length;
            switch (field)
            {
                case "Bnk_EntriesCount":
                    length = 0; //this counter is a base for all cases and don't need any join
                    break;
                case "Bnk_ProposalsCount":
                    length = 1;
                    stmnt = " " + alias + "." + wasRecOnEnd + " IN (" + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")";
                    break;
                case "Bnk_NonReconciledCount":
                    length = 1;
                    stmnt = " " + alias + "." + wasRecOnEnd + " NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")";
                    break;
                case "Bnk_AutoReconciledCount":
                    length = 1;
                    stmnt = " " + alias + "." + wasRecOnEnd + " IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") " + _n_t + "AND " + aliasForRecResult + "." + wasManual + " = 0";
                    break;
                case "Bnk_ManualReconciledCount":
                    length = 1;
                    stmnt = " " + alias + "." + wasRecOnEnd + " IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") " + _n_t + "AND " + aliasForRecResult + "." + wasManual + " = 1";
                    break;
                default:
                    length = 1000;
                    break;
            }

            return (length, stmnt);
        }

        private static string JoinIds<TId>(IReadOnlyCollection<TId> ids) where TId : Entity<long>
        {
            // Returns null for an empty list, which would leave the IN list empty. The callers
            // check the count first, except in the subquery account condition.
            return ids.IsNullOrEmpty() ? null : String.Join(",", ids.Select(expr => expr.Id));
        }

        private static EntityMapMetaData GetMetadata(Type type)
        {
            return EntityMetaDataManager.EntityMetaData(type);
        }

        private static string ConvertDateFromFilterToSQL(string date)
        {
            var dateParsed = ParseDateFromFilter(date);
            var result = SlidingDateCalculator.ConvertDateToSQLDateTime2Str(dateParsed);

            return result;
        }

        private static DateTime ParseDateFromFilter(string dateTime)
        {
            var converter = new FilterParameterConverter(typeof(DateTime));
            if (!string.IsNullOrWhiteSpace(dateTime))
            {
                return (DateTime)converter.ConvertValue(dateTime);
            }

            // An empty or blank filter date falls back to the current UTC time, so an open date
            // range reaches up to now rather than failing.
            return DateTimeHelper.UtcNow;
        }

        private static string ConvertDateToFromFilterToSqlAsMaxDateValue(string date)
        {
            var convertedDate = ConvertDateFromFilterToSQL(date);

            // Makes the upper bound inclusive for the whole day: one day is added to the converted
            // date, then 100 ns is taken off, the smallest step of datetime2. If the date converts
            // to 2024-03-10 00:00, the bound becomes 2024-03-10 23:59:59.9999999.
            return "DATEADD(ns,-100,DATEADD(d,1," + convertedDate + "))";
        }
    }
}
