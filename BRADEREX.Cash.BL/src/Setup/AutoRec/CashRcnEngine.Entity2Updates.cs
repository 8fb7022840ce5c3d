/*
 * Builds, without running them, ordered lists of SQL UPDATE statements for the cash flow side of a
 * reconciliation run. They are driven by a result table whose name is passed in, plus its
 * companion tables with suffixes _e1 and _e2, which link each result ID to bank transaction IDs
 * (E1_ID) and cash flow IDs (E2_ID). UpdateEntity2 marks matched flows Actual and then spreads the
 * Reconciled state to intercompany counterpart flows, found through a shared TRN_ID or through
 * payment schedule links. EditEnt2ByCopyScheme handles each rule that has a copy scheme: it resets
 * result type and reconciliation state for rows chosen by the scheme's filter, then copies bank
 * transaction data into the flows still Reconciled or PreReconciled. Each list must be run in
 * order, because later statements select rows by STATUS and RECSTATE values that earlier ones
 * write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using NHibernate;
using BRADEREX.Cash.BL.Data;
using NHibernate.Persister.Entity;
using BRADEREX.Cash.BL.RecEngine;
using MiroLin.Tech.BL.BalanceEngine;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
    public partial class CashRcnEngine : RcnEngineBase<BankTransaction, long,
        CashFlow, long,
        CashRcnProcess, CashRcnProcess2Rule,
        CashRcnProcessParams, CashRcnProcess2Params,
        CashRcnRule, CashRcnPrm,
        RcnBnkFlowResult, RcnBnkFlow2Bnk, RcnBnkFlow2Flow,
        CashRcnEngineStat, Account2Cash, CashRcnRuleElement>
    {
        /// <summary>
        /// Returns the statement that sets matched flows to Actual, followed by the two
        /// intercompany statements. Only e2Md is checked for null. prms must contain the key "Acc",
        /// since First throws InvalidOperationException when no entry matches.
        /// </summary>
        protected override IEnumerable<string> UpdateEntity2(string currentResultTableName, EntityMapMetaData e2Md,
            IDictionary<string, string> prms) {
            if (e2Md == null) {
                throw new ArgumentNullException("e2Md");
            }

            var sqls = new List<string>();

            var acc = prms.First(e => e.Key == "Acc").Value;
            // Called while the list is still being built, with the "Acc" value and the result
            // table name, so the call itself happens before any statement returned here is
            // executed.
            SetBudgetCodesToReconciledCF(e2Md, acc, currentResultTableName);
            //Обновляем статусы CF
            var sqlStatus = "/*-NO_IN_REPLACE-*/\r\n" +
                "UPDATE " + e2Md.TableName + " SET STATUS = " + CashFlowStatus.Actual.ToStringEnumVal() + @"
WHERE " + e2Md.PKName + @" IN
(SELECT " + e2Md.PKName + @" FROM " + e2Md.TableName + @" FLW INNER JOIN " + currentResultTableName +
                "_e2 RES2 ON RES2.E2_ID = FLW." + e2Md.PKName + @" INNER JOIN " + currentResultTableName +
                @" RES ON RES2.ID = RES.ID
WHERE FLW.RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " +
                ReconciledEntityState.PreReconciled.ToStringEnumVal() + @"))";
            // The status statement picks flows that appear in the _e2 table joined to a row of the
            // result table and whose RECSTATE is Reconciled or PreReconciled. Only STATUS changes;
            // RECSTATE keeps its value.
            sqls.Add(sqlStatus);
            // Appended after the status update because the schedule-based intercompany statement
            // tests STATUS = Actual on flows listed in _e2, which that update has just set.
            var sqlForIntercoFlows = UpdateIntercoFlows(currentResultTableName, e2Md);
            sqls.AddRange(sqlForIntercoFlows);

            return sqls;
        }

        /// <summary>
        /// обновление интеркомпаний
        /// </summary>
        private static IEnumerable<string> UpdateIntercoFlows(string currentResultTableName, EntityMapMetaData e2Md) {
            // Marks as Actual and Reconciled each flow with a non-null TRN_ID whose account
            // (CSH2ACC_ID in GS_ACC_BASE) has ISINTERCO = 1 and that shares its TRN_ID with a flow
            // listed in _e2 and already Reconciled. Example: flow 10 in _e2, Reconciled, TRN_ID
            // 55; flow 11 on an interco account with TRN_ID 55 becomes Reconciled. Flows with any
            // row in DI_PMNSCH_B2CSFL are excluded here and left to the schedule-based statement.
            var sqlForIntercoFlowsSync = $@"/*-NO_IN_REPLACE-*/
UPDATE {e2Md.TableName} SET STATUS = {CashFlowStatus.Actual.ToStringEnumVal()}, RECSTATE = {((byte)ReconciledEntityState.Reconciled).ToStringInvariant()}
WHERE TRN_ID IS NOT NULL AND
{e2Md.PKName} IN ( SELECT CF2.{e2Md.PKName} TARGETCF FROM {e2Md.TableName} CF1, {e2Md.TableName} CF2, GS_ACC_BASE ACC WHERE ACC.ACC_ID = CF2.CSH2ACC_ID AND ACC.ISINTERCO = 1
AND CF1.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND CF1.RECSTATE = {((byte)ReconciledEntityState.Reconciled).ToStringInvariant()} AND CF2.TRN_ID = CF1.TRN_ID) AND
{e2Md.PKName} NOT IN (SELECT {e2Md.PKName} FROM DI_PMNSCH_B2CSFL)";

            // DAT gathers every schedule-to-flow link from four schedule sources (TL, SL, TB, TD)
            // with PRPINTERCOACCOUNTS = 1, limited to schedules that have at least one flow listed
            // in _e2 with STATUS Actual. RN numbers the flows of each schedule by primary key,
            // ascending. Despite its name, ISINTERCO is 0 when the flow is listed in _e2, Actual
            // and Reconciled, and 1 otherwise, so 0 marks flows this run has already reconciled.
            var async = $@"
WITH DAT AS
(
SELECT SCH2FL.SCHDL_ID, SCH2FL.{e2Md.PKName}, TL.PRPINTERCOFLOWSTYPE, ROW_NUMBER() OVER (PARTITION BY SCH2FL.SCHDL_ID ORDER BY SCH2FL.{e2Md.PKName}) AS RN 
,(CASE WHEN CF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND CF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()} AND CF.RECSTATE = {((byte)ReconciledEntityState.Reconciled).ToStringInvariant()} THEN 0 ELSE 1 END) AS ISINTERCO
FROM DI_PMNSCH_B2CSFL SCH2FL, DI_TL_SCHDL TLSCHL, DI_TL TL, {e2Md.TableName} CF
WHERE 
SCH2FL.SCHDL_ID = TLSCHL.SCHDL_ID AND TL.TL_ID = TLSCHL.TL_ID AND CF.{e2Md.PKName} = SCH2FL.{e2Md.PKName} AND TL.PRPINTERCOACCOUNTS = 1
AND SCH2FL.SCHDL_ID IN (SELECT SCHDL_ID FROM DI_PMNSCH_B2CSFL SUBSCH2FL, {e2Md.TableName} SUBCF WHERE SUBSCH2FL.{e2Md.PKName} = SUBCF.{e2Md.PKName} AND SUBCF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND SUBCF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()}) 
UNION ALL
SELECT SCH2FL.SCHDL_ID, SCH2FL.{e2Md.PKName}, SL.PRPINTERCOFLOWSTYPE, ROW_NUMBER() OVER (PARTITION BY SCH2FL.SCHDL_ID ORDER BY SCH2FL.{e2Md.PKName}) AS RN 
,(CASE WHEN CF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND CF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()} AND CF.RECSTATE = {((byte)ReconciledEntityState.Reconciled).ToStringInvariant()} THEN 0 ELSE 1 END) AS ISINTERCO
FROM DI_PMNSCH_B2CSFL SCH2FL, DI_SL_SCHDL SLSCHL, DI_SL SL, {e2Md.TableName} CF
WHERE 
SCH2FL.SCHDL_ID = SLSCHL.SCHDL_ID AND SL.SL_ID = SLSCHL.SL_ID AND CF.{e2Md.PKName} = SCH2FL.{e2Md.PKName} AND SL.PRPINTERCOACCOUNTS = 1
AND SCH2FL.SCHDL_ID IN (SELECT SCHDL_ID FROM DI_PMNSCH_B2CSFL SUBSCH2FL, {e2Md.TableName} SUBCF WHERE SUBSCH2FL.{e2Md.PKName} = SUBCF.{e2Md.PKName} AND SUBCF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND SUBCF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()})
UNION ALL
SELECT SCH2FL.SCHDL_ID, SCH2FL.{e2Md.PKName}, TB.PRPINTERCOFLOWSTYPE, ROW_NUMBER() OVER (PARTITION BY SCH2FL.SCHDL_ID ORDER BY SCH2FL.{e2Md.PKName}) AS RN 
,(CASE WHEN CF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND CF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()} AND CF.RECSTATE = {((byte)ReconciledEntityState.Reconciled).ToStringInvariant()} THEN 0 ELSE 1 END) AS ISINTERCO
FROM DI_PMNSCH_B2CSFL SCH2FL, DI_TB_SCHDL TBSCHL, DI_TB TB, {e2Md.TableName} CF
WHERE 
SCH2FL.SCHDL_ID = TBSCHL.SCHDL_ID AND TB.TB_ID = TBSCHL.TB_ID AND CF.{e2Md.PKName} = SCH2FL.{e2Md.PKName} AND TB.PRPINTERCOACCOUNTS = 1
AND SCH2FL.SCHDL_ID IN (SELECT SCHDL_ID FROM DI_PMNSCH_B2CSFL SUBSCH2FL, {e2Md.TableName} SUBCF WHERE SUBSCH2FL.{e2Md.PKName} = SUBCF.{e2Md.PKName} AND SUBCF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND SUBCF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()})
UNION ALL
SELECT SCH2FL.SCHDL_ID, SCH2FL.{e2Md.PKName}, TD.PRPINTERCOFLOWSTYPE, ROW_NUMBER() OVER (PARTITION BY SCH2FL.SCHDL_ID ORDER BY SCH2FL.{e2Md.PKName}) AS RN 
,(CASE WHEN CF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND CF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()} AND CF.RECSTATE = {((byte)ReconciledEntityState.Reconciled).ToStringInvariant()} THEN 0 ELSE 1 END) AS ISINTERCO
FROM DI_PMNSCH_B2CSFL SCH2FL, DI_TD_SCHDL TDSCHL, DI_TD TD, {e2Md.TableName} CF
WHERE 
SCH2FL.SCHDL_ID = TDSCHL.SCHDL_ID AND TD.TD_ID = TDSCHL.TD_ID AND CF.{e2Md.PKName} = SCH2FL.{e2Md.PKName} AND TD.PRPINTERCOACCOUNTS = 1
AND SCH2FL.SCHDL_ID IN (SELECT SCHDL_ID FROM DI_PMNSCH_B2CSFL SUBSCH2FL, {e2Md.TableName} SUBCF WHERE SUBSCH2FL.{e2Md.PKName} = SUBCF.{e2Md.PKName} AND SUBCF.{e2Md.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2) AND SUBCF.STATUS = {CashFlowStatus.Actual.ToStringEnumVal()})
)
UPDATE {e2Md.TableName} SET STATUS = {CashFlowStatus.Actual.ToStringEnumVal()}, RECSTATE = {((byte)ReconciledEntityState.Reconciled).ToStringInvariant()}
WHERE {e2Md.PKName} IN (
SELECT {e2Md.PKName} FROM DAT D
WHERE
SCHDL_ID IN (SELECT SCHDL_ID FROM DAT WHERE DAT.ISINTERCO = 0) AND
{e2Md.PKName} IN (
SELECT D1.{e2Md.PKName} FROM DAT D1 WHERE D1.RN IN (SELECT D2.RN + 1 FROM DAT D2 WHERE D2.ISINTERCO = 0 AND D2.SCHDL_ID = D1.SCHDL_ID) 
OR D1.RN IN (SELECT D2.RN + 2 FROM DAT D2 WHERE D2.ISINTERCO = 0 AND D2.SCHDL_ID = D1.SCHDL_ID AND D1.PRPINTERCOFLOWSTYPE = 2)
AND D1.SCHDL_ID = D.SCHDL_ID
) AND ISINTERCO = 1)";
            // The update reconciles a flow with ISINTERCO = 1 when it sits one position after a
            // reconciled flow of the same schedule. It also does so two positions after one, when
            // its own PRPINTERCOFLOWSTYPE is 2. Example: schedule flows 100, 101, 102 get RN 1, 2,
            // 3; if 100 is reconciled, 101 (RN 2 = 1 + 1) is updated, and 102 (RN 3 = 1 + 2) only
            // when its type is 2. The TRN_ID statement is returned first.
            return new List<string>() { sqlForIntercoFlowsSync, async};

            }

            /// <summary>
            /// Builds the copy scheme statements for each rule in order. Rules whose Rule has no
            /// CopyScheme add nothing, and an empty rule list yields an empty list. pE1IdsTableName
            /// and pE2IdsTableName feed the field copy and TRNAMOUNT statements. The reset,
            /// discrepancy, number and quote statements use the _e1 and _e2 tables derived from
            /// currentResultTableName.
            /// </summary>
            protected override IEnumerable<string> EditEnt2ByCopyScheme(IEnumerable<CashRcnProcess2Rule> rules,
            string pE1IdsTableName, string pE2IdsTableName, string currentResultTableName) {
            var sqls = new List<string>();
            foreach (var rule in rules.Select(r => r.Rule)) {
                var tBankTransaction = typeof (BankTransaction);
                var tCashFlow = typeof (CashFlow);
                // NHibernate metadata is looked up by the entity's full type name and cast to
                // AbstractEntityPersister, so property names from the field matches can be turned
                // into column names. None of these lookups depend on the rule.
                var sf = IocContainer.Get<ISessionHelper>().SessionFactory;
                var bnkTrnCM = (AbstractEntityPersister) sf.GetClassMetadata(tBankTransaction.ToString());
                var flwCM = (AbstractEntityPersister) sf.GetClassMetadata(tCashFlow.ToString());
                // The project's entity metadata supplies table and primary key names for the bank
                // transaction, cash flow and result entities.
                var bnkTrnEMD = EntityMetaDataManager.EntityMetaData(typeof (BankTransaction));
                var flwEMD = EntityMetaDataManager.EntityMetaData(typeof (CashFlow));
                var resEMD = EntityMetaDataManager.EntityMetaData(typeof (RcnBnkFlowResult));
                var cs = rule.CopyScheme;
                if (cs != null) {
                    // Description and cheque number use SELECT DISTINCT, so every bank transaction
                    // of one result must carry the same value or SQL Server rejects the subquery.
                    // The inner filter accepts Reconciled and PreReconciled flows, matching the outer
                    // set.
                    var fieldMatchs = cs.FieldMatches.Where(f => f.SourceField == "Description" || f.SourceField == "ChequeNB");
                    // Dates and transaction currency are copied with TOP 1 instead of DISTINCT, so
                    // the transactions of one result may differ in these fields without making the
                    // subquery fail.
                    var fieldVDTCurr = cs.FieldMatches.Where(f => f.SourceField == "ValueDate"
                        || f.SourceField == "TrnDate" || f.SourceField == "TrnCurrency");

                    // The scheme supplies a shared UPDATE template, a source table, a filter and a
                    // subquery template for entity IDs. The four calls below fill the template
                    // positionally with target table, column, new value, key column and row
                    // source.
                    var (sqlTemplate, sourceTable, filter, subquerySqlTemplate) = CopySchemeUpdateSqlProvider.GetSqStringTemplates(cs, currentResultTableName);

                    // The first two calls set RESTP to ReconProposition: once in the current
                    // result table keyed by RESID, and once in the RcnBnkFlowResult table keyed by
                    // its primary key.
                    sqls.Add(string.Format(sqlTemplate, currentResultTableName, "RESTP", ((byte)RcnType.ReconProposition).ToStringInvariant(), currentResultTableName + ".RESID", sourceTable));
                    sqls.Add(string.Format(sqlTemplate, resEMD.TableName, "RESTP", ((byte)RcnType.ReconProposition).ToStringInvariant(), resEMD.PKName, sourceTable));
                    // These two calls set RECSTATE to NotReconciled on bank transactions and flows
                    // whose IDs the subquery template draws from _e1 and _e2 under the same
                    // filter. Because they come first, every later statement that requires
                    // Reconciled or PreReconciled skips those rows.
                    sqls.Add(string.Format(sqlTemplate, bnkTrnEMD.TableName, "RECSTATE", ReconciledEntityState.NotReconciled.ToStringEnumVal(),
                        bnkTrnEMD.PKName, string.Format(subquerySqlTemplate, "E1_ID", currentResultTableName + "_e1", filter)));
                    sqls.Add(string.Format(sqlTemplate, flwEMD.TableName, "RECSTATE", ReconciledEntityState.NotReconciled.ToStringEnumVal(),
                    flwEMD.PKName, string.Format(subquerySqlTemplate, "E2_ID", currentResultTableName + "_e2", filter)));

                    // Moves each result's Discr into its largest flow. TOP 1 WITH TIES over
                    // ROW_NUMBER, partitioned by result ID and ordered by AMOUNT descending, keeps
                    // row 1 of every result with nonzero Discr, RESTP = 0 and this rule; ISDEBIT
                    // sets the sign. Example: flows of 500 and 300 with Discr 20 and ISDEBIT = 1
                    // become 480 and 300; with ISDEBIT = 0 the first becomes 520.
                    var updateByBankTransactionDiscrepancySql = $@"/*-NO_IN_REPLACE-*/
UPDATE CS_CSHFL SET AMOUNT -= (SELECT (CASE WHEN ISDEBIT = 1 THEN 1 ELSE -1 END) * Discr FROM {currentResultTableName}, {
        currentResultTableName
    }_e2 WHERE {
        currentResultTableName
    }.ID = {currentResultTableName}_e2.ID AND CSHFL_ID = {currentResultTableName
    }_e2.E2_ID AND RUL_ID = '{rule.Id.ToStringInvariant()}')
WHERE RECSTATE IN ({
        ReconciledEntityState.Reconciled.ToStringEnumVal()
    }, {ReconciledEntityState.PreReconciled.ToStringEnumVal()}) AND CSHFL_ID IN (
SELECT TOP 1 WITH TIES CSHFL_ID FROM CS_CSHFL, {currentResultTableName}_e2, {
        currentResultTableName
    }
WHERE CSHFL_ID = E2_ID AND {currentResultTableName}_e2.ID = {
        currentResultTableName
    }.ID AND {currentResultTableName}.Discr <> 0 AND {currentResultTableName}.RESTP = 0 AND {
        currentResultTableName
    }.RUL_ID = '{rule.Id.ToStringInvariant()}'
ORDER BY
    ROW_NUMBER() OVER(PARTITION BY {currentResultTableName}.ID ORDER BY AMOUNT DESC))";
                    sqls.Add(updateByBankTransactionDiscrepancySql);

                    if (cs.CopyNumber) {
                        // When CopyNumber is set, each qualifying flow's NUMBER becomes the count
                        // of bank transactions in its result. Example: a result holding three
                        // transactions gives its flow NUMBER 3. The flow must also belong to a
                        // result present in #res and be Reconciled or PreReconciled.
                        var copyNumberInFlowSql = $@"/*-NO_IN_REPLACE-*/
UPDATE {flwEMD.TableName} SET NUMBER = 
(SELECT DISTINCT COUNT(RES1.E1_ID)
FROM {currentResultTableName}_e1 RES1 INNER JOIN {currentResultTableName}_e2 RES2 ON RES1.ID = RES2.ID 
WHERE RES2.E2_ID = CSHFL_ID
GROUP BY RES1.ID)
WHERE {flwEMD.PKName} IN (SELECT E2_ID FROM {currentResultTableName}_e2 RES2 INNER JOIN #res RES ON RES.ID = RES2.ID
                        WHERE {flwEMD.TableName}.RECSTATE IN ({ReconciledEntityState.Reconciled.ToStringEnumVal()}, {ReconciledEntityState.PreReconciled.ToStringEnumVal()}))";
                        sqls.Add(copyNumberInFlowSql);
                    }

                    // GetPropertyColumnNames(...)[0] takes the first mapped column of each
                    // property. The update only touches flows still Reconciled or PreReconciled
                    // whose result row carries this rule's ID.
                    foreach (var fieldMatch in fieldMatchs) {
                        var sql =
                            @"/*-NO_IN_REPLACE-*/
UPDATE " + flwEMD.TableName + @" SET " + flwCM.GetPropertyColumnNames(fieldMatch.TargetField)[0] + @" = (
SELECT DISTINCT " + bnkTrnCM.GetPropertyColumnNames(fieldMatch.SourceField)[0] + @"
FROM CS_BKTRN INNER JOIN " + pE1IdsTableName + " on E1_ID = BKTRN_ID" + @"
INNER JOIN " + currentResultTableName + " ON " + currentResultTableName + ".ID = " + pE1IdsTableName + ".ID INNER JOIN " + pE2IdsTableName + " " +
                            @"ON " + pE2IdsTableName + @".ID = " + currentResultTableName + @".ID
WHERE RUL_ID = '" + rule.Id.ToStringInvariant() + @"' AND " + flwEMD.TableName + ".RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") AND " + pE2IdsTableName + ".E2_ID = " + flwEMD.PKName + @")
WHERE " +
                            flwEMD.PKName + @" IN (SELECT " + flwEMD.PKName + " FROM " + flwEMD.TableName +
                            " FLW INNER JOIN " + pE2IdsTableName + " RES2 ON RES2.E2_ID = FLW." +
                            flwEMD.PKName + " INNER JOIN " + currentResultTableName + @" RES ON RES2.ID = RES.ID
                   WHERE FLW.RECSTATE IN (" +
                            ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " +
                            ReconciledEntityState.PreReconciled.ToStringEnumVal() + @")
    AND RES.RUL_ID = '" + rule.Id + @"')";
                        sqls.Add(sql);
                    }

                    // проставляем баланс счета
                    var sqlForEnt2 = GetSqlBalanceForEnt2(currentResultTableName, IocContainer.Get<IUserSession>().CurrentUser);
                    // Built from the current result table and the user of the current session; one
                    // such statement is added per rule that has a copy scheme.
                    sqls.Add(sqlForEnt2);

                    // Without ORDER BY, TOP 1 returns whichever matching transaction SQL Server
                    // reads first when several exist.
                    foreach (var fieldMatch in fieldVDTCurr) {
                        var sql =
                            @"/*-NO_IN_REPLACE-*/
UPDATE " + flwEMD.TableName + @" SET " + flwCM.GetPropertyColumnNames(fieldMatch.TargetField)[0] + @" = (
SELECT TOP 1 " + bnkTrnCM.GetPropertyColumnNames(fieldMatch.SourceField)[0] + @"
FROM CS_BKTRN INNER JOIN " + pE1IdsTableName + " on E1_ID = BKTRN_ID" + @"
INNER JOIN " + currentResultTableName + " ON " + currentResultTableName + ".ID = " + pE1IdsTableName + ".ID INNER JOIN " + pE2IdsTableName + " " +
                            @"ON " + pE2IdsTableName + @".ID = " + currentResultTableName + @".ID
WHERE RUL_ID = '" + rule.Id.ToStringInvariant() + @"' AND " + flwEMD.TableName + ".RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") AND " + pE2IdsTableName + ".E2_ID = " + flwEMD.PKName + @")
WHERE " +
                            flwEMD.PKName + @" IN (SELECT " + flwEMD.PKName + " FROM " + flwEMD.TableName +
                            " FLW INNER JOIN " + pE2IdsTableName + " RES2 ON RES2.E2_ID = FLW." +
                            flwEMD.PKName + " INNER JOIN " + currentResultTableName + @" RES ON RES2.ID = RES.ID
                   WHERE FLW.RECSTATE IN (" +
                            ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " +
                            ReconciledEntityState.PreReconciled.ToStringEnumVal() + @")
    AND RES.RUL_ID = '" + rule.Id + @"')";
                        sqls.Add(sql);
                    }

                    // Converts each flow's AMOUNT at the ratio of summed absolute TRNAMOUNT to
                    // summed absolute AMOUNT of its result's bank transactions, rounded to 4
                    // decimals. Example: transactions of 600 and 400 with transaction amounts 660
                    // and 440 give 1100 / 1000 = 1.1, so a flow of 250 gets TRNAMOUNT 275.0000.
                    var sqlForUpdateFlowOrUpdateFlowsByTransactions =
                        @"/*-NO_IN_REPLACE-*/
UPDATE " + flwEMD.TableName + @" SET TRNAMOUNT = ROUND(AMOUNT * (
SELECT SUM(ABS(TRNAMOUNT))/SUM(ABS(AMOUNT)) FROM CS_BKTRN INNER JOIN " + pE1IdsTableName +
                        " ON E1_ID = BKTRN_ID " + @"
INNER JOIN " + currentResultTableName + " ON " + currentResultTableName + ".ID = " + pE1IdsTableName + ".ID INNER JOIN " + pE2IdsTableName + " " +
                        @"ON " + currentResultTableName + ".ID = " + pE2IdsTableName + @".ID
WHERE RUL_ID = '" + rule.Id.ToStringInvariant() + @"' AND " + flwEMD.TableName + ".RECSTATE IN (" + ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " + ReconciledEntityState.PreReconciled.ToStringEnumVal() + ") AND " + pE2IdsTableName + ".E2_ID = " + flwEMD.PKName + @"
GROUP BY " + pE1IdsTableName + @".ID), 4)
WHERE " +
                        flwEMD.PKName + @" IN (SELECT " + flwEMD.PKName + " FROM " + flwEMD.TableName +
                        " FLW INNER JOIN " + pE2IdsTableName + " RES2 ON RES2.E2_ID = FLW." +
                        flwEMD.PKName + " INNER JOIN " + currentResultTableName + @" RES ON RES2.ID = RES.ID
                   WHERE FLW.RECSTATE IN (" +
                        ReconciledEntityState.Reconciled.ToStringEnumVal() + ", " +
                        ReconciledEntityState.PreReconciled.ToStringEnumVal() + @")
    AND RES.RUL_ID = '" + rule.Id + "')";
                    sqls.Add(sqlForUpdateFlowOrUpdateFlowsByTransactions);
// Clears QUOTPL_ID and RATEDATE on this rule's Reconciled or PreReconciled flows whose CUR_ID
// equals the currency of their account in GS_ACC_ROOT, matched through CSH2ACC_ID.
var sqlForResetQuoteType = $@"UPDATE {flwEMD.TableName} 
SET QUOTPL_ID = NULL, RATEDATE = NULL
WHERE {flwEMD.PKName} IN 
(SELECT {flwEMD.PKName} FROM {flwEMD.TableName} FLW INNER JOIN {currentResultTableName}_e2 RES2 ON RES2.E2_ID = FLW.{flwEMD.PKName} INNER JOIN {
        currentResultTableName
    } RES ON RES2.ID = RES.ID
WHERE FLW.RECSTATE IN ({
        ReconciledEntityState.Reconciled.ToStringEnumVal()
    }, {ReconciledEntityState.PreReconciled.ToStringEnumVal()}) AND RES.RUL_ID = {rule.Id.ToStringInvariant()})
AND CUR_ID = (SELECT CUR_ID FROM GS_ACC_ROOT WHERE ACC_ID = CSH2ACC_ID)";
                    sqls.Add(sqlForResetQuoteType);

                    // UDF and SEPA statements come last in each rule's group, after the field
                    // copies and the quote reset.
                    if (cs.CopyUDFsWithSameName) {
                        var sqlForUDF = UpdateUdfs(currentResultTableName, bnkTrnEMD, flwEMD);
                        sqls.AddRange(sqlForUDF);
                    }

                    if (cs.CopySepaInfo) {
                        // The null test runs before UpdateSepa, so the SEPA statement is added
                        // only when _sepaFieldsHelper was null on entry. UpdateSepa itself is
                        // called whenever CopySepaInfo is set.
                        var needAddSepa = _sepaFieldsHelper == null;
                        var sqlForSepa = UpdateSepa(currentResultTableName, bnkTrnEMD, flwEMD, rule);
                        if (needAddSepa) {
                            sqls.Add(sqlForSepa);
                        }
                    }
                }
            }

                // Statements accumulate rule by rule, and each rule's group keeps the order in
                // which it was built above.
                return sqls;
        }
    }
}
