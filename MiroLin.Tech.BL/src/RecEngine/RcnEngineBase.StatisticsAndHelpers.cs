/*
 * Builds and runs the SQL that updates per-run statistics for a reconciliation engine, and holds
 * the helper types that carry table names and SQL fragments between steps.
 * UpdateStatisticsCounters reads the engine state _currRuleType, _currRun, _currentUser and
 * _ruleActualParams, runs balance and statistics SQL from the overridable hooks above it, and then
 * reads totals back through GetStatResults. Filtered2GroupedTableName and IsNullExpressionByType
 * depend on the table names in _cmprHelper, so those names must be set before either is called.
 * The nested classes keep per-entity criteria, filters, sortings and default work-table names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using EagerLoadingMode = MiroLin.BL.EagerLoadingMode;
 
namespace MiroLin.Tech.BL.RecEngine
{
    public partial class RcnEngineBase<TEnt1, TId1, TEnt2, TId2, TProcess, TProc2Rule, TProcessPrms,
                        TProcess2Params, TRule, TPrm, TRes, TEnt1Link, TEnt2Link, TStatistics, TAccount, TElement> : RcnEngineBaseNS, IRcnEngine<TProcessPrms>
        where TEnt1 : EntityVersioned<TId1>
        where TId1 : IEquatable<TId1>
        where TEnt2 : EntityVersioned<TId2>
        where TId2 : IEquatable<TId2>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule>, new()
        where TProcessPrms : RcnProcessParamsBase<TProcessPrms, TProcess2Params, TProcess, TRule, TProc2Rule, TAccount>
        where TProcess2Params : RcnProc2ParamsBase<TProcess, TProcessPrms>
        where TRule : RcnRuleBaseA<TRule, TPrm>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TStatistics : RcnEngineStatisticsBase<TProcess, TRule>, new()
        where TAccount : Entity<long>
        where TElement: RcnRuleElementBase<TRule>
    {
        #region Some metods that user should override
        /// <summary>
        /// Removes the two final-insert placeholder markers so the SQL runs without extra fields or
        /// values. The default ignores prms and ruleType, and an override can put real columns in
        /// place of the markers. A null sql throws ArgumentNullException.
        /// </summary>
        protected virtual string TuneInsertMainResultSql(string sql, Dictionary<string, string> prms, RuleType ruleType)
        {
            if (sql == null) 
                throw new ArgumentNullException("sql");
                            
            //Replace Fake Final Fields
            return sql.Replace(FINAL_INSERT_FIELDS_PATERN, "").Replace(FINAL_INSERT_VALUES_PATERN, "");
        }

        /// <summary>
        /// The default returns an empty string, and UpdateStatisticsCounters treats an empty result
        /// as "nothing to execute" for the first entity's balance.
        /// </summary>
        protected virtual string GetSqlBalanceForEnt1(string currentResultTableName, EntityWithExtenders<User, int> currentUser, string accTableName, IDictionary<string, string> ruleActualParams)
        {
            return string.Empty;
        }
        
        /// <summary>
        /// As for the first entity: an empty result means no balance SQL runs for the second
        /// entity.
        /// </summary>
        protected virtual string GetSqlBalanceForEnt2(string currentResultsTableName, EntityWithExtenders<User, int> currentUser)
        {
            return string.Empty;
        }

        /// <summary>
        /// On the Reconciliation and Generation paths, accMetaData.TableName is read, so
        /// GetAccountMetadata must return non-null there. Whichever branch runs, the text returned
        /// comes from GetStatResults for the current run.
        /// </summary>
        protected virtual string UpdateStatisticsCounters(string currentResultsTableName)
        {
            var statsMetaData = EntityMetaDataManager.EntityMetaData(typeof(TStatistics));
            var accMetaData = GetAccountMetadata();
            var statRepo = IocContainer.Get<IRcnEngineStatisticsBaseRepository<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatistics, TProcess, TRule>>();
            string updateStatSql;
            // The order is fixed: the first entity's balance SQL, then the second entity's balance
            // SQL, then the statistics update. The statistics text is built before the balances
            // run but executed after them.
            if (_currRuleType == RuleType.Reconciliation || _currRuleType == RuleType.Generation)
            {
                updateStatSql = GetStatSql(statsMetaData.TableName, currentResultsTableName, _currRun.Id);
                string sqlForEnt1Balance = GetSqlBalanceForEnt1(currentResultsTableName, _currentUser, accMetaData.TableName, _ruleActualParams);
                string sqlForEnt2Balance = GetSqlBalanceForEnt2(currentResultsTableName, _currentUser);
                if (!string.IsNullOrEmpty(sqlForEnt1Balance))
                    ModelHelper.ExecuteSQL(sqlForEnt1Balance, true);
                if (!string.IsNullOrEmpty(sqlForEnt2Balance))
                    ModelHelper.ExecuteSQL(sqlForEnt2Balance, true);
                ModelHelper.ExecuteSQL(updateStatSql, true);
            }
            else
            {
                // For other rule types the counters are filled inline. Results whose RESTP equals
                // the Reconciliation code go to the CNCL columns, and those with the Generation
                // code go to the PRECNCL columns. Entity counts add rows from the _e1 and _e2 link
                // tables. Pre-counts only include links with CURSTATE 1 and NEWSTATE 1 or 2.
                // Argument {5} is "1" when the rule type is default(RuleType), giving for example
                // CNCL1RESULTS, and "2" otherwise. Only statistics rows of the current run whose
                // rule appears in the results table are updated.
                updateStatSql = string.Format(Cult.Inv(), @"/*-NO_IN_REPLACE-*/
UPDATE {0}
SET CNCL{5}RESULTS = (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2}),
    CNCLENT{5} = (SELECT COUNT(*) FROM {1}, {1}_e1 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2} AND {1}.ID = {1}_e1.ID) +
               (SELECT COUNT(*) FROM {1}, {1}_e2 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2} AND {1}.ID = {1}_e2.ID),
    PRECNCL{5}RESULTS = (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3}),
    PRECNCLENT{5} = (SELECT COUNT(*) FROM {1}, {1}_e1 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3} AND {1}.ID = {1}_e1.ID AND {1}_e1.CURSTATE = 1 AND {1}_e1.NEWSTATE IN (1,2)) +
                  (SELECT COUNT(*) FROM {1}, {1}_e2 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3} AND {1}.ID = {1}_e2.ID AND {1}_e2.CURSTATE = 1 AND {1}_e2.NEWSTATE IN (1,2))
WHERE RUNID = {4} AND RUL_ID IN (SELECT RUL_ID FROM {1})",
                    statsMetaData.TableName,
                    currentResultsTableName,
                    ((byte)RuleType.Reconciliation).ToStringInvariant(),
                    ((byte)RuleType.Generation).ToStringInvariant(),
                    _currRun.Id.ToStringInvariant(),
                    _currRuleType == default(RuleType) ? "1" : "2");

                ModelHelper.ExecuteSQL(updateStatSql, true);
            }

            return GetStatResults(_currRuleType, statRepo, _currRun.Id);
        }

        /// <summary>
        /// The default returns null. UpdateStatisticsCounters executes this SQL on the
        /// Reconciliation and Generation paths, so overrides supply the actual statement.
        /// </summary>
        protected virtual string GetStatSql(string tableName, string resTableName, long currRunID)
        {
            return null;
        }

        /// <summary>
        /// Sums RecResults and PreResults over every statistics row of the run, grouped by run id.
        /// First throws if the run has no rows. Example: two rows with RecResults 3 and 5 and
        /// PreResults 1 and 0 give "&lt;rule type text&gt; results: Rec Groups=8; PreRec
        /// Groups=1;".
        /// </summary>
        protected virtual string GetStatResults(RuleType ruleType, IRepository<TStatistics, long> statRepo, long currRunID)
        {
            if (statRepo == null) throw new ArgumentNullException("statRepo");
            var agrList = (from x in statRepo.Queryable
                where x.Run.Id == currRunID
                group x by x.Run.Id
                into gr
                select
                    new
                    {
                        RunID = gr.Key, RecResults = gr.Sum(el => el.RecResults), PreResults = gr.Sum(el => el.PreResults)
                    })
                .First();
            return ruleType.ToStringEnum() + " results: Rec Groups=" + agrList.RecResults.ToStringInvariant() +
                   "; PreRec Groups=" + agrList.PreResults.ToStringInvariant() + ";";
        }

        /// <summary>
        /// The default returns null. UpdateStatisticsCounters dereferences the result on the
        /// Reconciliation and Generation paths.
        /// </summary>
        protected virtual EntityMapMetaData GetAccountMetadata()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Points SQL at the grouped table of each entity side that has one, instead of its
        /// filtered table. A name is replaced only when followed by a space, dot or comma, or when
        /// preceded by ", ". Example: filtered f1 and grouped g1 turn "SELECT f1.A FROM f1 WHERE"
        /// into "SELECT g1.A FROM g1 WHERE". A name followed by ")" or ending the string is left as
        /// is. Null or empty input is returned unchanged.
        /// </summary>
        private string Filtered2GroupedTableName(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            if (!string.IsNullOrEmpty(_cmprHelper.Ent1Helper.GroupedTableName))
            {
                sql = sql
                    .Replace(_cmprHelper.Ent1Helper.FilteredTableName + " ", _cmprHelper.Ent1Helper.GroupedTableName + " ")
                    .Replace(_cmprHelper.Ent1Helper.FilteredTableName + ".", _cmprHelper.Ent1Helper.GroupedTableName + ".")
                    .Replace(_cmprHelper.Ent1Helper.FilteredTableName + ",", _cmprHelper.Ent1Helper.GroupedTableName + ",")
                    .Replace(", " + _cmprHelper.Ent1Helper.FilteredTableName, ", " + _cmprHelper.Ent1Helper.GroupedTableName);
            }
            if (!string.IsNullOrEmpty(_cmprHelper.Ent2Helper.GroupedTableName))
            {
                sql = sql
                    .Replace(_cmprHelper.Ent2Helper.FilteredTableName + " ", _cmprHelper.Ent2Helper.GroupedTableName + " ")
                    .Replace(_cmprHelper.Ent2Helper.FilteredTableName + ".", _cmprHelper.Ent2Helper.GroupedTableName + ".")
                    .Replace(_cmprHelper.Ent2Helper.FilteredTableName + ",", _cmprHelper.Ent2Helper.GroupedTableName + ",")
                    .Replace(", " + _cmprHelper.Ent2Helper.FilteredTableName, ", " + _cmprHelper.Ent2Helper.GroupedTableName);
            }
            return sql;
        }

        /// <summary>
        /// Возвращает выражение NULL-а для Link-таблиц(нужно для выборок аггрегатор из множества записей)
        /// </summary>
        private string IsNullExpressionByType(string field, string entNum)
        {
            // "ID" is a case-sensitive substring test. For entity 1 the choice depends on whether
            // entity 2 is grouped, and vice versa: grouped gives a zero GUID, otherwise integer 0.
            // A field containing "ID" with another entNum falls through to the suffix checks.
            // Amount and Rate fields get 0, and every other field gets an empty string literal.
            if (field.Contains("ID"))
            {
                if (entNum == "1")
                {
                    if (!string.IsNullOrEmpty(_cmprHelper.Ent2Helper.GroupedTableName))
                        return "(SELECT CAST(CAST(0 AS BINARY) AS UNIQUEIDENTIFIER ))";
                    return "(SELECT 0)";
                }
                if (entNum == "2")
                {
                    if (!string.IsNullOrEmpty(_cmprHelper.Ent1Helper.GroupedTableName))
                        return "(SELECT CAST(CAST(0 AS BINARY) AS UNIQUEIDENTIFIER ))";
                    return "(SELECT 0)";
                }
            }

            if (field.EndsWith("Amount", StringComparison.InvariantCulture) ||
                field.EndsWith("Rate", StringComparison.InvariantCulture)) return "(SELECT 0)";
            return "''";
        }

        /// <summary>
        /// Loads the entities with cascade details and first-level relations, then saves each one's
        /// UDFs through the same repository. The discarded read runs the UDFs getter before
        /// SaveUDFs is called.
        /// </summary>
        internal static void ResaveUdfs<TEntity, TId>(List<TId> ids)
            where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            var repo = IocContainer.Get<IRepository<TEntity, TId>>();
            foreach (EntityWithExtenders<TEntity, TId> entWithExt in repo.GetWithExtenders(ids, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations))
            {
                _ = entWithExt.UDFs;
                entWithExt.SaveUDFs(false, repo);
            }
        }

        #region Вспомогательные типы
        /// <summary>
        /// Node of a tree of joined tables. Child nodes are keyed by string in
        /// LinkedEntitiesDescrs, and Aliace combines TableName with TableAliaceNum, so table ACC
        /// with number 2 gives ACC2 and with 0 gives ACC0.
        /// </summary>
        protected class EntPathDescr
        {
            #region Members
            private IDictionary<string, EntPathDescr> _linkedEntitiesDescrs;
            #endregion

            #region Properties
            public Type EntType { get; set; }

            public string TableName { get; set; }

            public string PKName { get; set; }

            /// <summary>
            /// Если одна и т же таблица много раз встречается в цепочке и не может быть получена
            /// по одному лишь TableName (без TableName вида XXX1, XXX2 и т.д.), то здесь ставится нужный пор. номер.
            /// </summary>
            /// <value>The table alice num.</value>
            public int TableAliaceNum { get; set; }

            public string Aliace
            {
                get { return TableName + TableAliaceNum.ToStringInvariant(); }
            }

            public int TableAliaceNumMax { get; set; }

            /// <summary>
            /// Используется только для цепочек. Цепочка формируется целиком строкой.
            /// </summary>
            /// <value>The join statement.</value>
            public string JoinStatement { get; set; }

            public JoinType JoinType { get; set; }

            public IDictionary<string, EntPathDescr> LinkedEntitiesDescrs
            {
                // Created on first read, so callers never get null and can add children directly.
                get { return _linkedEntitiesDescrs ?? (_linkedEntitiesDescrs = new Dictionary<string, EntPathDescr>()); }
            }
            #endregion
        }

        /// <summary>
        /// Wraps a Criteria with flags for where it came from and where it is used. It is used as a
        /// key in RecHelper.Criterias, and with no Equals override it compares by reference.
        /// </summary>
        protected class CriteriaDescr
        {
            public Criteria Cri { get; set; }

            public bool IsFromMetaRule { get; set; }

            public bool IsFromSepa { get; set; }

            public bool IsFromUdf { get; set; }

            public bool IsUsedInCmpr { get; set; }

            public bool IsUsedInGrp { get; set; }
        }

        /// <summary>
        /// Default work-table names; any of them can be replaced before use.
        /// </summary>
        protected class PrerecTableHelper
        {
            public string PrerecAutoTableName { get; set; } = "delautoprerec";
            public string PrerecToDelTableName { get; set; } = "delprerec";
            public string PrerecTableName { get; set; } = "prerec";
            public string BalTableName { get; set; } = "delbal";
            public string PrerecCopyTmpTableName { get; set; } = "delprereccopy";
        }

        protected class FirstMatchHelper
        {
            public string CompFMRTableName {get;set;} = "etmp12";
            public string IdsTableName {get;set;} = "eids";
        }

        /// <summary>
        /// Unlike the other helpers, these names have no defaults and stay null until assigned.
        /// </summary>
        protected class GenerationModeHelper
        {
            public string GenerationFlowTableName {get;set;}
            public string GroupNumTableName {get;set;}
            public string FlowCodeIdTableName {get;set;}
        }

        /// <summary>
        /// Collects one entity side's SQL pieces: join path, criteria, filters, sortings, field
        /// accessors, and the filtered and grouped table names that Filtered2GroupedTableName and
        /// IsNullExpressionByType read.
        /// </summary>
        protected class RecHelper
        {
            /// <summary>
            /// The list is searched in order with a case-insensitive prefix test. No entry is a
            /// prefix of another, so at most one can match.
            /// </summary>
            private string[] AggregatesFunc { get; } = {"SUM", "MIN", "MAX", "AVG", "COUNT"};

            public EntPathDescr PathDescr { get; } = new EntPathDescr();

            public Dictionary<CriteriaDescr, string> Criterias { get; } =
                new Dictionary<CriteriaDescr, string>();

            public IDictionary<Filter, string> Filters { get; } = new Dictionary<Filter, string>();

            public IDictionary<SortingCriteria, string> Sortings { get; } = new Dictionary<SortingCriteria, string>();

            public IDictionary<string, string> FieldAccessors { get; } = new Dictionary<string, string>();

            public string CriteriasForCmprIx;

            public Type LinkStorageType { get; set; }

            public string FilteredTableName { get; set; }

            public string GroupedTableName { get; set; }

            /// <summary>
            /// Trims leading whitespace and drops a leading aggregate name, keeping the rest.
            /// Example: " sum(A.X)" becomes "(A.X)". Matching is a plain prefix test with no
            /// word-boundary check. Null throws.
            /// </summary>
            public string RemoveAggregateFunc(string criteria)
            {
                if (criteria == null) throw new ArgumentNullException("criteria");
                
                var ret = criteria.TrimStart();
                var founded = Array.Find(AggregatesFunc, fn => ret.StartsWith(fn, StringComparison.InvariantCultureIgnoreCase));
                if (!string.IsNullOrEmpty(founded))
                {
                    ret = ret.Substring(founded.Length);
                }
                return ret;
            }

            /// <summary>
            /// Returns the name as stored in the list, not as written, so " avg(x)" gives "AVG".
            /// Returns an empty string when no aggregate prefix matches, and null throws.
            /// </summary>
            public string GetAggregateFunc(string criteria) 
            {
                if (criteria == null) throw new ArgumentNullException("criteria");

                var ret = criteria.TrimStart();
                var founded = Array.Find(AggregatesFunc, fn => ret.StartsWith(fn, StringComparison.InvariantCultureIgnoreCase));
                if (string.IsNullOrEmpty(founded)) 
                    return string.Empty;
                return founded;
            }
        }

        /// <summary>
        /// Shared state for the comparison step: result and temporary table names plus one
        /// RecHelper per entity side. The helper objects and dictionaries are created once and
        /// filled in place.
        /// </summary>
        private class CmprHelper
        {
            public string CurrentResultsTableName;
            public string ComparedTableName;
            public string E1IdsTableName;
            public string E2IdsTableName;
            public string CrltdTableName;
            public readonly RecHelper Ent1Helper = new RecHelper();
            public readonly RecHelper Ent2Helper = new RecHelper();
            public readonly IDictionary<Compar, string> Compars = new Dictionary<Compar, string>();
            public readonly IDictionary<ComparCalculation, string> ComparCalcss = new Dictionary<ComparCalculation, string>();
        }
        #endregion
    }
}
