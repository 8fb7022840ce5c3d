/*
 * Builds and runs the paged reconciliation-statistics query for a dashboard portlet, grouping
 * counts by one dimension chosen in the filter (account, company, bank, branch, statement type,
 * process or rule). ReadData stores the filter and the requested fields in instance fields.
 * GetSqlForStatementStartFromAccount then assembles a count query and a paged main query as raw
 * SQL text: a distinct key list per dimension, wrapped by ROW_NUMBER paging, with one correlated
 * COUNT subselect per statistic column for bank entries and a second set, renamed from Bnk to Opp,
 * for GL entries. GetWhereForFilters returns filter clauses and also adds the joins they need to a
 * shared HashSet, so joins must be read only after the filters are built. GetBnkStatements batches
 * the count, page and account-mapping queries and attaches the mapping and the filter to every
 * result row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// The SQL fragments rely on fixed table aliases: acc for the account, accRoot, accBase, cmp
    /// for the party row, branch, bank, ent for the statement being counted, gla, btc, recRes, rul
    /// and prcs. Any new join or filter must reuse these names.
    /// </summary>
    public class RcnResultStatsLoader : BasePortletDataLoader<RcnResultStatsFilter, RcnResultStatsDto, RcnResultStatsStructure>
	{
        
		public RcnResultStatsLoader(ISessionHelper ses) : base(ses)
		{
		}

        /// <summary>
        /// Used only where GetAllBnkFields joins the result-mapping tables; the other join strings
        /// spell the keyword inline.
        /// </summary>
        private const string INNER_JOIN = "inner join ";

		/// <summary>
		/// Set by ReadData on each call and read by every SQL builder below. The builders take no
		/// parameter for it, so none of them may run before ReadData assigns it.
		/// </summary>
		private RcnResultStatsFilter _filter;

		/// <summary>
		/// Looks up table and column names for a mapped entity, so the SQL below follows the
		/// mapping instead of hard-coded names.
		/// </summary>
		private static EntityMapMetaData GetTableInfo(Type type)
		{
			return EntityMetaDataManager.EntityMetaData(type);
		}

		/// <summary>
		/// Resolved once when the class is first used; the join and field SQL reads TableName,
		/// PKName and Relations from these.
		/// </summary>
		private static EntityMapMetaData BnkStTable { get; } = GetTableInfo(typeof(BnkStatement));
		private static EntityMapMetaData BTCTable { get; } = GetTableInfo(typeof(BnkStatementType));
		private static EntityMapMetaData Rc2AccGlTable { get; } = GetTableInfo(typeof(GlAccount2Rec));
		private static EntityMapMetaData Rc2AccTable { get; } = GetTableInfo(typeof(Account2Rec));
		private static EntityMapMetaData RecResTable { get; } = GetTableInfo(typeof(RcnBnkGlResult));
		private static EntityMapMetaData RecRuleTable { get; } = GetTableInfo(typeof(RcnRule));
		private static EntityMapMetaData RecProcessTable { get; } = GetTableInfo(typeof(RcnProcess));
		private static EntityMapMetaData AccTable { get; } = GetTableInfo(typeof(Account));
		private static EntityMapMetaData AccBaseTable { get; } = GetTableInfo(typeof(AccountBaseCompany));
		private static EntityMapMetaData AccRootTable { get; } = GetTableInfo(typeof(AccountBase));
		private static EntityMapMetaData BrnchTable { get; } = GetTableInfo(typeof(BankBranch));
		private static EntityMapMetaData BankTable { get; } = GetTableInfo(typeof(Bank));
		private static EntityMapMetaData CompanyTable { get; } = GetTableInfo(typeof(Company));
		private static EntityMapMetaData PartyBaseTable { get; } = GetTableInfo(typeof(PartyBase));
		private static EntityMapMetaData GlTable { get; } = GetTableInfo(typeof(GlStatement));

		/// <summary>
		/// The join properties are recomputed on each read but yield identical text. This lets the
		/// HashSets below drop a join requested twice, such as JoinOnCompanyBase added by both the
		/// Company dimension and a company filter.
		/// </summary>
		private static string JoinOnAccRoot => "inner join  " + AccRootTable.TableName + " accRoot on accRoot." + AccRootTable.PKName + " = acc." + AccRootTable.PKName;

		private static string JoinOnCompanyBase => "inner join  " + AccBaseTable.TableName + " accBase on accBase." + AccTable.PKName + " = acc." + AccTable.PKName;

		/// <summary>
		/// {0} is filled with the column that holds the party id, e.g. accBase.&lt;company key&gt;
		/// for companies or bank.&lt;bank key&gt; for banks, so one template serves three
		/// dimensions.
		/// </summary>
		private static string JoinOnPartyBase => "inner join  " + PartyBaseTable.TableName + " cmp on cmp." + PartyBaseTable.PKName + " = {0}";

		private static string JoinOnBranch => "inner join  " + BrnchTable.TableName + " branch on branch." + BrnchTable.PKName + " = acc." + BrnchTable.PKName;

		private static string JoinOnBank => "inner join  " + BankTable.TableName + " bank on bank." + BankTable.PKName + " = branch." + BankTable.PKName;

		/// <summary>
		/// The statement's link to its account column carries the same name as Account2Rec's key
		/// and is compared with the account key directly.
		/// </summary>
		private static string JoinOnBnkStat => "inner join  " + BnkStTable.TableName + " ent on ent." + Rc2AccTable.PKName + " = acc." + AccTable.PKName;

		/// <summary>
		/// Reaches GL statements through the GL reconciliation account. It uses alias ent like
		/// JoinOnBnkStat, so GetRequiredFieldsSql keeps the two in separate join sets.
		/// </summary>
		private static string JoinOnGlStat => "inner join  " + Rc2AccGlTable.TableName + " gla on gla." + Rc2AccTable.PKName + " = acc." + AccTable.PKName
			+ "\r\ninner join  " + GlTable.TableName + " ent on ent." + Rc2AccGlTable.PKName + " = gla." + Rc2AccGlTable.PKName;

		private static string JoinOnBTC => "inner join  " + BTCTable.TableName + " btc on btc." + BTCTable.PKName + " = ent." + BTCTable.PKName;

		/// <summary>
		/// Joins reconciliation results by account, giving JoinOnRule and JoinOnProc the recRes
		/// alias they build on.
		/// </summary>
		private static string JoinOnRuleOrProc => "inner join  " + RecResTable.TableName + " recRes on recRes." + Rc2AccTable.PKName + " = acc." + AccTable.PKName;

		private static string JoinOnRule => "inner join  " + RecRuleTable.TableName + " rul on rul." + RecRuleTable.PKName + " = recRes." + RecRuleTable.PKName;

		private static string JoinOnProc => "inner join  " + RecProcessTable.TableName + " prcs on prcs." + RecProcessTable.PKName + " = recRes." + RecProcessTable.PKName;

		protected override IReadOnlyCollection<RcnResultStatsDto> ReadData(
			RcnResultStatsFilter filter,
			RcnResultStatsStructure structure, 
			IReadOnlyCollection<System.Linq.Expressions.Expression<Func<RcnResultStatsDto, object>>> requiredFields, 
			int page, 
			int pageSize, 
			out long count)
		{
			_filter = filter;
			_requiredFields = requiredFields;

			// Page is treated as 1-based: page 3 with pageSize 20 gives skip 40 and take 20, which
			// the main query turns into row numbers 41 to 60.
			var skip = (page - 1) * pageSize;
			var take = pageSize;

			return GetBnkStatements(skip, take, out count).ToList();
		}

        /// <summary>
        /// Expressions naming the DTO properties the caller asked for; GetAllFields turns them into
        /// names and emits (0) for every statistic not in this list.
        /// </summary>
        IEnumerable<System.Linq.Expressions.Expression<Func<RcnResultStatsDto, object>>> _requiredFields;

		/// <summary>
		/// Returns one DTO per dimension key on the requested page; count receives the total number
		/// of keys for paging, not the page size.
		/// </summary>
		private IReadOnlyCollection<RcnResultStatsDto> GetBnkStatements(int skip, int take, out long count)
		{
			var queries = GetSqlForStatementStartFromAccount();
			
			// All three queries are registered as NHibernate futures before any value is read, so
			// they go to the database together in one round trip when qCount.Value is first
			// touched.
			// COUNT is an int on SQL Server and a bigint on PostgreSQL: read as either.
			var qCount = _ses.CreateSQLQuery(queries.Item1)
				.FutureValue<object>();

			var qMain = GetQuery(queries.Item2, skip, take)
				.SetResultTransformer(Transformers.AliasToBean<RcnResultStatsDto>())
				.Future<RcnResultStatsDto>();

			var qBnk2Gl = _ses.CreateSQLQuery(GetGlRecAccsFromBnkRecAccs())
				.SetResultTransformer(Transformers.AliasToBean<RcAcc2GlAcc>())
				.Future<RcAcc2GlAcc>();

			count = Convert.ToInt64(qCount.Value, System.Globalization.CultureInfo.InvariantCulture);

			var result = qMain.ToList();

			// Groups the pairs by bank reconciliation account under string keys, e.g. rows (5,11),
			// (5,12), (7,20) give {"5": ["11","12"], "7": ["20"]}. The one dictionary covers all
			// links and is shared by every row.
			var bnk2GlMap = qBnk2Gl.AsEnumerable().GroupBy(x => x.RcAcc).ToDictionary(x => x.Key.ToStringInvariant(), x =>
				x.Select(q => q.GlAcc.ToStringInvariant()).ToList());

			foreach (var bnkStatement in result)
			{
				// Id is the key of the chosen dimension, so for Company or Rule this holds a
				// company or rule id despite the property name.
				bnkStatement.AccountId = bnkStatement.Id.ToString();
				bnkStatement.BnkStAccId2GlStAccIdsMap = bnk2GlMap;
				bnkStatement.Filter = _filter;
			}

			return result;
		}

		/// <summary>
		/// Target of AliasToBean for the mapping query; the property names must equal the RcAcc and
		/// GlAcc column aliases.
		/// </summary>
		private sealed class RcAcc2GlAcc
		{
			public long RcAcc { get; set; }
			public long GlAcc { get; set; }
		}

		/// <summary>
		/// Binds the date window from the filter and the paging values; skip and take are always
		/// bound because the main query always contains them.
		/// </summary>
		private ISQLQuery GetQuery(
			string query,
			int skip,
			int take)
		{
			var q = _ses.CreateSQLQuery(query);

			var dateFrom = GetDateTime(_filter.DateFrom);
			var dateTo = GetDateTime(_filter.DateTo);

			// NHibernate rejects a named parameter that the SQL does not contain. The date
			// placeholders appear only in count subselects, which GetAllFields replaces with (0)
			// when no statistic was requested, so each date is bound only when its placeholder
			// exists.
			if (query.IndexOf(":dateFrom", StringComparison.Ordinal) > -1)
			{
				q.SetDateTime("dateFrom", dateFrom.StartOfDay());
			}
			if (query.IndexOf(":dateTo", StringComparison.Ordinal) > -1)
			{
				q.SetDateTime("dateTo", dateTo.EndOfDay());
			}

			q.SetInt32("skip", skip);
			q.SetInt32("take", take);

			return q;
		}

		/// <summary>
		/// Lists every pair of bank reconciliation account and the GL reconciliation account linked
		/// to it; the query has no filter, so it returns all links regardless of the page.
		/// </summary>
		private static string GetGlRecAccsFromBnkRecAccs()
		{
			return @"
select rc2acc." + Rc2AccTable.PKName + @" as RcAcc, gla." + Rc2AccGlTable.PKName + @" as GlAcc
from
" + Rc2AccTable.TableName + @" rc2acc
inner join " + Rc2AccGlTable.TableName + @" gla on gla." + Rc2AccTable.PKName + @" = rc2acc." + Rc2AccTable.PKName;
		}

		/// <summary>
		/// Returns (count SQL, page SQL). Per dimension the switch picks the joins that produce the
		/// key list (joinsForForStat), the joins the count subselects need to reach the key column
		/// (joinForBnkRecords), the key shown as Id, and mainAlias.mainId, which the subselects
		/// compare with d.Id.
		/// </summary>
		private (string dataForCountQuery, string dataForQuery) GetSqlForStatementStartFromAccount()
		{
			var joinsForForStat = new HashSet<string>();
			var joinForBnkRecords = new HashSet<string>();
			string keyAlias;
			// Stays empty for Process and Rule, whose fields come from GetFieldsForRuleAndProcess,
			// which correlates on recRes instead.
			var mainAlias = "";
			string keyColumn;
			string mainId;
			string id;
			switch (_filter.DimentionForStats)
			{
				// The key is the account root's id and Code; subselects compare acc.<account key>
				// with it, so acc needs no extra join.
				case RcnStatsDimention.Account:
					joinsForForStat.Add(JoinOnAccRoot);
                    id = GetJoinedIds<Account2Rec, long>();
					keyAlias = "accRoot";
					keyColumn = AccTable.PKName;
					mainAlias = "acc";
					mainId = AccTable.PKName;
					break;
				// Key rows come from the party base record of the account's company; subselects
				// need accBase to reach the company column, hence the join in both sets.
				case RcnStatsDimention.Company:
					joinsForForStat.Add(JoinOnCompanyBase);
					joinForBnkRecords.Add(JoinOnCompanyBase);
					joinsForForStat.Add(string.Format(Cult.Inv(), JoinOnPartyBase, "accBase." + CompanyTable.PKName));
                    id = GetJoinedIds<Company, int>();
					keyAlias = "cmp";
					keyColumn = PartyBaseTable.PKName;
					mainAlias = "accBase";
					mainId = CompanyTable.PKName;
					break;
				// Goes account, branch, bank, party base; subselects compare branch.<bank key>, so
				// they need only the branch join.
				case RcnStatsDimention.Bank:
					joinsForForStat.Add(JoinOnBranch);
					joinForBnkRecords.Add(JoinOnBranch);
					joinsForForStat.Add(JoinOnBank);
					joinsForForStat.Add(string.Format(Cult.Inv(), JoinOnPartyBase, "bank." + BankTable.PKName));
                    id = GetJoinedIds<Bank, int>();
					keyAlias = "cmp";
					keyColumn = PartyBaseTable.PKName;
					mainAlias = "branch";
					mainId = BankTable.PKName;
					break;
				// The branch key is a column on acc itself, so the subselects need no join.
				case RcnStatsDimention.Branch:
					joinsForForStat.Add(JoinOnBranch);
					joinsForForStat.Add(string.Format(Cult.Inv(), JoinOnPartyBase, "branch." + BrnchTable.PKName));
                    id = GetJoinedIds<BankBranch, int>();
					keyAlias = "cmp";
					keyColumn = PartyBaseTable.PKName;
					mainAlias = "acc";
					mainId = BrnchTable.PKName;
					break;
				// Keys are statement types reached through the account's bank statements;
				// subselects compare ent.<type key>, which needs the bank statement join.
				case RcnStatsDimention.BTC:
					joinsForForStat.Add(JoinOnBnkStat);
					joinForBnkRecords.Add(JoinOnBnkStat);
					joinsForForStat.Add(JoinOnBTC);
                    id = GetJoinedIds<BnkStatementType, short>();
					keyAlias = "btc";
					keyColumn = BTCTable.PKName;
					mainAlias = "ent";
					mainId = BTCTable.PKName;
					break;
				// These joins feed GetWhereForFilters only; the FROM is replaced below by the
				// process table alone.
				case RcnStatsDimention.Process:
					joinsForForStat.Add(JoinOnRuleOrProc);
					joinsForForStat.Add(JoinOnProc);
                    id = GetJoinedIds<RcnProcess, long>();
					keyAlias = "prcs";
					keyColumn = RecProcessTable.PKName;
					mainId = RecProcessTable.PKName;
					break;
				case RcnStatsDimention.Rule:
					joinsForForStat.Add(JoinOnRuleOrProc);
					joinsForForStat.Add(JoinOnRule);
                    id = GetJoinedIds<RcnRule, long>();
					keyAlias = "rul";
					keyColumn = RecRuleTable.PKName;
					mainId = RecRuleTable.PKName;
					break;
                default:
                    throw new NotSupportedException();
            }

			// The subselects work on copies of joinForBnkRecords, so filter joins later added to
			// joinsForForStat do not leak into them.
			var requiredFields = GetRequiredFieldsSql(mainAlias, mainId, joinForBnkRecords);

			// Must run before from is assembled, because it adds the joins its clauses reference
			// (accBase, branch, ent, recRes) to joinsForForStat.
			var whereForStep2 = GetWhereForFilters(joinsForForStat);
			var from = AccTable.TableName + " acc"
                    + Environment.NewLine + string.Join(Environment.NewLine, joinsForForStat);
			// Process and Rule list keys straight from their own table, so the account-based
			// filters and joins collected above are dropped and only the matching process or rule
			// filter remains.
			if (_filter.DimentionForStats == RcnStatsDimention.Process)
			{
				from = RecProcessTable.TableName + " prcs";
				whereForStep2 = "";
				if (_filter.Processes.Count > 0)
				{
					whereForStep2 = "AND prcs." + RecProcessTable.PKName + " in (" + JoinIds(_filter.Processes.AsReadOnlyCollection()) + ")" + Environment.NewLine;
				}
			}
			if (_filter.DimentionForStats == RcnStatsDimention.Rule)
			{
				from = RecRuleTable.TableName + " rul";
				whereForStep2 = "";
				if (_filter.Rules.Count > 0)
				{
					whereForStep2 = "AND rul." + RecRuleTable.PKName + " in (" + JoinIds(_filter.Rules.AsReadOnlyCollection()) + ")" + Environment.NewLine;
				}
			}

			// GetJoinedIds yields an empty string when the repository has no rows; -1 keeps the IN
			// list from being empty, which SQL would not accept.
			if (string.IsNullOrEmpty(id))
			{
				id = "-1";
			}

			// distinct is needed because joins to statements or results repeat each key once per
			// joined row. The WHERE limits keys to ids the dimension's repository returned and
			// then appends the filter clauses, each of which starts with AND.
			var step2 =
				@"
select distinct
" + keyAlias + "." + keyColumn + @" AS Id,
" + keyAlias + @".Code AS AccountName
FROM
" + from
                    + @"
WHERE
" + keyAlias + "." + keyColumn + @" in (" + id + @")
" + whereForStep2 + @"
";
			var queryForCount = @"
SELECT COUNT(*)
FROM
(
    " + step2 + @"
) d
";

			// Rows are numbered by AccountName before paging, and the count subselects in
			// requiredFields are evaluated against the paged rows in d through d.Id.
			var query =
@"
SELECT
d.Id,
d.AccountName,
" + requiredFields + @"
from
(
    select
    ROW_NUMBER() over (order by d1.AccountName) as RowNo,
    d1.Id,
    d1.AccountName
    from
    (
        " + step2 + @"
    ) d1
) d
WHERE d.RowNo BETWEEN :skip + 1 AND :skip + :take
ORDER BY d.AccountName";

			return (queryForCount, query);
		}

		/// <summary>
		/// Returns AND-prefixed clauses to append after a WHERE and adds to joins any join a clause
		/// depends on. includeBTC also selects the entry table: true means bank statements (BTC
		/// filter allowed, key check on the bank statement key), false means GL statements with no
		/// BTC filter. excludeShadowCopies keeps only rows whose entry key is above zero.
		/// </summary>
		private string GetWhereForFilters(HashSet<string> joins, bool includeBTC = true, bool excludeShadowCopies = false)
		{
			var filters = "";

			if (excludeShadowCopies)
			{
				filters += (includeBTC ? "AND ent." + BnkStTable.PKName + " > 0" + Environment.NewLine : " AND ent." + GlTable.PKName + " > 0" + Environment.NewLine);
			}

			// Each block runs only for a non-empty filter list, so JoinIds never returns an empty
			// IN list here.
			if (_filter.Accounts.Count > 0)
			{
				filters += "AND acc." + AccTable.PKName + " in (" + JoinIds(_filter.Accounts.AsReadOnlyCollection()) + ")" + Environment.NewLine;
			}

			if (_filter.Companies.Count > 0)
			{
				joins.Add(JoinOnCompanyBase);
				filters += "AND accBase." + CompanyTable.PKName + " in (" + JoinIds(_filter.Companies.AsReadOnlyCollection()) + ")" + Environment.NewLine;
			}
			if (_filter.Branches.Count > 0)
			{
				filters += "AND acc." + BrnchTable.PKName + " in (" + JoinIds(_filter.Branches.AsReadOnlyCollection()) + ")" + Environment.NewLine;
			}
			if (_filter.Banks.Count > 0)
			{
				joins.Add(JoinOnBranch);
				filters += "AND branch." + BankTable.PKName + " in (" + JoinIds(_filter.Banks.AsReadOnlyCollection()) + ")" + Environment.NewLine;
			}
			if (includeBTC && _filter.BTCs.Count > 0)
			{
				joins.Add(JoinOnBnkStat);
				filters += "AND ent." + BTCTable.PKName + " in (" + JoinIds(_filter.BTCs.AsReadOnlyCollection()) + ")" + Environment.NewLine;
			}
			// Process and rule filters go through recRes and apply here only in these dimensions;
			// for the others GetAllBnkFields adds them to the result-based counts itself.
			if (_filter.DimentionForStats == RcnStatsDimention.Process || _filter.DimentionForStats == RcnStatsDimention.Rule)
			{
				if (_filter.Processes.Count > 0)
				{
					joins.Add(JoinOnRuleOrProc);
					filters += "AND recRes." + RecProcessTable.PKName + " in (" + JoinIds(_filter.Processes.AsReadOnlyCollection()) + ")" + Environment.NewLine;
				}
				if (_filter.Rules.Count > 0)
				{
					joins.Add(JoinOnRuleOrProc);
					filters += "AND recRes." + RecRuleTable.PKName + " in (" + JoinIds(_filter.Rules.AsReadOnlyCollection()) + ")" + Environment.NewLine;
				}
			}
			return filters;
		}

		/// <summary>
		/// Produces the SELECT list: bank subselects plus GL subselects, each built from its own
		/// copy of joins so that JoinOnBnkStat and JoinOnGlStat, both aliased ent, stay apart. In
		/// the BTC dimension the GL copy holds both, but takeAllOpp turns every GL column into (0),
		/// so that text is discarded.
		/// </summary>
		private string GetRequiredFieldsSql(string mainAlias, string mainId, HashSet<string> joins)
		{
			var joinsBank = new HashSet<string>(joins);
			var joinsGl = new HashSet<string>(joins);
			joinsBank.Add(JoinOnBnkStat);
			joinsGl.Add(JoinOnGlStat);

			var allFieldsBnk = GetAllFields(mainAlias, mainId, joinsBank, true);
			var allFieldsGl = GetAllFields(mainAlias, mainId, joinsGl, false);

			// Union also drops duplicate strings, but each entry ends with a distinct AS name, so
			// none are lost.
			return string.Join("," + Environment.NewLine, allFieldsBnk.Union(allFieldsGl));
		}

		/// <summary>
		/// For each statistic builds "&lt;subselect or (0)&gt; AS &lt;column&gt;". On the GL side
		/// the column name swaps Bnk for Opp, e.g. Bnk_EntriesCount becomes Opp_EntriesCount, and
		/// the requested-field check uses that name.
		/// </summary>
		private IEnumerable<string> GetAllFields(string mainAlias, string mainId, HashSet<string> joinsForSubSelect, bool forBnkEntry)
		{
			var fields = _requiredFields
				.Select(StaticReflection.GetMemberName<RcnResultStatsDto>).ToList();

			FieldToSqlPair<RcnResultStatsDto>[] selects;
			switch (_filter.DimentionForStats)
			{
				case RcnStatsDimention.Rule:
				case RcnStatsDimention.Process:
					selects = GetFieldsForRuleAndProcess(mainId, forBnkEntry);
					break;
				default:
					selects = GetAllBnkFields(mainAlias, mainId, joinsForSubSelect, forBnkEntry);
					break;
			}

			// The GL side is never filtered by BTC, so with the BTC dimension or a BTC filter all
			// its columns are emitted as (0).
			var takeAllOpp = !forBnkEntry && (_filter.DimentionForStats == RcnStatsDimention.BTC || _filter.BTCs.Count > 0);
			foreach (var select in selects)
			{
				var res = (forBnkEntry ? select.Field : select.Field.Replace("Bnk", "Opp"));
                var use = fields.NotContains(res) || takeAllOpp;
                if (use)
				{
					// Sql is overwritten in place; both builders return fresh arrays on each call,
					// so one call's changes never reach another.
					select.Sql = "(0)";
				}
				select.Sql += " AS " + res;
			}

			return selects.Select(x => x.Sql);
		}

		/// <summary>
		/// Builds one correlated COUNT per statistic over bank statements (forBnkEntry) or GL
		/// statements; all of them share from and condition and differ only in their date and state
		/// tests.
		/// </summary>
		private FieldToSqlPair<RcnResultStatsDto>[] GetAllBnkFields(
			string mainAlias,
			string mainId,
			HashSet<string> joinsForSubSelect, 
			bool forBnkEntry)
		{
            var dateProp = GetDateProp(_filter.DateFilterType);

            var tableInfo = forBnkEntry ? BnkStTable : GlTable;

			// Correlates each subselect with the outer row, e.g. branch.<bank key> = d.Id in the
			// Bank dimension; GL counts also leave out entries whose Origin is Balancing.
			var condition = mainAlias + "." + mainId + " = d.Id";
			if (!forBnkEntry)
			{
				condition += Environment.NewLine + " AND ent.Origin <> " + StatementOriginRec.Balancing.Id.ToStringInvariant();
			}
			condition += Environment.NewLine;
			// ReSharper disable once UseStringInterpolation
			condition += GetWhereForFilters(joinsForSubSelect, forBnkEntry, true);

			// from is built after GetWhereForFilters, so it includes the joins the filter clauses
			// added to joinsForSubSelect.
			var from = "SELECT COUNT(ent." + tableInfo.PKName + @")
FROM
" + AccTable.TableName + @" acc
" + string.Join(Environment.NewLine, joinsForSubSelect);

			// dateProp is TrnDate or ModificationDateTime per the filter's date type; :dateFrom
			// and :dateTo are bound in GetQuery.
			var hasDate = "ent." + dateProp + " BETWEEN :dateFrom AND :dateTo";

			// Mapping table behind the entity's Results relation, used in joins4Prcs to link
			// entries to reconciliation results.
			var mapStatements = tableInfo.Relations["Results"].MetaData;

			var whereProRule = string.Empty;
			if (_filter.Processes.Count > 0)
			{
				whereProRule += "AND recRes." + RecProcessTable.PKName + " in (" + JoinIds(_filter.Processes.AsReadOnlyCollection()) + ")" + Environment.NewLine;
			}
			if (_filter.Rules.Count > 0)
			{
				whereProRule += "AND recRes." + RecRuleTable.PKName + " in (" + JoinIds(_filter.Rules.AsReadOnlyCollection()) + ")" + Environment.NewLine;
			}

			// Entries on start: created before the window opens, whatever date type is selected.
			var accsOnStart = "(" + @"
" + from + @"
WHERE
" + condition + @"
AND ent.CreationDateTime < :dateFrom
" + ")";

			// Reconciled on start requires creation and last modification before dateFrom and a
			// Reconciled state. notRec is its complement within accsOnStart, so for non-null state
			// and modification time the two add up to EntriesOnStart.
			var recNotRec = "(" + @"
" + from + @"
WHERE
" + condition + @"
AND ent.CreationDateTime < :dateFrom
AND ent.ModificationDateTime < :dateFrom
AND ent.RecState IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal() + @")
" + ")";

			var notRec = "(" + @"
" + from + @"
WHERE
" + condition + @"
AND ent.CreationDateTime < :dateFrom
AND
    (
    ent.RecState NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal() + @")
    OR
    ent.ModificationDateTime >= :dateFrom
    )
" + ")";
			// With the ModificationDate type imported entries are dated by creation time,
			// otherwise by TrnDate; only Imported and ManualCreated origins count.
			var imported = "(" + @"
" + from + @"
WHERE
" + condition + @"
AND ent." + (_filter.DateFilterType == RcnStatsDateFilterType.ModificationDate ? "CreationDateTime" : "TrnDate") + @" BETWEEN :dateFrom AND :dateTo
AND ent.Origin IN (" + new ImportedOrigin().Id.ToStringInvariant() + ", " + new ManualCreatedOrigin().Id.ToStringInvariant() + @")
" + ")";

			var entries = "(" + @"
" + from + @"
WHERE
" + condition + @"
AND " + hasDate + @"
" + ")";
            
			// Entries within the window whose state is outside the Reconciled list.
			var nonReconciled = "(" + @"
" + from + @"
WHERE
" + condition + @"
AND " + hasDate + @"
AND ent.RecState NOT IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal() + @")
" + ")";

			// Joins each entry to its results through the mapping table; the three result-based
			// counts need it because IsManual and the process and rule filters live on recRes.
			var joins4Prcs = INNER_JOIN + " " + mapStatements.TableName + " ent2res ON ent2res." + tableInfo.PKName + " = ent." + tableInfo.PKName
				+ Environment.NewLine + INNER_JOIN + " " + RecResTable.TableName + " recRes on recRes." + RecResTable.PKName + " = ent2res." + RecResTable.PKName;

			// Fills Bnk_AutoReconciledCount with reconciled entries whose result has IsManual = 0;
			// recManualOnly fills the manual count with IsManual = 1.
			var recManual = "(" + @"
" + from + @"
" + joins4Prcs + @"
WHERE
" + condition + @"
" + whereProRule + @"
AND " + hasDate + @"
AND ent.RecState IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal() + @")
AND recRes.IsManual = 0
" + ")";

			var recManualOnly = "(" + @"
" + from + @"
" + joins4Prcs + @"
WHERE
" + condition + @"
AND " + hasDate + @"
" + whereProRule + @"
AND ent.RecState IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal() + @")
AND recRes.IsManual = 1
" + ")";

			// Proposals are entries in PreReconciled or PreCanceled state, regardless of IsManual.
			var onlyProposals = "(" + @"
" + from + @"
" + joins4Prcs + @"
WHERE
" + condition + @"
AND " + hasDate + @"
" + whereProRule + @"
AND ent.RecState IN (" + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreCanceled.ToStringEnumVal() + @")
" + ")";

			return new[]
			{
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_EntriesOnStartCount, accsOnStart),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_RecOnStartCount, recNotRec),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_NotRecOnStartCount, notRec),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_ImportedCount, imported),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_EntriesCount, entries),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_NonReconciledCount, nonReconciled),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_AutoReconciledCount, recManual),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_ManualReconciledCount, recManualOnly),
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_ProposalsCount, onlyProposals)
			};
		}

		/// <summary>
		/// For Process and Rule the key is a process or rule, so each subselect starts from the
		/// entry table and counts entries whose result carries d.Id. Only the entries,
		/// auto-reconciled and proposals columns are computed; the rest are fixed at (0).
		/// </summary>
		private FieldToSqlPair<RcnResultStatsDto>[] GetFieldsForRuleAndProcess(
			string mainId,
			bool forBnkEntry)
		{
			EntityMapMetaData entryTable;
			EntityMapMetaData accTable;
			string ids;
			if (forBnkEntry)
			{
				entryTable = BnkStTable;
				accTable = Rc2AccTable;
                // Limits counts to entries on any bank reconciliation account from the repository,
                // or on any GL one in the else branch; an empty list becomes -1 below.
                ids = GetJoinedIds<Account2Rec, long>();
			}
			else
			{
				entryTable = GlTable;
				accTable = Rc2AccGlTable;
                ids = GetJoinedIds<GlAccount2Rec, long>();
			}

			var mapStatements = entryTable.Relations["Results"].MetaData;

			var joinsForSubSelect = new HashSet<string>();

			// Runs on a fresh set so only the joins the filter needs are collected; the key check
			// on entries is off here.
			var filter = GetWhereForFilters(joinsForSubSelect, forBnkEntry, false);

			// champ already starts from ent and joins recRes itself, so these two joins would
			// repeat those aliases; the filter clauses on recRes and ent still resolve.
			joinsForSubSelect.Remove(JoinOnRuleOrProc);
			joinsForSubSelect.Remove(JoinOnBnkStat);

			var join = forBnkEntry ? "inner join  " + AccTable.TableName + " acc on acc." + AccTable.PKName + " = ent." + Rc2AccTable.PKName
				: "inner join  " + Rc2AccGlTable.TableName + " gla on gla." + Rc2AccGlTable.PKName + " = ent." + Rc2AccGlTable.PKName
					+ "\r\ninner join  " + AccTable.TableName + " acc on acc." + AccTable.PKName + " = gla." + Rc2AccTable.PKName;
			// The account join is dropped when no clause mentions acc and no remaining join builds
			// on it, e.g. with only a rule filter set.
			if (!filter.Contains(" acc.") && joinsForSubSelect.Count == 0)
			{
				join = "";
			}
            if (string.IsNullOrEmpty(ids))
            {
                ids = "-1";
            }

			// recRes.<mainId> = d.Id correlates with the outer row, where mainId is the process or
			// rule key column.
			var champ = @"
SELECT COUNT(ent." + entryTable.PKName + @")
FROM
" + entryTable.TableName + @" ent
" + join + @"
" + string.Join(Environment.NewLine, joinsForSubSelect) + @"
inner join  " + mapStatements.TableName + " ent2res ON ent2res." + entryTable.PKName + " = ent." + entryTable.PKName + @"
inner join  " + RecResTable.TableName + " recRes on recRes." + RecResTable.PKName + " = ent2res." + RecResTable.PKName + @"
WHERE
recRes." + mainId + " = d.Id" + @"
AND ent." + accTable.PKName + " in (" + ids + @")
AND ent." + GetDateProp(_filter.DateFilterType) + " BETWEEN :dateFrom AND :dateTo" + @"
" + filter;
                
            // Auto-reconciled adds a Reconciled state and IsManual = 0 to champ; proposals add the
            // PreCanceled or PreReconciled state.
            var sbDepEntry = new[]
			{
				new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_EntriesCount, "(" + champ + @")"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_AutoReconciledCount, "(" + champ + @"
AND ent.RecState IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal() + @")
AND recRes.IsManual = 0)"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_ProposalsCount, "(" + champ + @"
AND ent.RecState IN (" + ReconciledEntityState.PreCanceled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ")" + @")"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_EntriesOnStartCount, "(0)"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_RecOnStartCount, "(0)"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_NotRecOnStartCount, "(0)"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_ImportedCount, "(0)"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_NonReconciledCount, "(0)"),
                new FieldToSqlPair<RcnResultStatsDto>(t => t.Bnk_ManualReconciledCount, "(0)"),
            };
			return sbDepEntry;
		}

		/// <summary>
		/// Maps the filter's date type to the entry column compared with the window; any other
		/// value throws.
		/// </summary>
		private static string GetDateProp(RcnStatsDateFilterType type)
		{
			switch (type)
			{
				case RcnStatsDateFilterType.TrnDate:
					return "TrnDate";
				case RcnStatsDateFilterType.ModificationDate:
					return "ModificationDateTime";
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Comma-joins entity ids for an IN list, e.g. ids 4 and 9 give "4,9"; null or empty input
		/// gives an empty string.
		/// </summary>
		private static string JoinIds(IReadOnlyCollection<IEntity> entities)
		{
			return !entities.IsNullOrEmpty() ? string.Join(",", entities.Select(t => t.Id)) : string.Empty;
		}

		/// <summary>
		/// Resolves the entity's repository from the IoC container and joins every id it returns,
		/// unfiltered, into an IN list; an empty table gives an empty string, which the callers
		/// replace with -1.
		/// </summary>
		private static string GetJoinedIds<TEnt, TId>()
			where TEnt : Entity<TId>
			where TId : IEquatable<TId>
		{
            var repo = IocContainer.Get<IRepository<TEnt, TId>>();

			return string.Join(",", repo.Queryable.Select(t => t.Id));
		}

		/// <summary>
		/// Converts the filter's date text with FilterParameterConverter; blank or missing text
		/// falls back to DateTimeHelper.UtcNow, so an open end of the window becomes the current
		/// moment.
		/// </summary>
		private static DateTime GetDateTime(string dateTime)
		{
			if (!string.IsNullOrWhiteSpace(dateTime))
			{
				var paramConverter = new FilterParameterConverter(typeof(DateTime));
				return (DateTime)paramConverter.ConvertValue(dateTime, null);
			}

			return DateTimeHelper.UtcNow;
		}
    }
}
