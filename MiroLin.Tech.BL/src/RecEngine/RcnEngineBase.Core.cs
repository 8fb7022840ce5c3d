/*
 * Runs reconciliation processes as SQL over temp tables. Execute saves a new OperationRegistry
 * run, then runs each process of the parameters in order; RunProcess merges the parameters and
 * runs the process's rules in order; RunRule turns the rule's elements into SQL and builds the
 * side and compared tables. The engine keeps its state in fields between calls: the log, the
 * current run, per-process and per-rule flags, and _cmprHelper. _cmprHelper carries the results
 * table name from rule to rule, so the results of all rules of a process gather in one place. The
 * virtual members at the end let the engines of the modules add criteria, groupings and generation
 * without changing this flow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// The run itself: per process and rule, both sides are filtered into temp tables, optionally
    /// grouped, joined on the comparisons into the compared table, and collected in #res, #res_e1
    /// and #res_e2; FinalStoreResults then writes them to the result tables.
    /// </summary>
    public partial class RcnEngineBase<TEnt1, TId1, TEnt2, TId2, TProcess, TProc2Rule, TProcessPrms, TProcess2Params, TRule, TPrm, TRes, TEnt1Link, TEnt2Link, TStatistics, TAccount, TElement>
    {
        private const string FINAL_INSERT_FIELDS_PATERN = "{InsertFieldsList}";
        private const string FINAL_INSERT_VALUES_PATERN = "{SelectFieldsList}";
        private const string FINAL_INSERT_RECDATE_PATERN = "{ReconciliationDate}";
        /// <summary>
        /// Matches one brace token that has no nested braces: in "{a{b}}" only "{b}" matches.
        /// </summary>
        private static readonly Regex _paramsRegex = new Regex(@"\{[^{}]+\}");

        /// <summary>
        /// The mapping metadata of both sides, the result and the two link types is read once per
        /// engine instance; its table and key names are spliced into the generated SQL.
        /// </summary>
        private readonly EntityMapMetaData _ent1MD = EntityMetaDataManager.EntityMetaData(typeof(TEnt1));
        private readonly EntityMapMetaData _ent2MD = EntityMetaDataManager.EntityMetaData(typeof(TEnt2));
        private readonly EntityMapMetaData _resultEntMD = EntityMetaDataManager.EntityMetaData(typeof(TRes));
        private readonly EntityMapMetaData _resultLnk2Ent1MD = EntityMetaDataManager.EntityMetaData(typeof(TEnt1Link));
        private readonly EntityMapMetaData _resultLnk2Ent2MD = EntityMetaDataManager.EntityMetaData(typeof(TEnt2Link));
        /// <summary>
        /// Cleared at the start of each Execute and returned by it, so one log covers one run.
        /// </summary>
        private readonly StringBuilder _log = new StringBuilder();
        private readonly Stopwatch _ruleWatch = new Stopwatch();
        /// <summary>
        /// Replaced per process and again per rule. The rule's new helper copies
        /// CurrentResultsTableName, so later rules add to the same results tables.
        /// </summary>
        private CmprHelper _cmprHelper = new CmprHelper();
        /// <summary>
        /// Set by Execute; RunRule passes its Id to DoGeneration.
        /// </summary>
        private OperationRegistry _currRun;
        private EntityWithExtenders<User, int> _currentUser;
        private RuleType _currRuleType;
        private IDictionary<string, string> _ruleActualParams;
        /// <summary>
        /// "1" for the two cancellation rule types and "0" otherwise, reset by every rule.
        /// </summary>
        private string _isCancelationValue = "0";
        /// <summary>
        /// Reset to 0 per process and raised by the compared row count of each rule, so result IDs
        /// stay unique within a process. For example, a first rule with 5 rows gives IDs 1 to 5,
        /// and the next rule's rows start at 6.
        /// </summary>
        private long _resIdOffset;
        /// <summary>
        /// _handleEntryByOneRule, _emptyStringsEqual and _anyAnalyze come from the process;
        /// _analyzePrereconciled and _firstMatchReconciled are set for each rule.
        /// </summary>
        private bool _handleEntryByOneRule, _emptyStringsEqual, _analyzePrereconciled, _anyAnalyze, _firstMatchReconciled;

        protected TempTablesManager TmpTHelper { get; } = new TempTablesManager();
        protected IModelHelper ModelHelper => IocContainer.Get<IModelHelper>();
        /// <summary>
        /// Replaced at the start of each process, so each process has its own table of propositions
        /// to delete.
        /// </summary>
        protected PrerecTableHelper AnalyzePrerecTableHelper { get; private set; } = new PrerecTableHelper();
        protected FirstMatchHelper FirstMatchHlpr { get; } = new FirstMatchHelper();
        /// <summary>
        /// Replaced after every rule, so a generation rule's tables never carry over to the next
        /// rule.
        /// </summary>
        protected GenerationModeHelper GenerationModeHlpr { get; private set; } = new GenerationModeHelper();

        public Type ResultType => typeof(TRes);

        /// <summary>
        /// Runs every process of the parameters, in order, for the account given as "Acc" in
        /// overridePrms, as one new run of the job. Returns the run's log.
        /// </summary>
        public string Execute(TProcessPrms processParams, HeavyJob job, IDictionary<string, string> overridePrms,
            IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> descriptionDict)
        {
            if (processParams == null) throw new ArgumentNullException(nameof(processParams));
            _log.Clear();
            _currentUser = IocContainer.Get<IUserSession>().CurrentUser;
            // A copy, so adding ReconDate leaves the caller's dictionary as it was; a null
            // overridePrms counts as empty.
            var prms = new Dictionary<string, string>(overridePrms ?? new Dictionary<string, string>());
            // accId stays null when no "Acc" was given; UseSetup receives it as it is.
            prms.TryGetValue("Acc", out var accId);
            // Replaces any ReconDate the caller passed. It is the formula text when one is set,
            // otherwise today's date as a fixed date.
            prms["ReconDate"] = processParams.UseReconciliationDateFormula()
                ? processParams.ReconciliationDateFormula : MiroLin.BL.SlidingDate.SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcToday);
            var runRepo = IocContainer.Get<IRepository<OperationRegistry, long>>();
            _currRun = new OperationRegistry { Job = job, Activity = processParams.Description, RunDate = DateTimeHelper.UtcToday };
            // Saved before any process runs, so the run has an Id that the rules can reference.
            runRepo.Update(_currRun);
            foreach (var p2p in processParams.Processes.OrderBy(p => p.Order))
                RunProcess(p2p.Process, prms, accId);
            // The end time is stamped before OnProcessEnd, so the hook sees the finished run. The
            // run that UpdateOperationResults returns is what gets saved.
            _currRun.EndDateTime = DateTimeHelper.UtcNow;
            OnProcessEnd(_currRun);
            runRepo.Update(UpdateOperationResults(_currRun, accId, descriptionDict));
            return _log.ToString();
        }

        private void RunProcess(TProcess process, IDictionary<string, string> prms, string accId)
        {
            LogAdd("Process " + process.Code);
            // The process options apply to every rule, except the two that RunRule may override
            // per rule.
            _handleEntryByOneRule = process.HandleEntryByOneRule;
            _emptyStringsEqual = process.IsEmptyStringsEqual;
            // True if the process, or any of its rules (excluded ones too), asks to analyze
            // prereconciled records.
            _anyAnalyze = process.AnalyzePrereconciled || process.Rules.Any(r => r.AnalyzePrereconciled == true);
            // Each process starts with the results name "res" and fresh helper state.
            _cmprHelper = new CmprHelper { CurrentResultsTableName = "res" };
            _resIdOffset = 0;
            AnalyzePrerecTableHelper = new PrerecTableHelper();
            // Precedence: the process's own values first, then the run's values over them. For
            // example, a process with Acc=A run with Acc=B uses B.
            var procPrms = new Dictionary<string, string>(process.ActualParamValues);
            foreach (var p in prms) procPrms[p.Key] = p.Value;
            // Excluded rules are dropped and the rest are sorted by Order before the UseSetup hook
            // sees them.
            foreach (var p2r in UseSetup(process.Rules.Where(r => !r.ExcludeFromProcess).OrderBy(r => r.Order).ToList(), accId))
                RunRule(p2r, process, procPrms);
            // Results are written once per process, after all its rules, and only when the results
            // name kept in _cmprHelper is a temp table.
            if (TempTablesManager.IsTempTable(_cmprHelper.CurrentResultsTableName))
                LogAdd(FinalStoreResults(_cmprHelper.CurrentResultsTableName, procPrms, process));
        }

        private void RunRule(TProc2Rule p2r, TProcess process, IDictionary<string, string> procPrms)
        {
            var rule = (IRcnRule)p2r.Rule;
            _ruleWatch.Restart();
            _currRuleType = rule.RuleType;
            // A rule's own setting wins; null falls back to the process's.
            _analyzePrereconciled = p2r.AnalyzePrereconciled ?? process.AnalyzePrereconciled;
            _firstMatchReconciled = p2r.IsFirstMatchReconciled ?? process.IsFirstMatchReconciled;
            var cancel = _currRuleType == RuleType.Ent1Cancellation || _currRuleType == RuleType.Ent2Cancellation;
            _isCancelationValue = cancel ? "1" : "0";
            // The rule's own values override the process parameters.
            _ruleActualParams = new Dictionary<string, string>(procPrms);
            foreach (var p in p2r.ActualParamValues) _ruleActualParams[p.Key] = p.Value;
            // A calculated parameter is computed only when no value was given, and it sees the
            // values gathered so far, including those computed before it.
            foreach (var prm in p2r.Rule.Params.Where(p => p.IsCalculated && !_ruleActualParams.ContainsKey(p.Code)))
                _ruleActualParams[prm.Code] = prm.CalculateParamValue(prm, _ruleActualParams, procPrms, p2r.Id);
            LogAdd("Rule " + p2r.Rule.Code);

            // h and _cmprHelper are the same object, because CmprColumn and the grouping and link
            // steps read _cmprHelper.
            var h = _cmprHelper = new CmprHelper { CurrentResultsTableName = _cmprHelper.CurrentResultsTableName };
            // "f1" and "f2" are the names given for the two sides' filtered tables.
            InitSide(h.Ent1Helper, typeof(TEnt1), _ent1MD, typeof(TEnt1Link), "f1");
            InitSide(h.Ent2Helper, typeof(TEnt2), _ent2MD, typeof(TEnt2Link), "f2");
            try
            {
                // Criteria are prepared first because filters, sortings, groupings and comparisons
                // refer to them by name. The hook's additional criteria come after the rule's own.
                foreach (var c in rule.Criterias)
                    PrepareCriteria(new CriteriaDescr { Cri = c }, c.IsEnt1 ? h.Ent1Helper : h.Ent2Helper);
                SetupAdditionalCriterias(p2r, h.Ent1Helper, true);
                SetupAdditionalCriterias(p2r, h.Ent2Helper, false);
                foreach (var f in rule.Filters)
                    PrepareFilter(f, f.IsEnt1 ? h.Ent1Helper : h.Ent2Helper);
                foreach (var s in rule.Sortings)
                {
                    var sh = s.IsEnt1 ? h.Ent1Helper : h.Ent2Helper;
                    // A name in a sorting script resolves to a criterion's SQL or, failing that,
                    // to an access path.
                    sh.Sortings[s] = PrepareCriteriaBasedScript(s.Script, n => CriteriaSql(sh, n));
                }

                // The Ent1 side is filtered first. A generation rule uses only that side and
                // returns before Ent2 is filtered; the finally block still runs.
                LogAdd("Selected [ " + FilterData(h.Ent1Helper, _handleEntryByOneRule, _currRuleType, true).ToStringInvariant() + " ]");
                if (_currRuleType == RuleType.Generation)
                {
                    DoGeneration(p2r, rule.Ent1GroupingType, p2r.Rule.Id, process.Id, _currRun.Id, _ruleActualParams,
                        h.Ent1Helper.FilteredTableName, h.Ent1Helper);
                    return;
                }
                LogAdd("Selected [ " + FilterData(h.Ent2Helper, _handleEntryByOneRule, _currRuleType, false).ToStringInvariant() + " ]");

                // Comparisons and calculations may name only criteria; any other name throws in
                // CmprColumn and aborts the rule.
                foreach (var c in rule.Compars)
                    h.Compars[c] = PrepareCriteriaBasedScript(c.Script, CmprColumn);
                foreach (var c in rule.ComparCalculations)
                    h.ComparCalcss[c] = PrepareCriteriaBasedScript(c.Script, CmprColumn);
                // A side whose grouping type is One keeps one record per key; any other type is
                // grouped.
                var k1 = GroupSide(p2r, h.Ent1Helper, _ent1MD, rule.Ent1GroupingType != RcnRuleGroupingType.One, true);
                var k2 = GroupSide(p2r, h.Ent2Helper, _ent2MD, rule.Ent2GroupingType != RcnRuleGroupingType.One, false);
                // Four cases: cancellation or reconciliation, each as a proposition when the
                // process sets ProposalInsteadReconciliation.
                var restp = (byte)(cancel
                    ? (process.ProposalInsteadReconciliation ? RcnType.CancellProposition : RcnType.Cancellation)
                    : (process.ProposalInsteadReconciliation ? RcnType.ReconProposition : RcnType.Reconciliation));
                // Sortings order the results of ungrouped sides; a grouped side has no record to sort.
                var order = string.Concat(new[] { h.Ent1Helper, h.Ent2Helper }.Where(x => x.GroupedTableName == null).SelectMany(x => x.Sortings.Keys
                    .Select(s => x.FilteredTableName + "." + s.Name + (s.Direction == OrderBy.Descending ? " DESC, " : ", "))));
                // Rows are numbered by the sort columns, then K1 and K2, and the numbers are
                // shifted by _resIdOffset. Without comparisons the join condition is "1 = 1",
                // which pairs every Ent1 row with every Ent2 row.
                var sql = Filtered2GroupedTableName(
                    "SELECT ROW_NUMBER() OVER (ORDER BY " + order + k1 + ", " + k2 + ") + " + _resIdOffset.ToStringInvariant() +
                    " AS ID, " + restp.ToStringInvariant() + " AS RESTP, " + k1 + " AS K1, " + k2 + " AS K2" +
                    string.Concat(h.ComparCalcss.Select(c => ", " + c.Value + " AS " + c.Key.Name)) +
                    " FROM " + h.Ent1Helper.FilteredTableName + " JOIN " + h.Ent2Helper.FilteredTableName + " ON " +
                    (h.Compars.Count == 0 ? "1 = 1" : string.Join(" AND ", h.Compars.Values.Select(v => "(" + v + ")"))));
                var cmp = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(sql, "cmp", true);
                h.ComparedTableName = cmp.TableName;
                // The next rule of the process numbers its rows after these.
                _resIdOffset += cmp.RecordsAffected;
                LogAdd("Compared [ " + cmp.RecordsAffected.ToStringInvariant() + " ]");
                // E1IdsTableName and E2IdsTableName are set only by GroupSide, so an ungrouped
                // side passes null and is linked by its entity key.
                StoreLinks(h.Ent1Helper, h.E1IdsTableName, _ent1MD, "1");
                StoreLinks(h.Ent2Helper, h.E2IdsTableName, _ent2MD, "2");
                SaveCurrentResults(p2r.Rule, process);
            }
            finally
            {
                // Runs on success, on an exception and after generation's early return. The
                // results tables are not in this list, so they stay for later rules and
                // FinalStoreResults.
                foreach (var t in new[] { h.Ent1Helper.FilteredTableName, h.Ent2Helper.FilteredTableName, h.Ent1Helper.GroupedTableName,
                                          h.Ent2Helper.GroupedTableName, h.E1IdsTableName, h.E2IdsTableName, h.ComparedTableName,
                                          GenerationModeHlpr.GenerationFlowTableName, GenerationModeHlpr.GroupNumTableName, GenerationModeHlpr.FlowCodeIdTableName })
                    TmpTHelper.DropTempTable(t, true);
                GenerationModeHlpr = new GenerationModeHelper();
            }
        }

        /// <summary>
        /// Points a side at its entity's table and key and at the link type its results are stored
        /// in.
        /// </summary>
        private static void InitSide(RecHelper helper, Type entType, EntityMapMetaData md, Type linkType, string tableName)
        {
            helper.PathDescr.EntType = entType;
            helper.PathDescr.TableName = md.TableName;
            helper.PathDescr.PKName = md.PKName;
            helper.LinkStorageType = linkType;
            helper.FilteredTableName = tableName;
        }

        /// <summary>
        /// Without grouping, the side's key is its entity id. With grouping, records with equal
        /// grouping keys (the side's Grouping elements, "*" adding none, and SelectFieldsToGroup)
        /// form one group: the members table gets GRP, and the grouped table one row per GRP,
        /// with each criterion under its aggregate function (MIN where it has none). Returns the
        /// key column the comparison joins on.
        /// </summary>
        private string GroupSide(TProc2Rule p2r, RecHelper helper, EntityMapMetaData md, bool grouped, bool isEnt1)
        {
            if (!grouped)
                return helper.FilteredTableName + "." + helper.PathDescr.PKName;
            var num = isEnt1 ? "1" : "2";
            // "*" adds no key. The other grouping scripts keep criterion names as they are, so
            // they name columns of the filtered table.
            var keys = SetupAdditionalGroupings(((IRcnRule)p2r.Rule).Grouping.Where(g => g.IsEnt1 == isEnt1).ToList(), p2r, helper, isEnt1)
                .Where(g => g.Script != "*").Select(g => PrepareCriteriaBasedScript(g.Script, n => n)).ToList();
            var extra = SelectFieldsToGroup(p2r.Rule, md, helper);
            // A module may add one more key expression through SelectFieldsToGroup.
            if (!string.IsNullOrEmpty(extra)) keys.Add(extra);
            // DENSE_RANK gives equal keys the same GRP, starting at 1. Key values A, B, A give GRP
            // 1, 2, 1. With no keys, ORDER BY (SELECT NULL) puts every row into GRP 1.
            var members = TmpTHelper.CreateOrInsertTmpTableFromSelectEx("SELECT DENSE_RANK() OVER (ORDER BY " +
                (keys.Count == 0 ? "(SELECT NULL)" : string.Join(", ", keys)) + ") AS GRP, " + helper.FilteredTableName + ".* FROM " + helper.FilteredTableName,
                "gm" + num, true).TableName;
            // StoreLinks reads this members table to expand each group back into its records.
            if (isEnt1) _cmprHelper.E1IdsTableName = members; else _cmprHelper.E2IdsTableName = members;
            // Each criterion is aggregated by its own function, or by MIN when it has none;
            // CURSTATE is always taken as MIN.
            var cols = helper.Criterias.Select(c => ", " + (helper.GetAggregateFunc(c.Value).Length == 0 ? "MIN" : helper.GetAggregateFunc(c.Value)) +
                                                    "(" + c.Key.Cri.Name + ") AS " + c.Key.Cri.Name);
            helper.GroupedTableName = TmpTHelper.CreateOrInsertTmpTableFromSelectEx("SELECT GRP" + string.Concat(cols) +
                ", MIN(CURSTATE) AS CURSTATE FROM " + members + " GROUP BY GRP", "g" + num, true).TableName;
            return helper.FilteredTableName + ".GRP";
        }

        /// <summary>
        /// Adds the side's records of the compared rows to #res_e1/#res_e2. A record that now
        /// stands in more than one result gets NEWSTATE 2, which makes those results propositions
        /// in GetFinalStoreSqls.
        /// </summary>
        private void StoreLinks(RecHelper helper, string membersTable, EntityMapMetaData md, string num)
        {
            // Grouped sides join the members by GRP, so one compared row yields a link for each
            // member. Ungrouped sides join by the entity key.
            var join = membersTable != null
                ? " JOIN " + membersTable + " F ON F.GRP = C.K" + num
                : " JOIN " + helper.FilteredTableName + " F ON F." + md.PKName + " = C.K" + num;
            // Named after the results table plus "_e1" or "_e2". Each new link starts with
            // NEWSTATE 1.
            var tbl = TmpTHelper.CreateOrInsertTmpTableFromSelectEx("SELECT C.ID, F." + md.PKName + " AS E" + num +
                "_ID, F.CURSTATE, 1 AS NEWSTATE FROM " + _cmprHelper.ComparedTableName + " C" + join,
                _cmprHelper.CurrentResultsTableName + "_e" + num, true).TableName;
            // Counts cover every row in the table, including those of earlier rules in the
            // process. An id in two rows marks both rows 2. The hook's condition is appended right
            // after the subquery, so a non-empty value must begin with its own connective.
            ModelHelper.ExecuteSQL("UPDATE " + tbl + " SET NEWSTATE = 2 WHERE E" + num + "_ID IN (SELECT E" + num + "_ID FROM " + tbl +
                " GROUP BY E" + num + "_ID HAVING COUNT(*) > 1)" + ExludeFromDuplicateCheckSQLCondition(_currRuleType, md.TableName, tbl + ".E" + num + "_ID"), true);
        }

        /// <summary>A criterion named in a comparison, as the column of its side's filtered table.</summary>
        private string CmprColumn(string name)
        {
            // Ent1 is checked first, so a name that exists on both sides resolves to Ent1's
            // column.
            foreach (var helper in new[] { _cmprHelper.Ent1Helper, _cmprHelper.Ent2Helper })
                if (helper.Criterias.Keys.Any(c => c.Cri.Name == name))
                    return helper.FilteredTableName + "." + name;
            throw new BLException("Unknown criteria: " + name);
        }

        private string CriteriaSql(RecHelper helper, string name)
        {
            var cri = helper.Criterias.Keys.FirstOrDefault(c => c.Cri.Name == name);
            // Only criteria prepared before this call are found; any other name is treated as an
            // access path. A criterion can therefore use an earlier criterion of its side, with
            // its aggregate function removed.
            return cri != null ? "(" + helper.RemoveAggregateFunc(helper.Criterias[cri]) + ")" : PrepareAccessPath(name, helper);
        }

        /// <summary>
        /// Turns the criterion's script into SQL over the side's tables: each {ClassId#Path}
        /// becomes a column of the joined path, {@Param} the parameter value, and an advanced
        /// script is cast to its declared type.
        /// </summary>
        protected void PrepareCriteria(CriteriaDescr descr, RecHelper helper)
        {
            if (descr == null) throw new ArgumentNullException(nameof(descr));
            if (helper == null) throw new ArgumentNullException(nameof(helper));
            var script = descr.Cri.IsAdvanced ? PrepareAdvancedCriteriaScript(descr.Cri.Script) : descr.Cri.Script;
            // Each call uses a new CriteriaDescr as its key, so two criteria with the same name
            // stay separate entries.
            helper.Criterias[descr] = PrepareCriteriaBasedScript(script, n => CriteriaSql(helper, n));
        }

        private string PrepareAccessPath(string accessPath, RecHelper helper)
        {
            // The first element is the class id. For example, "Id#Prop.Sub" splits into Id, Prop
            // and Sub.
            var pathElmts = accessPath.Split('#', '.');
            var type = ClassesByIdRegistry.GetTypeById(pathElmts[0]) ?? throw new BLException("Unknown criteria or path: " + accessPath);
            // By default GetSepaType is null, and type can't be null here, so the Sepa branch runs
            // only in engines that override it.
            if (type == GetSepaType())
                return PrepareAccessPathSepa(pathElmts, helper.PathDescr, type);
            return typeof(IEntityUDFBase).IsAssignableFrom(type)
                ? PrepareAccessPathUdf(pathElmts, helper.PathDescr, type)
                : PrepareAccessPathRegular(accessPath, pathElmts, helper.PathDescr);
        }

        private static void CombineFrom(EntPathDescr pathDescr, StringBuilder sb)
        {
            // The base table and its alias are written only on the first call; recursive calls
            // append joins only.
            if (sb.Length == 0)
                sb.Append(pathDescr.TableName).Append(' ').Append(pathDescr.Aliace);
            foreach (var linked in pathDescr.LinkedEntitiesDescrs.Values)
            {
                // Depth first: each linked table's join is followed at once by the joins of the
                // tables linked to it.
                sb.Append(linked.JoinType == JoinType.Left ? " LEFT JOIN " : " INNER JOIN ").Append(linked.TableName).Append(' ')
                  .Append(linked.Aliace).Append(" ON ").Append(linked.JoinStatement);
                CombineFrom(linked, sb);
            }
        }

        protected static void AddSeparator(ref StringBuilder sb, string separator)
        {
            if (sb == null) throw new ArgumentNullException(nameof(sb));
            // Nothing goes before the first item. For example, "A" plus "AND" gives "A AND ",
            // ready for the next condition.
            if (sb.Length > 0)
                sb.Append(separator).Append(' ');
        }

        /// <summary>Records still under a four-eyes review of their creation are not reconciled.</summary>
        private string AppendXeyePolicyFilters(string aliace)
        {
            // Any alias other than Ent1's is taken as the Ent2 side.
            var entType = aliace == _cmprHelper.Ent1Helper.PathDescr.Aliace ? typeof(TEnt1) : typeof(TEnt2);
            // Entities without four-eyes review get "1 = 1", so a caller can always join the
            // result with AND.
            return typeof(IEntityWithXEye).IsAssignableFrom(entType)
                ? aliace + ".XEYESTATE NOT IN (" + XEyeState.InProcess.ToStringEnumVal() + ", " + XEyeState.CreateRejected.ToStringEnumVal() + ")"
                : "1 = 1";
        }

        /// <summary>
        /// Saves a new audit revision and puts its number into #revData, where the audit inserts
        /// read it.
        /// </summary>
        private void CreateRevision()
        {
            var ses = IocContainer.Get<ISessionHelper>();
            var rev = new RevisionDataDef { RevisionDateTime = DateTimeHelper.UtcNow };
            ses.Save(rev);
            // The flush makes the revision's Id available before it is written into #revData.
            ses.Flush();
            // A command with parameters runs in a scope of its own, so the table is created outside it.
            ModelHelper.ExecuteSQL("IF OBJECT_ID('tempdb..#revData') IS NOT NULL DROP TABLE #revData; CREATE TABLE #revData (REVNUM INT)", true);
            // The table is recreated on every call, so it holds only the latest revision number.
            var cmd = ses.CreateCommand("INSERT INTO #revData (REVNUM) VALUES (&@rev TYPE INT@&)");
            cmd.SetParameterValue("rev", rev.Id);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Propositions that hold records of the current results are deleted; records left in no
        /// other result go back to not reconciled. stateUpdSql runs first.
        /// </summary>
        protected virtual IEnumerable<string> DeletePrerec(string stateUpdSql, string currentResultsTableName)
        {
            var res = _resultEntMD;
            var sides = new[] { (_resultLnk2Ent1MD, _ent1MD, "1"), (_resultLnk2Ent2MD, _ent2MD, "2") };
            // Finds every proposition result that links to a record of the current results on
            // either side; UNION removes ids found on both sides. The table is created when this
            // method is called, while the returned statements run later.
            var del = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(string.Join(" UNION ", sides.Select(s =>
                "SELECT L." + res.PKName + " FROM " + s.Item1.TableName + " L JOIN " + res.TableName + " R ON R." + res.PKName + " = L." + res.PKName +
                " WHERE R.RESTP IN (" + ((byte)RcnType.ReconProposition).ToStringInvariant() + ", " + ((byte)RcnType.CancellProposition).ToStringInvariant() +
                ") AND L." + s.Item2.PKName + " IN (SELECT E" + s.Item3 + "_ID FROM " + currentResultsTableName + "_e" + s.Item3 + ")")),
                AnalyzePrerecTableHelper.PrerecToDelTableName, true);
            AnalyzePrerecTableHelper.PrerecToDelTableName = del.TableName;
            LogAdd("Propositions to delete [ " + del.RecordsAffected.ToStringInvariant() + " ]");
            var inDel = " IN (SELECT " + res.PKName + " FROM " + del.TableName + ")";
            // The order matters: the state resets read the link tables, so they come before the
            // link deletes, and the results go last. A record linked to deleted proposition 10 and
            // also to kept result 11 keeps its state.
            return new[] { stateUpdSql }
                .Concat(sides.Select(s => "UPDATE " + s.Item2.TableName + " SET VER = VER + 1, MODIFICATIONDATETIME = GETUTCDATE(), RECSTATE = " + ReconciledEntityState.NotReconciled.ToStringEnumVal() +
                    " WHERE " + s.Item2.PKName + " IN (SELECT " + s.Item2.PKName + " FROM " + s.Item1.TableName + " WHERE " + res.PKName + inDel + ")" +
                    " AND " + s.Item2.PKName + " NOT IN (SELECT " + s.Item2.PKName + " FROM " + s.Item1.TableName + " WHERE " + res.PKName + " NOT" + inDel + ")"))
                .Concat(sides.Select(s => "DELETE FROM " + s.Item1.TableName + " WHERE " + res.PKName + inDel))
                .Concat(new[] { "DELETE FROM " + res.TableName + " WHERE " + res.PKName + inDel }).ToList();
        }

        protected void LogAdd(string message)
        {
            _log.AppendLine(message);
        }

        #region Hooks for the engines of the modules
        /// <summary>
        /// By default the rules pass through unchanged; a module may filter or reorder them for the
        /// account.
        /// </summary>
        protected virtual IReadOnlyCollection<TProc2Rule> UseSetup(IReadOnlyCollection<TProc2Rule> rules, string accId) => rules;

        /// <summary>
        /// Called for each side after the rule's own criteria, so added criteria can use them.
        /// </summary>
        protected virtual void SetupAdditionalCriterias(TProc2Rule p2rule, RecHelper helper, bool isEnt)
        {
        }

        protected virtual Type GetSepaType() => null;

        protected virtual IList<Grouping> SetupAdditionalGroupings(IList<Grouping> groupings, TProc2Rule p2rule, RecHelper recHelper = null, bool isEnt1 = false)
            => groupings;

        protected virtual string SelectFieldsToGroup(TRule rule, EntityMapMetaData eMd, RecHelper helper) => string.Empty;

        protected virtual string AppendFiltersBasedOnGlobalSettings(bool isEnt1, string aliace) => string.Empty;

        protected virtual string ExludeFromDuplicateCheckSQLCondition(RuleType ruleTp, string tableName, string idToCheck) => string.Empty;

        /// <summary>
        /// By default a generation rule fails with this exception; RunRule's finally block still
        /// drops its tables.
        /// </summary>
        protected virtual void DoGeneration(TProc2Rule proc2rule, RcnRuleGroupingType groupingType, long ruleId, long procId, long currRunID,
            IDictionary<string, string> overridePrms, string e1TableName, RecHelper rec1Helper)
        {
            throw new NotSupportedException("Generation rules are not supported by " + GetType().Name);
        }

        /// <summary>
        /// By default adds no statements.
        /// </summary>
        protected virtual IEnumerable<string> EditEnt2ByCopyScheme(IEnumerable<TProc2Rule> rules, string pE1IdsTableName, string pE2IdsTableName,
            string currentResultTableName) => Enumerable.Empty<string>();

        protected virtual IEnumerable<string> UpdateEntity2(string currentResultTableName, EntityMapMetaData e2Md, IDictionary<string, string> prms)
            => Enumerable.Empty<string>();

        /// <summary>
        /// Called once per Execute, after all processes, with EndDateTime already set and before
        /// the run is saved again.
        /// </summary>
        protected virtual void OnProcessEnd(OperationRegistry run)
        {
        }
        #endregion
    }
}
