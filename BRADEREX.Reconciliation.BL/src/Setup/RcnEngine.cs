/*
 * Specializes the generic reconciliation engine for matching bank statement entries against GL
 * statement entries of one account. The base engine calls these overrides to expand setup rules
 * from the correspondence tables, and to extend the SQL it generates for audit copies, balance
 * dates, duplicate checks, deletion of pre-reconciled results and the final store. When an
 * automatic discrepancy limit exists, the final store also creates balancing GL entries. Most
 * overrides read the account id from the "Acc" parameter and parse it as a long, so that key must
 * be present and numeric. DeletePrerec writes the balancing temp table name back to
 * AnalyzePrerecTableHelper.BalTableName, and its delete statement reads that shared value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.BL.DB;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.BL.Helpers;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.BL.NhibTune.IdGenerators;

namespace BRADEREX.Reconciliation.BL.Setup
{
    /// <summary>
    /// Fixes the base engine's type parameters to the bank, GL, rule, result and statistics
    /// entities, so every override below works on those concrete types.
    /// </summary>
    public class RcnEngine : RcnEngineBase<BnkStatement, long, GlStatement, long, RcnProcess, RcnProcess2Rule, RcnProcessParams, RcnProcess2Params, RcnRule, RcnPrm, RcnBnkGlResult, RcnBnkGl2Bnk, RcnBnkGl2Gl, RcnEngineStat, Account2Rec, RcnRuleElement>
    {
        /// <summary>
        /// Doubles single quotes so the value can be embedded between quotes in generated SQL, e.g.
        /// O'Neil becomes O''Neil; a null value stays null.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Expands each rule with StatementRelation.UseSetup into one RcnProcess2Rule per
        /// correspondence row of the account's correspondence rules. Rules with any other relation
        /// pass through unchanged. The input rules are not modified; the expanded copies share Id,
        /// Code and the criteria collections with their source rule.
        /// </summary>
        protected override IReadOnlyCollection<RcnProcess2Rule> UseSetup(IReadOnlyCollection<RcnProcess2Rule> rules,
            string accId)
        {
            // The pass-through rules go into a set that also collects the expanded copies, so both
            // kinds come back in one collection.
            var elseRules = new HashSet<RcnProcess2Rule>(rules.Where(x => x.Rule.StatementRelation != StatementRelation.UseSetup));

            var corRules = new List<RcnProcess2Rule>(rules.Where(x => x.Rule.StatementRelation == StatementRelation.UseSetup));

            LogAdd("Setup rules [" + corRules.Count.ToStringInvariant() + "] found");

            foreach (var rule in corRules)
            {
                // The account and its branch, bank and country are looked up again for each setup
                // rule; First throws if no account has the parsed id.
                Account2Rec acc = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(a => a.Id == long.Parse(accId));
                BankBranch accBr = acc.Master.Branch;
                Bank accBnk = acc.Master.Branch.Bank;
                Country accCry = acc.Master.Branch.Country;

                // Starts with correspondence rows of the account itself; each later condition is
                // added only when the account has that branch, bank or country, so a missing part
                // adds no condition.
                System.Linq.Expressions.Expression<Func<Btc2GlCorrespondenceIdentificRule, bool>> query = x => x.Account.Master.Id == acc.Id;
                if (accBr != null)
                    query = query.CombineORIdExpression(x => x.BankBranch.Id == accBr.Id);
                if (accBnk != null)
                    query = query.CombineORIdExpression(x => x.Bank.Id == accBnk.Id);
                if (accCry != null)
                    query = query.CombineORIdExpression(x => x.Country.Id == accCry.Id);

                var rulesList = IocContainer.Get<IBtc2GlCorrespondenceIdentificRuleRepository>().Queryable.Where(query).ToList();

                // When nothing matches the account's own hierarchy, falls back to rows with
                // neither a bank nor a country.
                rulesList = rulesList.IsNullOrEmpty() ? IocContainer.Get<IBtc2GlCorrespondenceIdentificRuleRepository>().Queryable.Where(x => x.Bank == null && x.Country == null).ToList() : rulesList;

                // If no rows remain, the result is an empty set, which drops the pass-through
                // rules and any copies built for earlier setup rules.
                if (rulesList.IsNullOrEmpty())
                {
                    LogAdd("Correspondence rules not found");
                    elseRules.Clear();
                    return elseRules;
                }

                // Picks the most specific level that has rows: account, then branch rows without
                // an account, then bank rows without a branch, then country rows without a bank,
                // and finally rows with no country and no bank. For example, an account with no
                // account-level rows but with rows for its branch uses only those branch rows.
                var correspondenceRulesForCurrentEntity = rulesList.Where(x => x.Account?.Id == acc.Id).ToList();
                correspondenceRulesForCurrentEntity = correspondenceRulesForCurrentEntity.IsNullOrEmpty() && accBr != null ? rulesList.Where(x => x.BankBranch?.Id == accBr.Id && x.Account == null).ToList() : correspondenceRulesForCurrentEntity;
                correspondenceRulesForCurrentEntity = correspondenceRulesForCurrentEntity.IsNullOrEmpty() && accBnk != null ? rulesList.Where(x => x.Bank?.Id == accBnk.Id && x.BankBranch == null).ToList() : correspondenceRulesForCurrentEntity;
                correspondenceRulesForCurrentEntity = correspondenceRulesForCurrentEntity.IsNullOrEmpty() && accCry != null ? rulesList.Where(x => x.Country?.Id == accCry.Id && x.Bank == null).ToList() : correspondenceRulesForCurrentEntity;
                correspondenceRulesForCurrentEntity = correspondenceRulesForCurrentEntity.IsNullOrEmpty() ? rulesList.Where(x => x.Country == null && x.Bank == null).ToList() : correspondenceRulesForCurrentEntity;

                // Each chosen correspondence row can hold several correspondences, and each one
                // yields its own copy of the rule.
                foreach (var correspondence in correspondenceRulesForCurrentEntity.Select(x => x.Correspondence))
                {
                    LogAdd("Setup rules correspondences [" + correspondence.Correspondences.Count + "] found");
                    foreach (var cor in correspondence.Correspondences)
                    {
                        // The copy keeps the source rule's Id and Code, so every expanded rule
                        // still reports under the source rule.
                        var newRule = new RcnRule
                        {
                            Id = rule.Rule.Id,
                            Code = rule.Rule.Code,
                            Description = rule.Rule.Description,
                            Elements = rule.Rule.Elements,
                            IsMetaRule = rule.Rule.IsMetaRule,
                            IsSimplifiedRule = rule.Rule.IsSimplifiedRule,
                            Params = rule.Rule.Params,
                            Processes = rule.Rule.Processes,
                            RuleType = rule.Rule.RuleType,
                            StatementRelation = rule.Rule.StatementRelation,
                            Ver = rule.Rule.Ver,
                        };
                        // The wrapper keeps the source Process and Order, so the expanded rules
                        // run in the same slot as the rule they came from.
                        var setupRule = new RcnProcess2Rule
                        {
                            Process = rule.Process,
                            Rule = newRule,
                            Order = rule.Order
                        };

                        // Grouping is emptied before the grouping entries for this correspondence
                        // are added below.
                        newRule.Grouping.Clear();
                        // The left side of the correspondence sets the bank side (Ent1) grouping
                        // type; the right side sets the GL side (Ent2) further down.
                        if (cor.LeftGroupingType == CorrespondenceGroupingType.One)
                            setupRule.Rule.Ent1GroupingType = RcnRuleGroupingType.One;

                        // Group mode also copies smart grouping and the group capacity; if both
                        // sides use Group, the right side writes the same values again.
                        if (cor.LeftGroupingType == CorrespondenceGroupingType.Group)
                        {
                            setupRule.Rule.Ent1GroupingType = RcnRuleGroupingType.Group;
                            setupRule.Rule.UseSmartGrouping = cor.UseSmartGrouping;
                            setupRule.Rule.MaxGroupCapacity = cor.MaxGroupCapacity;
                        }

                        // Exact mode adds one group record condition per left-map type id,
                        // numbered from 1, e.g. ids 4 and 9 give conditions 1 "{SimplCrBnkTp} = 4"
                        // and 2 "{SimplCrBnkTp} = 9".
                        if (cor.LeftGroupingType == CorrespondenceGroupingType.Exact)
                        {
                            setupRule.Rule.Ent1GroupingType = RcnRuleGroupingType.Exact;
                            byte num = 1;
                            foreach (var type in cor.LeftMap.Select(x => x.Id))
                                setupRule.Rule.GrpRecordCond.Add(new GroupRecordCond { IsEnt1 = true, IsAdvanced = false, Num = num++, Script = "{SimplCrBnkTp} = " + type });
                        }

                        if (cor.RightGroupingType == CorrespondenceGroupingType.One)
                            setupRule.Rule.Ent2GroupingType = RcnRuleGroupingType.One;

                        if (cor.RightGroupingType == CorrespondenceGroupingType.Group)
                        {
                            setupRule.Rule.Ent2GroupingType = RcnRuleGroupingType.Group;
                            setupRule.Rule.UseSmartGrouping = cor.UseSmartGrouping;
                            setupRule.Rule.MaxGroupCapacity = cor.MaxGroupCapacity;
                        }

                        // Same as the left side, but the conditions test the GL type and are
                        // flagged as not Ent1.
                        if (cor.RightGroupingType == CorrespondenceGroupingType.Exact)
                        {
                            setupRule.Rule.Ent2GroupingType = RcnRuleGroupingType.Exact;
                            byte num = 1;
                            foreach (var type in cor.RightMap.Select(x => x.Id))
                                setupRule.Rule.GrpRecordCond.Add(new GroupRecordCond { IsEnt1 = false, IsAdvanced = false, Num = num++, Script = "{SimplCrGlTp} = " + type });
                        }

                        // Any bank-side grouping other than One groups by the bank booking date
                        // plus every bank-side criterion except the bank type criterion.
                        if (setupRule.Rule.Ent1GroupingType != RcnRuleGroupingType.One)
                        {
                            setupRule.Rule.Grouping.Add(new Grouping { Id = LongIdGenerator.GetNext(), IsEnt1 = true, Script = "{CrBnkBDate}" });

                            foreach (var queryRange in setupRule.Rule.Criterias.Where(x => x.IsEnt1 && x.Name != "SimplCrBnkTp"))
                                setupRule.Rule.Grouping.Add(new Grouping { Id = LongIdGenerator.GetNext(), IsEnt1 = true, Script = "{" + queryRange.Name + "}" });

                            if (setupRule.Rule.Grouping.All(g => !g.IsEnt1))
                                setupRule.Rule.Grouping.Add(new Grouping { IsEnt1 = true, IsCorrelated = false, Script = "*" });
                        }

                        // The GL side mirrors the bank side, grouping by the GL booking date and
                        // every GL-side criterion except the GL type criterion.
                        if (setupRule.Rule.Ent2GroupingType != RcnRuleGroupingType.One)
                        {
                            setupRule.Rule.Grouping.Add(new Grouping { Id = LongIdGenerator.GetNext(), IsEnt1 = false, Script = "{CrGlBDate}" });

                            foreach (var queryRange in setupRule.Rule.Criterias.Where(x => !x.IsEnt1 && x.Name != "SimplCrGlTp"))
                                setupRule.Rule.Grouping.Add(new Grouping { Id = LongIdGenerator.GetNext(), IsEnt1 = false, Script = "{" + queryRange.Name + "}" });

                            if (setupRule.Rule.Grouping.All(g => g.IsEnt1))
                                setupRule.Rule.Grouping.Add(new Grouping { IsEnt1 = false, IsCorrelated = false, Script = "*" });
                        }

                        // The mapped type ids are passed as comma-separated parameter values, e.g.
                        // left-map ids 3 and 7 give BnkTp1 = "3, 7"; an empty map gives an empty
                        // string.
                        setupRule.ActualParamValues.Add("BnkTp1", string.Join(", ", cor.LeftMap.Select(x => x.Id).ToArray()));
                        setupRule.ActualParamValues.Add("GlTp1", string.Join(", ", cor.RightMap.Select(x => x.Id).ToArray()));

                        // A zero discrepancy amount sets no DiscrepancyLimit parameter. Note that
                        // the percentage flag selects the scaled expression and the non-percentage
                        // branch selects the plain number. For example, a percentage of 2.5
                        // renders as "2.5 * (ABS(CrBnkAmnt)/100)".
                        if (cor.DiscrAmount != 0)
                        {
                            // Amounts are formatted with the invariant culture and at most three
                            // decimals, so the SQL always uses a dot separator, e.g. 12.5 becomes
                            // "12.5".
                            string disc = cor.DiscrIsPercentage ? cor.DiscrAmount.ToString("0.###", CultureInfo.InvariantCulture) + " * (ABS(CrBnkAmnt)/100)" : cor.DiscrAmount.ToString("0.###", CultureInfo.InvariantCulture);
                            setupRule.ActualParamValues.Add("DiscrepancyLimit", disc);
                        }

                        elseRules.Add(setupRule);
                    }
                }
            }

            return elseRules;
        }


        /// <summary>
        /// Adds to the base audit statements a statement that copies each GL statement row whose id
        /// is listed in the given ids table into RC_STMGL_A, with REVTYPE 1 and the revision number
        /// read from the #revData temp table.
        /// </summary>
        protected override IList<string> CreateAuditEntities(string resultsTableName, string pE2IdsTableName, string pE2IdColName, IDictionary<string, string> prms, bool isGeneration = false)
        {
            IList<string> sqls = base.CreateAuditEntities(resultsTableName, pE2IdsTableName, pE2IdColName, prms, isGeneration);

            string sql_gl =
@"/*-NO_IN_REPLACE-*/
INSERT INTO RC_STMGL_A (REVTYPE, ISDEBIT, TRNDATE, VALUEDATE, TRNAMOUNT, AMOUNT, DESCRIPTION, DESCRIPTION2, VOUCHERNB, CHEQUENB, DOCUMENTNB, EXTERNALREF, USEINBALANCEVAL, USEINBALANCETRN, RC2GLA_ID, GLSTTP_ID, CUR_ID, STMGL_ID, REV)
SELECT 1, ISDEBIT, TRNDATE, VALUEDATE, TRNAMOUNT, AMOUNT, DESCRIPTION, DESCRIPTION2, VOUCHERNB, CHEQUENB, DOCUMENTNB, EXTERNALREF, USEINBALANCEVAL, USEINBALANCETRN,RC2GLA_ID, GLSTTP_ID, CUR_ID, STMGL_ID, (SELECT REVNUM FROM #revData)
FROM RC_STMGL WHERE STMGL_ID IN (SELECT " + pE2IdColName + " FROM " + pE2IdsTableName + ")";
            // The GL audit statement is appended after the base statements, so #revData must
            // already exist when the list runs.
            sqls.Add(sql_gl);

            return sqls;
        }

        /// <summary>
        /// Builds a statement that records, for the account in the "Acc" parameter, the earliest
        /// transaction date among bank entries in reconciliation or cancellation results. Over an
        /// empty result set MIN gives NULL, and the outer TRNDATE IS NOT NULL filter then inserts
        /// no row.
        /// </summary>
        protected override string GetSqlBalanceForEnt1(string currentResultTableName, EntityWithExtenders<User, int> currentUser, string accTableName, IDictionary<string, string> ruleActualParams)
        {
            if (ruleActualParams == null) throw new ArgumentNullException("ruleActualParams");
            return string.Format(Cult.Inv(), @"/*-NO_IN_REPLACE-*/
INSERT INTO RC_BALI_ACC_WM (BALI_ACC_WM_ID, RC2ACC_ID, DATE)
SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), '{3}', TRNDATE
FROM(
SELECT MIN(TRNDATE) TRNDATE
FROM {0}, {0}_e1, RC_STMBNK
WHERE {0}.RESTP IN ({1}, {2})
AND {0}.ID = {0}_e1.ID
AND {0}_e1.E1_ID = RC_STMBNK.STMBNK_ID
) T
WHERE TRNDATE IS NOT NULL",
            currentResultTableName,
            ((byte)RcnType.Reconciliation).ToStringInvariant(),
            ((byte)RcnType.Cancellation).ToStringInvariant(), SqlLiteral(ruleActualParams["Acc"]));
        }

        /// <summary>
        /// Like the bank version, but grouped by GL account, so each GL account that has entries in
        /// reconciliation or cancellation results gets one row with its earliest transaction date.
        /// </summary>
        protected override string GetSqlBalanceForEnt2(string currentResultsTableName, EntityWithExtenders<User, int> currentUser)
        {
            return string.Format(Cult.Inv(), @"/*-NO_IN_REPLACE-*/
INSERT INTO RC_BALI_GLACC_WM (BALI_GLACC_WM_ID, RC2GLA_ID, DATE)
SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), RC2GLA_ID, TRNDATE
FROM(
SELECT RC_STMGL.RC2GLA_ID, MIN(TRNDATE) TRNDATE
FROM {0}, {0}_e2, RC_STMGL
WHERE {0}.RESTP IN ({1}, {2})
AND {0}.ID = {0}_e2.ID
AND {0}_e2.E2_ID = RC_STMGL.STMGL_ID
GROUP BY RC2GLA_ID
) T
WHERE TRNDATE IS NOT NULL",
            currentResultsTableName,
            ((byte)RcnType.Reconciliation).ToStringInvariant(),
            ((byte)RcnType.Cancellation).ToStringInvariant());
        }

        /// <summary>
        /// Only reconciliation rules checking RC_STMGL get an extra condition that leaves
        /// balancing-origin GL entries out of the duplicate check; every other case returns an
        /// empty string, so the caller's SQL is left as it is.
        /// </summary>
        protected override string ExludeFromDuplicateCheckSQLCondition(RuleType ruleTp, string tableName, string idToCheck)
        {
            if (ruleTp == RuleType.Reconciliation)
                if (tableName == "RC_STMGL")
                    return " AND NOT EXISTS(SELECT 1 FROM RC_STMGL G WHERE " + idToCheck + " = G.STMGL_ID AND G.ORIGIN = " + StatementOriginRec.Balancing.Id.ToStringInvariant() + ") ";

            return "";
        }
        /// <summary>
        /// Extends the base deletion of pre-reconciled results with the removal of balancing GL
        /// entries that belong to those results.
        /// </summary>
        protected override IEnumerable<string> DeletePrerec(string stateUpdSql, string currentResultsTableName)
        {
            var sqls = base.DeletePrerec(stateUpdSql, currentResultsTableName);

            // Selects the ids of balancing-origin GL statements that are linked through the GL
            // result link table to results listed in the prerec-to-delete table.
            string sqlBal = string.Format(Cult.Inv(),
@"/*-NO_IN_REPLACE-*/
SELECT E2.{1} FROM {0} E2
INNER JOIN {2} RESE2 ON E2.{1} = RESE2.{1}
INNER JOIN {5} PREREC ON RESE2.{3} = PREREC.{3}
WHERE E2.ORIGIN = {4}",
                 EntityMetaDataManager.EntityMetaData(typeof(GlStatement)).TableName
                , EntityMetaDataManager.EntityMetaData(typeof(GlStatement)).PKName
                , EntityMetaDataManager.EntityMetaData(typeof(RcnBnkGl2Gl)).TableName
                , EntityMetaDataManager.EntityMetaData(typeof(RcnBnkGlResult)).PKName
                , StatementOriginRec.Balancing.Id.ToStringInvariant()
                , AnalyzePrerecTableHelper.PrerecToDelTableName
            );

            // The temp table is filled right away, while the delete statement is only returned, so
            // the ids are captured before the base statements change the links.
            TempTblRes res = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(sqlBal, AnalyzePrerecTableHelper.BalTableName, true);

            LogAdd("Deleted [" + res.RecordsAffected.ToStringInvariant() + "] balancing entries");

            // The actual temp table name is stored in the shared helper, and the delete statement
            // below is built from that stored name.
            AnalyzePrerecTableHelper.BalTableName = res.TableName;

            string sqlDelBal = string.Format(Cult.Inv(),
@"/*-NO_IN_REPLACE-*/
DELETE FROM {0} WHERE {1} IN (SELECT {1} FROM {2})",
EntityMetaDataManager.EntityMetaData(typeof(GlStatement)).TableName,
EntityMetaDataManager.EntityMetaData(typeof(GlStatement)).PKName,
AnalyzePrerecTableHelper.BalTableName);

            // Union keeps the base statements first and the balancing delete last, and it also
            // drops duplicate statement strings.
            return sqls.Union(new[] { sqlDelBal });
        }

        /// <summary>
        /// For reconciliation rules, adds statements that create a balancing GL entry for every
        /// result with a nonzero discrepancy; other rule types return only the base statements.
        /// </summary>
        protected override IEnumerable<string> GetFinalStoreSqls(string currentResultsTableName,
            IDictionary<string, string> prms, RuleType ruleType, RcnProcess process)
        {
            if (prms == null) throw new ArgumentNullException("prms");
            IEnumerable<string> ret = base.GetFinalStoreSqls(currentResultsTableName, prms, ruleType, process);

            if (ruleType != RuleType.Reconciliation) return ret;

            // A sliding reconciliation date is resolved to a fixed SQL date, and the creation time
            // is taken in UTC.
            string reconDateSql = SlidingDateCalculator.FixSlidingDate(prms["ReconDate"]);
            string creationDateTime = SlidingDateCalculator.ConvertDateToSQLDateStr(DateTimeHelper.UtcNow);
            string accId = prms["Acc"];

            // The Account2Rec extender is read from the generic account, which is loaded without
            // eager loading.
            Account2Rec acc = (Account2Rec)IocContainer.Get<IRepository<Account, long>>()
                .GetWithExtenders(long.Parse(accId), EagerLoadingMode.None)
                .Extenders[typeof(Account2Rec)];

            DiscrepancyLimit disc = IocContainer.Get<IDiscrepancyLimitRepository>().GetDiscrepancyLimitByAccount(acc, DiscrepancyApplicability.Automatic);

            var curUsr = IocContainer.Get<IUserSession>().CurrentUser;

            // Without an automatic discrepancy limit for the account, no balancing entries are
            // created.
            if (disc == null) return ret;

            // Each nonzero discrepancy becomes one GL entry on the first GL account linked to the
            // account (TOP 1), with the limit's balancing GL type. For example, Discr = -15.5
            // gives ISDEBIT 1 and AMOUNT 15.5, while Discr = 8 gives ISDEBIT 0 and AMOUNT 8. The
            // result id is reused as the statement id, and the statement is dated on the
            // reconciliation date.
            string sql_glStmt = string.Format(Cult.Inv(),
@"/*-NO_IN_REPLACE-*/
INSERT INTO RC_STMGL(STMGL_ID, VER, ORIGIN, ORIGINFLAGS, GLSTTP_ID, RC2GLA_ID, ISDEBIT, AMOUNT, CUR_ID, TRNAMOUNT, TRNDATE, VALUEDATE, DESCRIPTION, CREATIONDATETIME, MODIFICATIONDATETIME, USR_ID, RECSTATE, USEINBALANCEVAL, USEINBALANCETRN, HASWARNINGS, XEYESTATE )
SELECT R.RESID, 1, {2}, {7}, {4}, GL.GLACC_ID , CASE WHEN Discr < 0 THEN 1 ELSE 0 END , ABS(Discr), GL.CUR_ID, ABS(Discr), {3}, {3}, 'Balancing', {5}, {5}, {6}, 2, 1, 1, 0, 0
FROM {0} R, (SELECT TOP 1 GLACC_ID, CUR_ID FROM GS_GLACC INNER JOIN RC_RC2GLA ON RC_RC2GLA.RC2GLA_ID = GS_GLACC.GLACC_ID WHERE RC2ACC_ID = '{1}') GL
WHERE R.Discr <> 0",
currentResultsTableName
, SqlLiteral(prms["Acc"])
, StatementOriginRec.Balancing.Id.ToStringInvariant()
, reconDateSql
, disc.BalancingGlType.Id.ToStringInvariant()
, creationDateTime
, curUsr.Entity.Id.ToStringInvariant()
, ((byte)1).ToStringInvariant());

            // Links each new balancing entry to its result as a non-cancellation GL side, reusing
            // the result id for the link id, the statement id and the result reference.
            string sql_bnk2GlE2 = string.Format(Cult.Inv(),
@"/*-NO_IN_REPLACE-*/
INSERT INTO RC_STMBNK2GL_E2 (STMBNK2GL_E2_ID, STMGL_ID, STMBNK2GL_ID, ISCANCELLATION)
SELECT R.RESID, R.RESID, R.RESID, 0
FROM {0}  R WHERE R.Discr <> 0 ", currentResultsTableName);

            // The statement insert comes before the link insert, so the link can refer to the new
            // GL statement.
            return ret.Union(new[] { sql_glStmt, sql_bnk2GlE2 });
        }

        /// <summary>
        /// Fills the main result insert template with the account columns, the discrepancy and the
        /// two sums, and with the resolved reconciliation date.
        /// </summary>
        protected override string TuneInsertMainResultSql(string sql, Dictionary<string, string> prms, RuleType ruleType)
        {
            if (sql == null) throw new ArgumentNullException("sql");
            if (prms == null) throw new ArgumentNullException("prms");

            //Replace Fields list values for Insert into temp Main Result table
            sql = sql.Replace("{InsertFieldsList}", ", RC2ACC_ID, DISCREPANCY, ISDISCREPANCYDEBIT, SUM1, SUM2")
                     .Replace("{ReconciliationDate}", SlidingDateCalculator.FixSlidingDate(prms["ReconDate"]));

            // Cancellation rules store a zero discrepancy and a zero debit flag, with both sums
            // taken from the same side. Reconciliation stores the absolute discrepancy, a debit
            // flag of 1 for a negative discrepancy, and the bank and GL sums. Other rule types get
            // only the insert list and the date filled in.
            switch (ruleType)
            {
                case RuleType.Ent1Cancellation:
                    return sql.Replace("{SelectFieldsList}",
                        ", '" + SqlLiteral(prms["Acc"]) + "', 0, 0, CrBnkAmnt1, CrBnkAmnt2 ");

                case RuleType.Ent2Cancellation:
                    return sql.Replace("{SelectFieldsList}",
                        ", '" + SqlLiteral(prms["Acc"]) + "', 0, 0, CrGlAmnt1, CrGlAmnt2 ");

                case RuleType.Reconciliation:
                    return sql.Replace("{SelectFieldsList}",
                        ", '" + SqlLiteral(prms["Acc"]) + "', ABS(Discr), CASE WHEN Discr < 0 THEN 1 ELSE 0 END, CrBnkAmnt, CrGlAmnt ");

                default: return sql;
            }
        }

        /// <summary>
        /// Sums all statistics rows of the operation's run, writes four summary texts into the
        /// operation's existing statistics entries, and optionally records the totals per operation
        /// code.
        /// </summary>
        protected override ISet<OperationStatistics> GetStatisticsWithResultString(OperationRegistry operation, IDictionary<OperationStatistics.OperationCodeEnum, RecResultWithLink> dict)
        {
            if (operation == null) throw new ArgumentNullException("operation");

            var statRepo = IocContainer.Get<IRepository<RcnEngineStat, long>>();
            long recResult = 0;
            long recEnt1 = 0;
            long recEnt2 = 0;
            long recEnt2Bal = 0;
            long preResult = 0;
            long prEnt1New = 0;
            long prEnt2New = 0;
            long prEnt2NewBal = 0;
            long cnclResult = 0;
            long cnclEnt1 = 0;
            long cnclEnt2 = 0;
            long prCnclResult = 0;
            long prCnclEnt1 = 0;
            long prCnclEnt2 = 0;
            long operationId = operation.Id;

            ISet<OperationStatistics> ret = operation.OperationStatistics;

            // The Any check keeps every counter at zero when the run has no statistics rows,
            // instead of calling First on an empty query.
            if (statRepo.Queryable.Any(x => x.Run.Id == operationId))
            {
                var res = statRepo.Queryable.Where(x => x.Run.Id == operationId)
                    .GroupBy(x => x.Run.Id)
                    .Select(x => new
                                   {
                                       RecResults = x.Sum(el => el.RecResults),
                                       RecEnt1 = x.Sum(el => el.RecEnt1),
                                       RecEnt2 = x.Sum(el => el.RecEnt2),
                                       RecEnt2Bal = x.Sum(el => el.RecEnt2Bal),
                                       PreResults = x.Sum(el => el.PreResults),
                                       PreEnt1New = x.Sum(el => el.PreEnt1New),
                                       PreEnt2New = x.Sum(el => el.PreEnt2New),
                                       PreEnt2NewBal = x.Sum(el => el.PreEnt2NewBal),
                                       Cncl1Results = x.Sum(el => el.Cncl1Results),
                                       Cncl2Results = x.Sum(el => el.Cncl2Results),
                                       CnclEnt1 = x.Sum(el => el.CnclEnt1),
                                       CnclEnt2 = x.Sum(el => el.CnclEnt2),
                                       PreCncl1Results = x.Sum(el => el.PreCncl1Results),
                                       PreCncl2Results = x.Sum(el => el.PreCncl2Results),
                                       PreCnclEnt1 = x.Sum(el => el.PreCnclEnt1),
                                       PreCnclEnt2 = x.Sum(el => el.PreCnclEnt2)
                                   })
                    .First();

                recResult = res.RecResults;
                recEnt1 = res.RecEnt1;
                recEnt2 = res.RecEnt2;
                recEnt2Bal = res.RecEnt2Bal;
                preResult = res.PreResults;
                prEnt1New = res.PreEnt1New;
                prEnt2New = res.PreEnt2New;
                prEnt2NewBal = res.PreEnt2NewBal;
                // Cancellation totals add the bank-side and GL-side counts, e.g. 3 bank-side and 2
                // GL-side cancellations give 5 results.
                cnclResult = res.Cncl1Results + res.Cncl2Results;
                cnclEnt1 = res.CnclEnt1;
                cnclEnt2 = res.CnclEnt2;
                prCnclResult = res.PreCncl1Results + res.PreCncl2Results;
                prCnclEnt1 = res.PreCnclEnt1;
                prCnclEnt2 = res.PreCnclEnt2;
            }

            string recStr = "Results: " + recResult.ToStringInvariant() + ";" + Environment.NewLine + "Bank Entries: " + recEnt1.ToStringInvariant() + ";" + Environment.NewLine + "GL Entries: " + recEnt2.ToStringInvariant() + "; Balancing GL Entries: " + recEnt2Bal.ToStringInvariant() + ";";
            string preStr = "Results: " + preResult.ToStringInvariant() + ";" + Environment.NewLine + "Bank Entries: " + prEnt1New.ToStringInvariant() + ";" + Environment.NewLine + "GL Entries: " + prEnt2New.ToStringInvariant() + "; Balancing GL Entries: " + prEnt2NewBal.ToStringInvariant() + ";";
            string cnclStr = "Results: " + cnclResult.ToStringInvariant() + ";" + Environment.NewLine + "Bank Entries: " + cnclEnt1.ToStringInvariant() + ";" + Environment.NewLine + "GL Entries: " + cnclEnt2.ToStringInvariant() + ";";
            string prCnclStr = "Results: " + prCnclResult.ToStringInvariant() + ";" + Environment.NewLine + "Bank Entries: " + prCnclEnt1.ToStringInvariant() + ";" + Environment.NewLine + "GL Entries: " + prCnclEnt2.ToStringInvariant() + ";";

            // First throws if the operation lacks a statistics entry for any of the four codes, so
            // each of those entries must already exist.
            ret.First(x => x.OperationCode == OperationStatistics.OperationCodeEnum.Reconciled
                  .ToStringEnum())
                .Result = recStr;

            ret.First(x => x.OperationCode == OperationStatistics.OperationCodeEnum.Preconciled
                .ToStringEnum())
                .Result = preStr;

            ret.First(x => x.OperationCode == OperationStatistics.OperationCodeEnum.Cancelled
                .ToStringEnum())
                .Result = cnclStr;

            ret.First(x => x.OperationCode == OperationStatistics.OperationCodeEnum.PreCancelled
                .ToStringEnum())
                .Result = prCnclStr;

            // The per-code dictionary is optional; when given, each total is recorded under the
            // operation's job id.
            if (dict != null)
            {
                AddOrUpdateOperationResult(dict, OperationStatistics.OperationCodeEnum.Reconciled, operation.Job.Id, recResult);
                AddOrUpdateOperationResult(dict, OperationStatistics.OperationCodeEnum.Preconciled, operation.Job.Id, preResult);
                AddOrUpdateOperationResult(dict, OperationStatistics.OperationCodeEnum.Cancelled, operation.Job.Id, cnclResult);
                AddOrUpdateOperationResult(dict, OperationStatistics.OperationCodeEnum.PreCancelled, operation.Job.Id, prCnclResult);
            }

            return ret;
        }

        /// <summary>
        /// Ties the new statistics row to the account from the "Acc" parameter through a proxy,
        /// without loading the account.
        /// </summary>
        protected override void FineTuneInitialStatistics(RcnEngineStat stat, IDictionary<string, string> prms)
        {
            if (stat == null) throw new ArgumentNullException(nameof(stat));
            if (prms == null) throw new ArgumentNullException("prms");
            stat.Account = IocContainer.Get<IRepository<Account2Rec, long>>().GetProxy(long.Parse(prms["Acc"]));
        }

        /// <summary>
        /// Adds to each rule's counters for the current run the counts from the results table, and
        /// only rules that appear in the results table are updated. Reconciliation type rows feed
        /// the REC counters and proposition rows feed the PRE counters; a nonzero discrepancy
        /// counts as one balancing entry. New pre-reconciled entries count only when CURSTATE is 1
        /// and NEWSTATE is 1 or 2.
        /// </summary>
        protected override string GetStatSql(string tableName, string resTableName, long currRunID)
        {
            return string.Format(Cult.Inv(),
               @"/*-NO_IN_REPLACE-*/
UPDATE {0}
SET RECRESULTS += (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2}),
    RECENT1 += (SELECT COUNT(*) FROM {1}, {1}_e1 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2} AND {1}.ID = {1}_e1.ID),
    RECENT2 += (SELECT COUNT(*) FROM {1}, {1}_e2 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2} AND {1}.ID = {1}_e2.ID),
    RECENT2BAL += (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {2} AND Discr <> 0),
    PREENT2NEWBAL += (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3} AND Discr <> 0),
    PRERESULTS += (SELECT COUNT(*) FROM {1} WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3}),
    PREENT1NEW += (SELECT COUNT(*) FROM {1}, {1}_e1 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3} AND {1}.ID = {1}_e1.ID AND {1}_e1.CURSTATE = 1 AND {1}_e1.NEWSTATE IN (1,2)),
    PREENT2NEW += (SELECT COUNT(*) FROM {1}, {1}_e2 WHERE {0}.RUL_ID = {1}.RUL_ID AND {1}.RESTP = {3} AND {1}.ID = {1}_e2.ID AND {1}_e2.CURSTATE = 1 AND {1}_e2.NEWSTATE IN (1,2))
WHERE RUNID = {4} AND RUL_ID IN (SELECT RUL_ID FROM {1})",
               tableName,
               resTableName,
               ((byte)RcnType.Reconciliation).ToStringInvariant(),
               ((byte)RcnType.ReconProposition).ToStringInvariant(),
               currRunID.ToStringInvariant());
        }

        /// <summary>
        /// Appends the run's balancing count or cancellation group counts to the base summary;
        /// First throws if the run has no statistics rows.
        /// </summary>
        protected override string GetStatResults(RuleType ruleType, IRepository<RcnEngineStat, long> statRepo, long currRunID)
        {
            if (statRepo == null) throw new ArgumentNullException(nameof(statRepo));

            if (ruleType == RuleType.Reconciliation)
            {
                var res = statRepo.Queryable.Where(x => x.Run.Id == currRunID).GroupBy(x => x.Run.Id).Select(x => new
                {
                    RunID = x.Key,
                    RecEnt2Bal = x.Sum(el => el.RecEnt2Bal)
                }).First();

                return base.GetStatResults(ruleType, statRepo, currRunID) + " BalancingRecords = " +
                        res.RecEnt2Bal.ToStringInvariant() + ";";
            }
            else if (ruleType == RuleType.Ent1Cancellation)
            {
                var res = statRepo.Queryable.Where(x => x.Run.Id == currRunID).GroupBy(x => x.Run.Id).Select(x => new
                {
                    RunID = x.Key,
                    Cncl1Results = x.Sum(el => el.Cncl1Results),
                    PreCncl1Results = x.Sum(el => el.PreCncl1Results)
                }).First();

                return base.GetStatResults(ruleType, statRepo, currRunID) + " Cancelated Groups=" +
                        res.Cncl1Results.ToStringInvariant() + "; PreCancelated Groups=" +
                        res.PreCncl1Results.ToStringInvariant() + ";";
            }
            else if (ruleType == RuleType.Ent2Cancellation)
            {
                var res = statRepo.Queryable.Where(x => x.Run.Id == currRunID).GroupBy(x => x.Run.Id).Select(x => new
                {
                    RunID = x.Key,
                    Cncl2Results = x.Sum(el => el.Cncl2Results),
                    PreCncl2Results = x.Sum(el => el.PreCncl2Results)
                }).First();

                return base.GetStatResults(ruleType, statRepo, currRunID) + " Cancelated Groups=" +
                        res.Cncl2Results.ToStringInvariant() + "; PreCancelated Groups=" +
                        res.PreCncl2Results.ToStringInvariant() + ";";
            }
            // Rule types other than the three handled above get an empty string and not the base
            // summary.
            return string.Empty;
        }

        /// <summary>
        /// The bank side always uses the base field name. On the GL side, reconciliation uses
        /// CrGlAmnt, bank-side cancellation uses CrBnkAmnt2, and every other rule type uses
        /// CrGlAmnt2.
        /// </summary>
        protected override string GetAmntFieldName(bool isEnt1, RuleType ruleType)
        {
            return isEnt1
                ? base.GetAmntFieldName(true, ruleType)
                : ruleType == RuleType.Reconciliation
                ? "CrGlAmnt"
                : ruleType == RuleType.Ent1Cancellation ? "CrBnkAmnt2" : "CrGlAmnt2";
        }

        /// <summary>
        /// Loads the account without eager loading only to read its code; the id must parse as a
        /// long.
        /// </summary>
        protected override string GetAccountCode(string accId)
        {
            return IocContainer.Get<IRepository<AccountBaseCompany, long>>().Get(long.Parse(accId), EagerLoadingMode.None).Code;
        }

        /// <summary>
        /// The account is loaded with details only when the direction can be redefined; otherwise
        /// the helper receives null.
        /// </summary>
        protected override bool IsOppositeAccDirection(string accId)
        {
            return RcnInfoHelper.IsOppositeDirectionByAccount(
                IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value
                    ? IocContainer.Get<IRepository<Account2Rec, long>>().Get(long.Parse(accId), EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations)
                    : null);
        }

        /// <summary>
        /// Account metadata for the base engine comes from the bank balance impact entity.
        /// </summary>
        protected override EntityMapMetaData GetAccountMetadata()
        {
            return EntityMetaDataManager.EntityMetaData(typeof(BnkBalanceImpact));
        }
    }
}
