/*
 * Persists the outcome of reconciliation rules and reports it per operation. SaveCurrentResults
 * copies each rule's compared rows, tagged with the rule and process ids, into a shared temp
 * results table. It also adds the rule's elapsed time to a statistics record keyed by rule and
 * current run. FinalStoreResults then runs SQL batches in a fixed order: ids are assigned, result
 * and link rows are inserted, entity versions and states are updated, counters and audit rows are
 * written, and the temp tables are dropped. The operation-statistics helpers build per-account
 * records and query strings that filter results by type and job.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Exceptions;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Exceptions;
using MiroLin.Tools;
using MiroLin.Tech.BL.BalanceEngine;

namespace MiroLin.Tech.BL.RecEngine
{
    public partial class RcnEngineBase<
        TEnt1, TId1,
        TEnt2, TId2,
        TProcess,
        TProc2Rule,
        TProcessPrms,
        TProcess2Params,
        TRule,
        TPrm,
        TRes,
        TEnt1Link,
        TEnt2Link,
        TStatistics, TAccount, TElement
    > : RcnEngineBaseNS,
        IRcnEngine<TProcessPrms>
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
        where TElement : RcnRuleElementBase<TRule>
    {
        /// <summary>
        /// Runs once per rule: snapshots the compared table into the current results table, then
        /// finds or creates the run statistics for this rule and saves it.
        /// </summary>
        private void SaveCurrentResults(TRule rule, TProcess process)
        {
            // Keys are sorted by name and each one is prefixed with ", ", so keys B and A give ",
            // A, B". The list can be appended straight after the process key column; with no
            // compare calculations it is empty and adds nothing.
            string auditResFieldsList =
                _cmprHelper.ComparCalcss
                    .OrderBy(x => x.Key.Name)
                    .Aggregate(string.Empty,
                               (current, cmprCalc) => current + ", " + cmprCalc.Key.Name);

            // The rule and process ids are quoted literals, so every copied row carries them. The
            // process id is aliased to the process entity's primary key name, which lets the final
            // insert select it under that column name.
            string sql =
                "SELECT ID, RESTP, '" + rule.Id.ToStringInvariant() + "' AS RUL_ID, '" + process.Id.ToStringInvariant() + "' AS " +
                EntityMetaDataManager.EntityMetaData(typeof(TProcess)).PKName + auditResFieldsList +
                " FROM " + _cmprHelper.ComparedTableName;

            // The helper's returned name is written back, so later rules and FinalStoreResults use
            // the table it actually created or filled.
            TempTblRes tbl = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(sql, _cmprHelper.CurrentResultsTableName, true);
            _cmprHelper.CurrentResultsTableName = tbl.TableName;

            LogAdd("Intermediate results created [ " + tbl.RecordsAffected.ToStringInvariant() + " ]");

            var queryRunStat = IocContainer.Get<IRcnEngineStatisticsBaseRepository<
                TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TStatistics, TProcess, TRule>>();

            // Statistics are matched on both rule and current run; the null checks skip rows that
            // lack either reference.
            TStatistics stat = queryRunStat.Queryable.FirstOrDefault(
                s => s.Rule != null && s.Rule.Id == rule.Id &&
                     s.Run != null && s.Run.Id == _currRun.Id);
            // On the first save for a rule in this run, a record is created with the stopwatch
            // time. On later saves the time is added to the existing record, so repeated calls
            // accumulate.
            if (stat == null)
            {
                stat = new TStatistics()
                {
                    Run = _currRun,
                    Process = process,
                    Rule = rule,
                    TimeSpent = _ruleWatch.Elapsed
                };
            }
            else
            {
                stat.TimeSpent += _ruleWatch.Elapsed;
            }

            // The hook sees new and existing records alike, before Update persists them.
            FineTuneInitialStatistics(stat, _ruleActualParams);
            queryRunStat.Update(stat);
        }

        /// <summary>
        /// Adds one record per operation code (REC, PREREC, CNCL, PRECNCL) for the account, then
        /// replaces the whole set with what GetStatisticsWithResultString returns. The base version
        /// returns an empty set, so the final contents depend on an override.
        /// </summary>
        protected virtual OperationRegistry UpdateOperationResults(OperationRegistry operation, string accId,
            IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> dict)
        {
            if (operation == null) throw new ArgumentNullException("operation");

            string accountCode = GetAccountCode(accId);

            // The null-coalescing guard keeps OperationCode from being null even if ToStringEnum
            // returns null.
            var recOpStat = new OperationStatistics()
            {
                EntityCode = accountCode,
                OperationCode = OperationStatistics.OperationCodeEnum.REC.ToStringEnum() ?? ""
            };
            var prerecOpStat = new OperationStatistics()
            {
                EntityCode = accountCode,
                OperationCode = OperationStatistics.OperationCodeEnum.PREREC.ToStringEnum() ?? ""
            };
            var cnclOpStat = new OperationStatistics()
            {
                EntityCode = accountCode,
                OperationCode = OperationStatistics.OperationCodeEnum.CNCL.ToStringEnum() ?? ""
            };
            var precnclOpStat = new OperationStatistics()
            {
                EntityCode = accountCode,
                OperationCode = OperationStatistics.OperationCodeEnum.PRECNCL.ToStringEnum() ?? ""
            };

            operation.OperationStatistics.Add(recOpStat);
            operation.OperationStatistics.Add(prerecOpStat);
            operation.OperationStatistics.Add(cnclOpStat);
            operation.OperationStatistics.Add(precnclOpStat);

            // The four records added above are visible to the override through the operation
            // argument.
            operation.OperationStatistics = GetStatisticsWithResultString(operation, dict);

            return operation;
        }

        /// <summary>
        /// Builds a query string with two equality filters. The first matches the result type
        /// mapped from the operation code; the second matches the run's job id.
        /// </summary>
        protected string GetFilterLink(long jobId, OperationStatistics.OperationCodeEnum operation)
        {
            var field = PropertyPathInfo.Create<TRes, RcnType>(e => e.ResTp).ToString();
            // '#' starts a URL fragment, so it is escaped as %23 to keep the property path inside
            // the query string.
            field = field.Replace("#", "%23");
            var field2 = PropertyPathInfo.Create<TRes, long>(e => e.Run.Job.Id).ToString();
            field2 = field2.Replace("#", "%23");

            RcnType? rcnType;
            // Only the four known codes map to a result type; any other value throws
            // NotSupportedException.
            switch (operation)
            {
                case OperationStatistics.OperationCodeEnum.REC:
                    rcnType = RcnType.Reconciliation;
                    break;
                case OperationStatistics.OperationCodeEnum.PREREC:
                    rcnType = RcnType.ReconProposition;
                    break;
                case OperationStatistics.OperationCodeEnum.CNCL:
                    rcnType = RcnType.Cancellation;
                    break;
                case OperationStatistics.OperationCodeEnum.PRECNCL:
                    rcnType = RcnType.CancellProposition;
                    break;
                default:
                    throw new NotSupportedException();
            }

            // Example: jobId 42 with REC gives a Filters[0] value equal to Reconciliation's string
            // form and a Filters[1] value of "42". Both filters use Operator Equal with IsNot
            // false.
            return "?filterModel.Filters[0].PropertyPath=" + field + "&filterModel.Filters[0].FilterList[0].Operator=Equal" +
                   "&filterModel.Filters[0].FilterList[0].FilterValue=" + rcnType.Value.ToStringEnum() +
                   "&filterModel.Filters[0].FilterList[0].IsNot=false" +
                   "&filterModel.Filters[1].PropertyPath=" + field2 + "&filterModel.Filters[1].FilterList[0].Operator=Equal" +
                   "&filterModel.Filters[1].FilterList[0].FilterValue=" + jobId.ToStringInvariant() +
                   "&filterModel.Filters[1].FilterList[0].IsNot=false";
        }

        /// <summary>
        /// Default hook for the final statistics set.
        /// </summary>
        protected virtual ISet<OperationStatistics> GetStatisticsWithResultString(OperationRegistry operation,
                                                                                  IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> dict)
        {
            return new HashSet<OperationStatistics>();
        }

        /// <summary>
        /// Accumulates a count per operation code. The first call for a key stores a link with
        /// count 0. Calls of 5 and then 3 for REC leave one entry with count 8 and the link built
        /// from the first call's jobId.
        /// </summary>
        protected void AddOrUpdateOperationResult(IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> dict,
            OperationStatistics.OperationCodeEnum key, long jobId, long count)
        {
            if (dict == null) throw new ArgumentNullException("dict");

            if (!dict.ContainsKey(key))
            {
                dict[key] = new RecResultWithLink(GetFilterLink(jobId, key), 0);
            }
            dict[key].Count += count;
        }

        /// <summary>
        /// Default returns null, which leaves EntityCode null in UpdateOperationResults.
        /// </summary>
        protected virtual string GetAccountCode(string accId)
        {
            return null;
        }

        /// <summary>
        /// Empty hook, called before each statistics record is saved.
        /// </summary>
        protected virtual void FineTuneInitialStatistics(TStatistics stat, IDictionary<string, string> prms)
        {
        }

        /// <summary>
        /// The order matters. The final-store batch adds the RESID columns to the temp tables, and
        /// the ent2 edit, update and audit scripts that follow read those tables. The temp tables
        /// are therefore dropped only at the end. The returned value comes from
        /// UpdateStatisticsCounters.
        /// </summary>
        private string FinalStoreResults(string currentResultsTableName, IDictionary<string, string> prms, TProcess process)
        {
            ModelHelper.ExecuteScripts(GetFinalStoreSqls(currentResultsTableName, prms, _currRuleType, process),
                                       false, false);
            ModelHelper.ExecuteScripts(EditEnt2ByCopyScheme(process.Rules, (currentResultsTableName) + "_e1",
                (currentResultsTableName) + "_e2", currentResultsTableName),
                false, false);
            ModelHelper.ExecuteScripts(UpdateEntity2(currentResultsTableName, _ent2MD, prms), false, false);
            string resid = UpdateStatisticsCounters(currentResultsTableName);
            ModelHelper.ExecuteScripts(CreateAuditEntities(currentResultsTableName, (currentResultsTableName) + "_e2", "E2_ID", prms),
                false, false);

            DropTempTables(currentResultsTableName);

            return resid;
        }

        /// <summary>
        /// Drops the option helper tables first, then the results table and its _e1 and _e2
        /// companions.
        /// </summary>
        protected virtual void DropTempTables(string currentResultsTableName)
        {
            DropOptionsTempTables();

            TmpTHelper.DropTempTable(currentResultsTableName, false);
            TmpTHelper.DropTempTable((currentResultsTableName + "_e1"), false);
            TmpTHelper.DropTempTable((currentResultsTableName + "_e2"), false);
        }

        private void DropOptionsTempTables()
        {
            // Each group of helper tables is dropped only when its option flag is set.
            if (_anyAnalyze)
            {
                DropAnalyzePrerecHelperTables();
            }

            if (_firstMatchReconciled)
            {
                DropFirstMatchHelperTables();
            }
        }

        private void DropFirstMatchHelperTables()
        {
            TmpTHelper.DropTempTable(FirstMatchHlpr.IdsTableName, false);
            // After the drop, leading '#' characters (the SQL Server temp table prefix) are
            // trimmed from the stored name.
            FirstMatchHlpr.IdsTableName = FirstMatchHlpr.IdsTableName.TrimStart('#');
        }

        private void DropAnalyzePrerecHelperTables()
        {
            TmpTHelper.DropTempTable(AnalyzePrerecTableHelper.PrerecAutoTableName, false);
            TmpTHelper.DropTempTable(AnalyzePrerecTableHelper.PrerecTableName, false);
            TmpTHelper.DropTempTable(AnalyzePrerecTableHelper.PrerecToDelTableName, false);
            TmpTHelper.DropTempTable(AnalyzePrerecTableHelper.PrerecCopyTmpTableName, false);
            TmpTHelper.DropTempTable(AnalyzePrerecTableHelper.BalTableName, false);
        }

        /// <summary>
        /// Returns statements whose order is required: the RESID columns must exist and be filled
        /// before the result, link and entity statements that read them.
        /// </summary>
        protected virtual IEnumerable<string> GetFinalStoreSqls(string currentResultsTableName, IDictionary<string, string> prms, RuleType ruleType, TProcess process)
        {
            // For Reconciliation or Generation rules, rows with RESTP 0 become 2; for other rules,
            // 1 becomes 3. This applies only when a linked _e1 or _e2 row has CURSTATE 0 or
            // NEWSTATE 0 or 2. Example: a reconciliation row with RESTP 0 and an _e2 row with
            // NEWSTATE 2 ends with RESTP 2.
            string sqlTotalUnRes =
                $"/*-NO_IN_REPLACE-*/\r\n" +
                $"UPDATE {currentResultsTableName} SET RESTP = {(_currRuleType == RuleType.Reconciliation || _currRuleType == RuleType.Generation ? 2 : 3).ToStringInvariant()}\r\n" +
                $"  WHERE RESTP = {(_currRuleType == RuleType.Reconciliation || _currRuleType == RuleType.Generation ? 0 : 1).ToStringInvariant()} AND\r\n" +
                $"  (   EXISTS (SELECT 1 FROM {currentResultsTableName + "_e1"} E11 WHERE {currentResultsTableName}.ID = E11.ID AND (CURSTATE = 0 OR NEWSTATE IN (0,2)))\r\n" +
                $"   OR EXISTS (SELECT 1 FROM {currentResultsTableName + "_e2"} E21 WHERE {currentResultsTableName}.ID = E21.ID AND (CURSTATE = 0 OR NEWSTATE IN (0,2))))";

            string sqlAlterRes1 = "/*-NO_IN_REPLACE-*/ ALTER TABLE " + currentResultsTableName + " ADD RESID BIGINT";
            // Every result row gets a new id from the dbo.IdGen sequence through dbo.IDGnr.
            string sqlUpdateRes1 = "/*-NO_IN_REPLACE-*/ UPDATE " + currentResultsTableName + " SET RESID =  dbo.IDGnr(NEXT VALUE FOR dbo.IdGen)";

            string sqlAlterRes2 = "/*-NO_IN_REPLACE-*/ ALTER TABLE " + currentResultsTableName + "_e1 ADD RESID BIGINT";
            // Each _e1 row copies its parent's RESID by ID and then gets its own RES1ID, used as
            // the link's primary key.
            string sqlUpdateRes2 = "/*-NO_IN_REPLACE-*/ UPDATE " + currentResultsTableName + "_e1 SET RESID = (SELECT RESID FROM " + currentResultsTableName + " RES WHERE RES.ID = " + currentResultsTableName + "_e1.ID)";

            string sqlAlterRes21 = "/*-NO_IN_REPLACE-*/ ALTER TABLE " + currentResultsTableName + "_e1 ADD RES1ID BIGINT";
            string sqlUpdateRes21 = "/*-NO_IN_REPLACE-*/ UPDATE " + currentResultsTableName + "_e1 SET RES1ID = dbo.IDGnr(NEXT VALUE FOR dbo.IdGen)";

            string sqlAlterRes3 = "/*-NO_IN_REPLACE-*/  ALTER TABLE " + currentResultsTableName + "_e2 ADD RESID BIGINT";
            // Same scheme for _e2: the parent RESID plus a new RES2ID for the link row.
            string sqlUpdateRes3 = "/*-NO_IN_REPLACE-*/ UPDATE " + currentResultsTableName + "_e2 SET RESID = (SELECT RESID FROM " + currentResultsTableName + " RES WHERE RES.ID = " + currentResultsTableName + "_e2.ID)";

            string sqlAlterRes31 = "/*-NO_IN_REPLACE-*/  ALTER TABLE " + currentResultsTableName + "_e2 ADD RES2ID BIGINT";
            string sqlUpdateRes31 = "/*-NO_IN_REPLACE-*/ UPDATE " + currentResultsTableName + "_e2 SET RES2ID = dbo.IDGnr(NEXT VALUE FOR dbo.IdGen)";

            // Inserts one result per row with VER 1, ISMANUAL 0, RESNUM 0 and the current run id.
            // The braced placeholders are filled by TuneInsertMainResultSql.
            string sqlIinsertMainResult =
                "/*-NO_IN_REPLACE-*/ \r\n" +
                "INSERT INTO " + _resultEntMD.TableName + "(" + _resultEntMD.PKName +
                    ", VER, ISMANUAL, RESTP, RUL_ID, " + EntityMetaDataManager.EntityMetaData(typeof (TProcess)).PKName +
                        ", RECONCILIATIONDATE {InsertFieldsList}, RUN_ID, RESNUM)\r\n" +
               "SELECT RESID, 1, 0, RESTP, RUL_ID, " + EntityMetaDataManager.EntityMetaData(typeof(TProcess)).PKName +
               ", {ReconciliationDate} {SelectFieldsList}, " + _currRun.Id.ToStringInvariant() + ", 0\r\n" +
               "FROM " + currentResultsTableName;
            // Tuning receives a copy, so changes it makes to the dictionary do not reach the
            // caller's prms.
            Dictionary<string, string> prmsLocalCopy = new Dictionary<string, string>(prms);
            sqlIinsertMainResult = TuneInsertMainResultSql(sqlIinsertMainResult, prmsLocalCopy, ruleType);
            // Any remaining reconciliation-date pattern becomes the database's CURRENT_TIMESTAMP.
            sqlIinsertMainResult = sqlIinsertMainResult.Replace(FINAL_INSERT_RECDATE_PATERN, "CURRENT_TIMESTAMP");

            // Entity1 links are always written with ISCANCELLATION 0, while entity2 links take
            // _isCancelationValue.
            string sqlIinsertLink1 =
                "/*-NO_IN_REPLACE-*/ \r\n" +
                "INSERT INTO " + _resultLnk2Ent1MD.TableName + " (" + _resultLnk2Ent1MD.PKName + ", " + _resultEntMD.PKName +
                ", " + _ent1MD.PKName + ", ISCANCELLATION)\r\n" +
                "SELECT RES1ID, RESID, E1_ID, 0 FROM  " + currentResultsTableName + "_e1";

            string sqlIinsertLink2 =
                "/*-NO_IN_REPLACE-*/ \r\n" +
                "INSERT INTO " + _resultLnk2Ent2MD.TableName + " (" + _resultLnk2Ent2MD.PKName + ", " + _resultEntMD.PKName +
                ", " + _ent2MD.PKName + ", ISCANCELLATION)\r\n" +
                "SELECT RES2ID, RESID, E2_ID, " + _isCancelationValue + " FROM  " + currentResultsTableName + "_e2";

            // Bumps VER and sets the modification time for each entity1 present in _e1. RECSTATE
            // comes from the highest RESTP among all results linked to that entity, including
            // earlier ones. A value matching none of the four types falls to NotReconciled.
            string sqlUpdateEnt1 =
                "/*-NO_IN_REPLACE-*/ \r\n" +
                "UPDATE " + _ent1MD.TableName + " SET VER = VER +1,\r\n" +
                "MODIFICATIONDATETIME = GETUTCDATE(),\r\n" +
                "RECSTATE = CASE (SELECT MAX(RESTP) FROM " + _resultEntMD.TableName + " R JOIN " + _resultLnk2Ent1MD.TableName + " L ON R." + _resultEntMD.PKName + " = L." + _resultEntMD.PKName + "\r\n                 WHERE L." + _ent1MD.PKName + " = " + _ent1MD.TableName + "." + _ent1MD.PKName + "\r\n                )\r\n" +
                "                WHEN " + RcnType.Reconciliation.ToStringEnumVal() + " THEN " + ReconciledEntityState.Reconciled.ToStringEnumVal() +
                                      "\r\n                WHEN " + RcnType.Cancellation.ToStringEnumVal() + " THEN " + ReconciledEntityState.Canceled.ToStringEnumVal() +
                                      "\r\n                WHEN " + RcnType.ReconProposition.ToStringEnumVal() + " THEN " + ReconciledEntityState.PreReconciled.ToStringEnumVal() +
                                      "\r\n                WHEN " + RcnType.CancellProposition.ToStringEnumVal() + " THEN " + ReconciledEntityState.PreCanceled.ToStringEnumVal() +
                                      "\r\n                ELSE " + ReconciledEntityState.NotReconciled.ToStringEnumVal() + "\r\n           END\r\n" +
                "WHERE " + _ent1MD.PKName + " IN (SELECT E1_ID FROM " + currentResultsTableName + "_e1)";

            // Same state derivation for entity2 rows listed in _e2, through the entity2 link
            // table.
            string sqlUpdateEnt2 = "UPDATE " + _ent2MD.TableName + " SET VER = VER +1,\r\n" +
                "MODIFICATIONDATETIME = GETUTCDATE(),\r\n" +
                "RECSTATE = CASE (SELECT MAX(RESTP) FROM " + _resultEntMD.TableName + " R JOIN " + _resultLnk2Ent2MD.TableName + " L ON R." + _resultEntMD.PKName + " = L." + _resultEntMD.PKName + "\r\n                 WHERE L." + _ent2MD.PKName + " = " + _ent2MD.TableName + "." + _ent2MD.PKName + "\r\n                )\r\n" +
                "                WHEN " + RcnType.Reconciliation.ToStringEnumVal() + " THEN " + ReconciledEntityState.Reconciled.ToStringEnumVal() +
                                       "\r\n                WHEN " + RcnType.Cancellation.ToStringEnumVal() + " THEN " + ReconciledEntityState.Canceled.ToStringEnumVal() +
                                       "\r\n                WHEN " + RcnType.ReconProposition.ToStringEnumVal() + " THEN " + ReconciledEntityState.PreReconciled.ToStringEnumVal() +
                                       "\r\n                WHEN " + RcnType.CancellProposition.ToStringEnumVal() + " THEN " + ReconciledEntityState.PreCanceled.ToStringEnumVal() +
                                       "\r\n                ELSE " + ReconciledEntityState.NotReconciled.ToStringEnumVal() + "\r\n           END\r\n" +
                "WHERE " + _ent2MD.PKName + " IN (SELECT E2_ID FROM " + currentResultsTableName + "_e2)";

            // With analysis enabled, the statements from DeletePrerec come first. Union then drops
            // duplicate strings while keeping first-seen order.
            if (_anyAnalyze)
            {
                return DeletePrerec(sqlTotalUnRes, currentResultsTableName).Union(new[] { sqlAlterRes1, sqlUpdateRes1
                    , sqlAlterRes2, sqlUpdateRes2, sqlAlterRes21, sqlUpdateRes21, sqlAlterRes3, sqlUpdateRes3, sqlAlterRes31
                    , sqlUpdateRes31, sqlIinsertMainResult, sqlIinsertLink1, sqlIinsertLink2, sqlUpdateEnt1, sqlUpdateEnt2 });
            }

            return new[]
                {
                    sqlTotalUnRes, sqlAlterRes1, sqlUpdateRes1, sqlAlterRes2, sqlUpdateRes2, sqlAlterRes21, sqlUpdateRes21,
                    sqlAlterRes3, sqlUpdateRes3, sqlAlterRes31, sqlUpdateRes31, sqlIinsertMainResult, sqlIinsertLink1, sqlIinsertLink2,
                    sqlUpdateEnt1, sqlUpdateEnt2
                };

        }

        /// <summary>
        /// Writes audit rows with REVTYPE 0 for the new results and their entity2 links.
        /// CreateRevision runs first because both statements read REVNUM from #revData.
        /// </summary>
        protected virtual IList<string> CreateAuditEntities(string resultsTableName,
            string pE2IdsTableName, string pE2IdColName, IDictionary<string, string> prms, bool isGeneration = false)
        {
            CreateRevision();

            string sqlInsertMainResultRev =
                "/*-NO_IN_REPLACE-*/ \r\n" +
                "INSERT INTO " + _resultEntMD.TableName + "_A (" + _resultEntMD.PKName +
                ", REV, REVTYPE, ISMANUAL, RESTP, RUL_ID, " + EntityMetaDataManager.EntityMetaData(typeof(TProcess)).PKName +
                ", RECONCILIATIONDATE {InsertFieldsList}, RESNUM)\r\n" +
                "SELECT RESID, (SELECT REVNUM FROM #revData), 0, 0, RESTP, RUL_ID, " + EntityMetaDataManager.EntityMetaData(typeof(TProcess)).PKName +
                ", {ReconciliationDate} {SelectFieldsList}, 0\r\n" +
                "FROM " + resultsTableName;
            Dictionary<string, string> prmsLocalCopy = new Dictionary<string, string>(prms);
            sqlInsertMainResultRev = TuneInsertMainResultSql(sqlInsertMainResultRev, prmsLocalCopy, _currRuleType);
            sqlInsertMainResultRev = sqlInsertMainResultRev.Replace(FINAL_INSERT_RECDATE_PATERN, "CURRENT_TIMESTAMP");

            // Outside generation, link audit rows come from _e2 with the stored RES2ID. In
            // generation they come from the results table's CSHFL_ID, with a new link id drawn
            // from the sequence.
            string sqlInsertLink2Rev = !isGeneration ? 
                "/*-NO_IN_REPLACE-*/ \r\n" +
                "INSERT INTO " + _resultLnk2Ent2MD.TableName + "_A (REVTYPE, ISCANCELLATION, " + _ent2MD.PKName + ", " + _resultEntMD.PKName +
                            ", " + _resultLnk2Ent2MD.PKName + ", REV)\r\n" +
                "SELECT 0, " + _isCancelationValue + ", E2_ID, RESID, RES2ID, (SELECT REVNUM FROM #revData)\r\n" +
                "FROM " + resultsTableName + "_e2"
                :
                "/*-NO_IN_REPLACE-*/ \r\n" +
                "INSERT INTO " + _resultLnk2Ent2MD.TableName + "_A (REVTYPE, ISCANCELLATION, " + _ent2MD.PKName + ", " + _resultEntMD.PKName +
                            ", " + _resultLnk2Ent2MD.PKName + ", REV)\r\n" +
                "SELECT 0, " + _isCancelationValue + ", CSHFL_ID, RESID, dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), (SELECT REVNUM FROM #revData)\r\n" +
                "FROM " + resultsTableName;

            // The main result audit statement is listed before the link audit statement.
            return new List<string>() { sqlInsertMainResultRev, sqlInsertLink2Rev };
        }
    }
}
