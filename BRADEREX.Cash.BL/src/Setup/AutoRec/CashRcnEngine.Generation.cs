/*
 * Generates actual cash flows and reconciliation results straight from the bank transactions
 * selected for a rule, using set-based SQL only. The bank rows in the E1 table are first numbered
 * into groups in a temp group table. Each group is then summed into one row of a generation temp
 * table, and that row gets fresh flow and result ids. From the generation table the method inserts
 * cash flows, results, links to bank rows and to flows, marks the bank transactions reconciled,
 * and writes run statistics and balance watermarks. Both temp table names live on
 * GenerationModeHlpr and are reassigned from each create call's result, so every later query must
 * be built after those assignments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
    public partial class CashRcnEngine : RcnEngineBase<BankTransaction, long, CashFlow, long, CashRcnProcess, CashRcnProcess2Rule, CashRcnProcessParams, CashRcnProcess2Params, CashRcnRule, CashRcnPrm, RcnBnkFlowResult, RcnBnkFlow2Bnk, RcnBnkFlow2Flow, CashRcnEngineStat, Account2Cash, CashRcnRuleElement>
    {
        /// <summary>
        /// Needs a rule with an entity-2 filter whose script contains SimplCrCashTp1 followed by a
        /// parenthesised flow code list, and an "Acc" override parameter; First throws if either is
        /// missing. With groupingType Group, rows that share currency, dates and copied fields
        /// merge into one flow; any other value gives each row its own group.
        /// </summary>
        protected override void DoGeneration(
            CashRcnProcess2Rule proc2rule, RcnRuleGroupingType groupingType, long ruleId, long procId, long currRunID, IDictionary<string, string> overridePrms,
            string e1TableName, RecHelper rec1Helper)
        {
            if (proc2rule == null)
            { throw new ArgumentNullException("proc2rule"); }
            if (overridePrms == null)
            { throw new ArgumentNullException("overridePrms"); }
            if (rec1Helper == null)
            { throw new ArgumentNullException("rec1Helper"); }
            
            // procId2 is the process on the process-to-rule link and is written as CPRCS_ID on
            // generated rows and statistics, while the procId argument is what goes onto the
            // results.
            var procId2 = proc2rule.Process.Id;
            // The metadata supplies the table and primary key names that are spliced into the SQL
            // text below.
            var bnkTrnMd = EntityMetaDataManager.EntityMetaData(typeof(BankTransaction));
            var flowMd = EntityMetaDataManager.EntityMetaData(typeof(CashFlow));
            var resultMd = EntityMetaDataManager.EntityMetaData(typeof(RcnBnkFlowResult));
            var resultToBnkMd = EntityMetaDataManager.EntityMetaData(typeof(RcnBnkFlow2Bnk));
            var resultToFlowMd = EntityMetaDataManager.EntityMetaData(typeof(RcnBnkFlow2Flow));

            var rule = proc2rule.Rule;
            // The flow code list is the text between the first "(" and the first ")" of this
            // filter's script, e.g. a script containing SimplCrCashTp1(12, 15) yields "12, 15".
            var simpleCrFilter =
                rule.Filters.First(
                    x => x.IsEnt1 == false && x.Script.Contains("SimplCrCashTp1"))
                    .Script;
            var startIndex = simpleCrFilter.IndexOf("(", StringComparison.Ordinal);
            var endIndex = simpleCrFilter.IndexOf(")", StringComparison.Ordinal);
            var types = simpleCrFilter.Substring(startIndex + 1, endIndex - startIndex - 1);
            // Parsing through Convert.ToInt64 and back to an invariant string makes a non-numeric
            // account throw before any SQL is built, and puts the account id into SQL as a bare
            // number.
            var acc = Convert.ToInt64(overridePrms.First(e => e.Key == "Acc").Value).ToStringInvariant();

            var copyScheme = proc2rule.Rule.CopyScheme;

            // These base names are reset before each run; the create helper returns the real table
            // names, which then replace them.
            GenerationModeHlpr.GenerationFlowTableName = "genflw";
            GenerationModeHlpr.GroupNumTableName = "groupnum";

            // A list that starts with "@" once its braces are removed names an override parameter,
            // e.g. "{@Codes}" becomes "@Codes", and the value stored under "Codes" replaces the
            // list.
            if (types.Trim('{').Trim('}').StartsWith("@", StringComparison.Ordinal))
            {
                types = types.Trim('{').Trim('}');

                overridePrms.TryGetValue(types.Substring(1, types.Length - 1), out types);
            }

            // NEWID() as the sole ORDER BY key gives every row a distinct random key, so
            // DENSE_RANK puts each bank row in its own group unless Group mode replaces the key.
            var groupByString = new StringBuilder(512).Append("NEWID()");
            // The invariant format keeps a dot as the decimal separator in the SQL literal.
            var amountFloor = Convert.ToDecimal(rule.AmountFloor).ToStringInvariant();

            // The cheque number is fetched per bank row only when the copy scheme maps a Reference
            // target; otherwise the column is the literal NULL. Description follows the same
            // pattern.
            var rrnSelect = copyScheme.FieldMatches.Any(fm => fm.TargetField == "Reference")
                                ? "SELECT CHEQUENB FROM " + bnkTrnMd.TableName + " WHERE " + bnkTrnMd.PKName + " = E1." + bnkTrnMd.PKName
                                : "NULL";
            var descrSelect = copyScheme.FieldMatches.Any(fm => fm.TargetField == "Description")
                                ? "SELECT DESCRIPTION FROM " + bnkTrnMd.TableName + " WHERE " + bnkTrnMd.PKName + " = E1." + bnkTrnMd.PKName
                                : "NULL";

            // The leading comma continues the select list after GROUP_NUM; with CopySepaInfo off
            // nothing is added.
            var copySepaSelect = copyScheme.CopySepaInfo
                              ? " ,BNKDTLS.REMITTANCEINFORMATION, BNKENT.ACCOUNTSERVICERREFERENCE, BNKENT.ACCOUNTSERVICERREFERENCE2, BNKENT.ADDITIONALTRANSACTIONINFO, BNKDTLS.INSTRUCTIONID, BNKDTLS.TRANSACTIONID, BNKDTLS.ENDTOENDID, BNKDTLS.MANDATEID\r\n" +
                              ", BNKDTLS.INSTRUCTEDAMOUNT, BNKDTLS.INSTRUCTEDAMOUNTSOURCECURRENCY, BNKDTLS.INSTRUCTEDAMOUNTEXCHANGERATE, BNKDTLS.DEBTORNAME, BNKDTLS.DEBTORID, BNKDTLS.DEBTORCODE, BNKDTLS.DEBTORACCOUNT\r\n" +
                              ", BNKDTLS.DEBTORACCOUNTID, BNKDTLS.ULTIMATEDEBTORNAME, BNKDTLS.ULTIMATEDEBTORID, BNKDTLS.ULTIMATEDEBTORCODE, BNKDTLS.CREDITORNAME, BNKDTLS.CREDITORID, BNKDTLS.CREDITORCODE, BNKDTLS.CREDITORACCOUNT\r\n" +
                              ", BNKDTLS.ULTIMATECREDITORNAME, BNKDTLS.ULTIMATECREDITORID, BNKDTLS.ULTIMATECREDITORANYBIC, BNKDTLS.REMITTANCEINFORMATIONREF, BNKENT.ADDITIONALINFORMATION1, BNKENT.ADDITIONALINFORMATION2, BNKENT.ADDITIONALINFORMATION3, BNKENT.ADDITIONALINFORMATION4, BNKENT.ADDITIONALINFORMATION5, BNKENT.ADDITIONALINFORMATION6"
                              : string.Empty;

            var fromS = "FROM " + e1TableName + " E1";

            // The INNER JOIN keeps only E1 rows that have a bank transaction, and the LEFT JOINs
            // keep rows without statement details, whose SEPA columns are then NULL.
            fromS = copyScheme.CopySepaInfo ?
                fromS + Environment.NewLine +
                "INNER JOIN CS_BKTRN BNKTR ON BNKTR.BKTRN_ID =  E1.BKTRN_ID\r\n" +
                "LEFT JOIN GS_BNKFLSTENT_DTLS BNKDTLS ON BNKDTLS.BNKFLSTENT_DTLS_ID = BNKTR.BNKFLSTENT_DTLS_ID\r\n" +
                "LEFT JOIN GS_BNKFLSTENT BNKENT ON BNKENT.BNKFLSTENT_ID = BNKDTLS.BNKFLSTENT_ID" :
                fromS;

            // In Group mode the rank key is currency, value date, booking date and every copied
            // field, so rows equal in all of them share a GROUP_NUM and later collapse into one
            // flow. E.g. two rows with the same currency and dates and no copied fields both get
            // group 1.
            if (groupingType == RcnRuleGroupingType.Group)
            {
                groupByString.Clear();
                groupByString.Append("CrBnkTrCur1, CrBnkVDate1, CrBnkBDate1");

                if (copyScheme.FieldMatches.Any(fm => fm.TargetField == "Description"))
                {
                    groupByString.Append(", (").Append(descrSelect).Append(')');
                }

                if (copyScheme.FieldMatches.Any(fm => fm.TargetField == "Reference"))
                {
                    groupByString.Append(", (").Append(rrnSelect).Append(')');
                }

                if (copyScheme.CopySepaInfo)
                {
                    // Criterion names are appended verbatim as ORDER BY columns, so each must
                    // resolve to a column of the FROM clause built above.
                    foreach (var sepaCriteria in rec1Helper.Criterias.Keys.Where(k => k.IsFromSepa).Select(s => s.Cri.Name))
                    {
                        groupByString.Append(", ").Append(sepaCriteria);
                    }
                }

                if (copyScheme.CopyUDFsWithSameName)
                {
                    foreach (var udfCriteria in rec1Helper.Criterias.Keys.Where(k => k.IsFromUdf).Select(u => u.Cri.Name))
                    {
                        groupByString.Append(", ").Append(udfCriteria);
                    }
                }
            }

            // The transaction amount is signed by the bank row's debit flag, e.g. TRNAMOUNT 100
            // with ISDEBIT = 1 becomes -100.
            var trnAmountSelect = "(SELECT CASE WHEN " + bnkTrnMd.TableName + ".ISDEBIT = 1 THEN -1 ELSE 1 END * TRNAMOUNT FROM " + bnkTrnMd.TableName +
                                  " WHERE " + bnkTrnMd.PKName + " = E1." + bnkTrnMd.PKName + ") AS CrBnkTrnAmnt1, E1.CrBnkTrCur1, E1.CrBnkVDate1, E1.CrBnkBDate1, (" +
                                  rrnSelect + ") AS CrChequeNb1, (" + descrSelect + ") AS CrDescr1,\r\n";

            var query = "/*-NO_IN_REPLACE-*/\r\nSELECT E1." + bnkTrnMd.PKName + ", E1.CrBnkAmnt1,\r\n" + trnAmountSelect +
                        "DENSE_RANK() OVER (ORDER BY " + groupByString + ") AS GROUP_NUM\r\n" + copySepaSelect + " " + fromS;

            // With ExceedAmount on, this first pass keeps only rows with ABS(CrBnkAmnt1) <= floor;
            // larger rows are added by the second pass.
            var crConstraint = rule.ExceedAmount ? query + " WHERE ABS(CrBnkAmnt1) <= " + amountFloor : query;

            var currDec = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(crConstraint, GenerationModeHlpr.GroupNumTableName, true);
            GenerationModeHlpr.GroupNumTableName = currDec.TableName;

            if (rule.ExceedAmount)
            {
                // Rows above the floor are ranked one per group by primary key, whatever the
                // grouping type, and offset by the largest GROUP_NUM already stored so numbers
                // never collide. ISNULL gives 0 when the first pass stored nothing. E.g. with a
                // maximum of 3, two large rows get groups 4 and 5.
                var crConstraint2 = "/*-NO_IN_REPLACE-*/\r\nSELECT E1." + bnkTrnMd.PKName + ", CrBnkAmnt1, " + trnAmountSelect +
                                    "DENSE_RANK() OVER (ORDER BY E1." + bnkTrnMd.PKName + ") + (SELECT ISNULL(MAX(GROUP_NUM), 0) FROM " + GenerationModeHlpr.GroupNumTableName + ") " +
                                    "AS GROUP_NUM " + copySepaSelect + "\r\n" + fromS + " WHERE ABS(CrBnkAmnt1) > " +
                                    amountFloor;

                currDec = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(crConstraint2, GenerationModeHlpr.GroupNumTableName, true);
                GenerationModeHlpr.GroupNumTableName = currDec.TableName;
            }

            // By default a group's ISDEBIT follows the sign of its summed amount: a negative sum
            // gives 1.
            var debitVal = "(SELECT CASE WHEN SUM(GN.CrBnkAmnt1) < 0 THEN 1 ELSE 0 END)";
            string getTypesValue;

            // A comma list must hold a code with Debit direction and a code with Credit direction;
            // First throws if either is absent. Per group, a negative sum takes the
            // Debit-direction code and any other sum the Credit-direction one, e.g. with 12 Debit
            // and 15 Credit, a sum of -50 gets 12.
            if (types.Contains(','))
            {
                var flowCodesIds = Array.ConvertAll(
                        types.Replace(" ", "").Split(','),
                        new Converter<string, int>(Convert.ToInt32));
                var flowCodes = MiroLin.BL.IocContainer.Get<IRepository<FlowCode, int>>().Queryable.Where(f => flowCodesIds.Contains(f.Id));
                var flowCodeCr =
                    flowCodes.Where(x => x.FlowSubcategory.Direction == TrxDirection.Debit).NCacheable().First();
                var flowCodeDb =
                    flowCodes.Where(x => x.FlowSubcategory.Direction == TrxDirection.Credit).NCacheable().First();

                getTypesValue = "(SELECT CASE WHEN SUM(GN.CrBnkAmnt1) < 0 THEN " + flowCodeCr.Id.ToStringInvariant() +
                                " ELSE " + flowCodeDb.Id.ToStringInvariant() + " END)";
            }
            else
            {
                // A single code is used for every group. If its direction is defined, ISDEBIT is
                // fixed to the enum's string value instead of following the sum's sign, which can
                // mark groups as opposite below.
                var flowCode = MiroLin.BL.IocContainer.Get<IRepository<FlowCode, int>>().Queryable.Where(f => f.Id == Convert.ToInt32(types)).NCacheable().First();

                getTypesValue = flowCode.Id.ToStringInvariant();

                if (flowCode.FlowSubcategory.Direction != TrxDirection.Undefined)
                {
                    debitVal = flowCode.FlowSubcategory.Direction.ToStringEnumVal() ?? "";
                }
            }

            // With CopyNumber the flow's NUMBER is the count of bank rows in its group; otherwise
            // it is 1.
            var numberColumn = copyScheme.CopyNumber
                                   ? "(SELECT COUNT(GROUP_NUM) FROM " + GenerationModeHlpr.GroupNumTableName + " WHERE GROUP_NUM = GN.GROUP_NUM)"
                                   : "1";

            // In Group mode the copied reference and description are part of the group key, and
            // every other group holds one row, so all rows of a group carry the same value and TOP
            // 1 needs no ORDER BY; the same holds for currency and dates below.
            var rrnCol = copyScheme.FieldMatches.Any(fm => fm.TargetField == "Reference")
                             ? "(SELECT TOP 1 CrChequeNb1 FROM " + GenerationModeHlpr.GroupNumTableName + " WHERE GROUP_NUM = GN.GROUP_NUM)"
                             : "NULL";
            var descrCol = copyScheme.FieldMatches.Any(fm => fm.TargetField == "Description")
                             ? "(SELECT TOP 1 CrDescr1 FROM " + GenerationModeHlpr.GroupNumTableName + " WHERE GROUP_NUM = GN.GROUP_NUM)"
                             : "NULL";

            var copySepaSelect2 = copyScheme.CopySepaInfo ? CopySepaSelect : string.Empty;

            var constraint1 = string.Empty;

            // Unless entries before the initial balance are allowed, bank rows whose value date or
            // booking date is not after the account's initial balance date are filtered out before
            // grouping; with no initial balance date there is no filter.
            if (!IocContainer.Get<CashAllowEntriesBeforeInitialBalanceSetting>().Value)
            {
                var initBalanceDate =
                    IocContainer.Get<IAccountBalanceImpacts<CashFlow, long>>().GetInitialBalanceDate(Convert.ToInt64(acc), false);

                if (initBalanceDate != null)
                {
                    constraint1 = constraint1 + "WHERE CrBnkVDate1 > " + SlidingDateCalculator.ConvertdateToSQLDateTimeStr(Convert.ToDateTime(initBalanceDate))
                        + " AND CrBnkBDate1 > " + SlidingDateCalculator.ConvertdateToSQLDateTimeStr(Convert.ToDateTime(initBalanceDate));
                }
            }

            // One row per group: TRNAMOUNT is the signed transaction-currency sum, AMOUNT the sum
            // of CrBnkAmnt1, RATE their absolute ratio (e.g. -110 / -100 gives 1.1). ISOPPOSITE is
            // 1 when ISDEBIT disagrees with the sum's sign. HAVING drops groups that net to zero,
            // so they create no flow.
            var query2 = "/*-NO_IN_REPLACE-*/\r\nSELECT GN.GROUP_NUM, (SELECT TOP 1 CrBnkTrCur1 FROM " + GenerationModeHlpr.GroupNumTableName + " WHERE GROUP_NUM = GN.GROUP_NUM) AS CUR_ID, " +
                        "(SELECT TOP 1 CrBnkVDate1 FROM " + GenerationModeHlpr.GroupNumTableName + " WHERE GROUP_NUM = GN.GROUP_NUM) AS VALUEDATE, (SELECT TOP 1 CrBnkBDate1 FROM " + GenerationModeHlpr.GroupNumTableName +
                        " WHERE GROUP_NUM = GN.GROUP_NUM) AS TRNDATE, SUM(CrBnkTrnAmnt1) AS TRNAMOUNT, (ABS(SUM(CrBnkTrnAmnt1)/SUM(CrBnkAmnt1))) AS RATE,\r\n" +
                        rrnCol + " AS REFERENCE, " + descrCol + " AS DESCRIPTION, " + numberColumn + " AS NUMBER, SUM(CrBnkAmnt1) AS AMOUNT, (" + debitVal + ") AS ISDEBIT, " +
                        "CASE WHEN (" + debitVal + ") = (CASE WHEN SUM(GN.CrBnkAmnt1) < 0 THEN 1 ELSE 0 END) THEN 0 ELSE 1 END AS ISOPPOSITE, 0 AS RESTP, " +
                        ruleId.ToStringInvariant() + " AS RUL_ID, " + procId2.ToStringInvariant() + " AS CPRCS_ID, " + copySepaSelect2 + " " + getTypesValue + " AS FLOWCDS_ID\r\n" +
                        "FROM " + GenerationModeHlpr.GroupNumTableName + " GN\r\n" +
                        constraint1 + "\r\n" +
                        "GROUP BY GN.GROUP_NUM\r\n" +
                        "HAVING SUM(CrBnkAmnt1) != 0";

            // The logged count is the number of generated groups, which is also the number of
            // flows and results inserted below.
            currDec = TmpTHelper.CreateOrInsertTmpTableFromSelectEx(query2, GenerationModeHlpr.GenerationFlowTableName, true);
            GenerationModeHlpr.GenerationFlowTableName = currDec.TableName;
            LogAdd("Actual cash flows and reconciliation results [ " + currDec.RecordsAffected.ToStringInvariant() + " ] generated");

            // Each generation row gets its own flow id and result id from the dbo.IdGen sequence
            // through dbo.IDGnr; the columns must be filled before the inserts that read them.
            var addPkColumn = "ALTER TABLE " + GenerationModeHlpr.GenerationFlowTableName + " ADD " + flowMd.PKName + " BIGINT";
            var addRestpColumn = "ALTER TABLE " + GenerationModeHlpr.GenerationFlowTableName + " ADD RESID BIGINT";

            ModelHelper.ExecuteSQL(addPkColumn, true);
            ModelHelper.ExecuteSQL(addRestpColumn, true);

            var updPk = "UPDATE " + GenerationModeHlpr.GenerationFlowTableName + " SET " + flowMd.PKName + " =  dbo.IDGnr(NEXT VALUE FOR dbo.IdGen)";
            var upRep = "UPDATE " + GenerationModeHlpr.GenerationFlowTableName + " SET RESID =  dbo.IDGnr(NEXT VALUE FOR dbo.IdGen)";

            ModelHelper.ExecuteSQL(updPk, true);
            ModelHelper.ExecuteSQL(upRep, true);

            // The enum values are spliced into the SQL as their string forms.
            var stClG = CashFlowStatus.Actual.ToStringEnumVal(); //-V3093.
            var usId = IocContainer.Get<IUserSession>().CurrentUserId;
            var recSTyState = ReconciledEntityState.Reconciled.ToStringEnumVal(); //-V3093.
            var incT = RcnType.Reconciliation.ToStringEnumVal(); //-V3093.
            var bnkEnSt = ReconciledEntityState.Reconciled.ToStringEnumVal(); //-V3093.

            // With Ent1GroupingType One, a non-opposite group stores ABS(AMOUNT) and an opposite
            // group stores AMOUNT signed by ISDEBIT; otherwise AMOUNT is always signed by ISDEBIT.
            // E.g. AMOUNT -100 with ISDEBIT 1 gives 100 either way.
            var crDb = rule.Ent1GroupingType == RcnRuleGroupingType.One ?
                        "CASE WHEN ISOPPOSITE = 1 THEN CASE WHEN ISDEBIT = 1 THEN -AMOUNT ELSE AMOUNT END ELSE ABS(AMOUNT) END" :
                        "CASE WHEN ISDEBIT = 1 THEN -AMOUNT ELSE AMOUNT END";
            // The transaction amount is rebuilt as AMOUNT times RATE rounded to 4 decimals, with
            // the same signing, e.g. 100 * 1.1 gives 110.0000.
            var crDbOppo = rule.Ent1GroupingType == RcnRuleGroupingType.One ?
                        "CASE WHEN ISOPPOSITE = 1 THEN CASE WHEN ISDEBIT = 1 THEN ROUND( -AMOUNT * RATE, 4) ELSE ROUND(AMOUNT * RATE, 4) END ELSE ROUND(ABS(AMOUNT) * RATE, 4) END" :
                        "CASE WHEN ISDEBIT = 1 THEN ROUND(-AMOUNT * RATE, 4) ELSE ROUND(AMOUNT * RATE, 4) END";

            // One cash flow per generation row, with version 1, status Actual, reconciled state,
            // the reconciliation-created origin, the current user and UTC timestamps.
            var query3 = "/*-NO_IN_REPLACE-*/\r\nINSERT INTO " + flowMd.TableName + " (" + flowMd.PKName + ", VER, ORIGIN, ORIGINFLAGS, " +
                "CSH2ACC_ID, STATUS, ISDEBIT, AMOUNT, FLOWCDS_ID, VALUEDATE, CUR_ID, TRNAMOUNT, TRNDATE, NUMBER, INTERCO, CREATIONDATETIME, MODIFICATIONDATETIME,\r\n" +
                "USR_ID, RECSTATE, USEINBALANCEVAL, USEINBALANCETRN, REFERENCE, DESCRIPTION, USEINTERCOCHART, HASWARNINGS, XEYESTATE)\r\n" +
                "SELECT " + flowMd.PKName + ", 1, " + StatementOriginCash.ReconciliationCreated.Id.ToStringInvariant() + ", " + "1" + ", " + acc + ", " +
                stClG + ", ISDEBIT, " + crDb + ", FLOWCDS_ID, VALUEDATE, CUR_ID, " + crDbOppo + ", TRNDATE, NUMBER, 0, GETUTCDATE(), GETUTCDATE(),\r\n" +
                usId.ToStringInvariant() + ", " + recSTyState + ", 1, 1, REFERENCE, DESCRIPTION, 0, 0, 0\r\n" +
                "FROM " + GenerationModeHlpr.GenerationFlowTableName;

            var audit = string.Empty;

            // GenerateUDF returns SQL text that runs in the batch below; when UDF copying is off
            // the empty string stays in its place.
            if (copyScheme.CopyUDFsWithSameName)
            {
                audit = GenerateUDF(bnkTrnMd, flowMd, GenerationModeHlpr.GroupNumTableName, GenerationModeHlpr.GenerationFlowTableName);
            }

            var constraint2 = string.Empty;

            // UpdateSepa likewise returns SQL text for the batch, used only when SEPA information
            // is copied.
            if (copyScheme.CopySepaInfo)
            {
                constraint2 = UpdateSepa(e1TableName, bnkTrnMd, flowMd, rule, GenerationModeHlpr.GenerationFlowTableName, true);
            }

            // One result per generation row, keyed by its RESID, with SUM1 and SUM2 both set to
            // AMOUNT and a zero discrepancy.
            var query5 = "/*-NO_IN_REPLACE-*/\r\nINSERT INTO " + resultMd.TableName + " (" + resultMd.PKName + ", VER, CSH2ACC_ID, RECONCILIATIONDATE, DISCREPANCY, ISDISCREPANCYDEBIT, SUM1, SUM2, RESTP, ISMANUAL, RUL_ID, CPRCS_ID, RUN_ID, RESNUM)\r\n" +
                         " SELECT " + GenerationModeHlpr.GenerationFlowTableName + ".RESID, 1, " + acc + ", CURRENT_TIMESTAMP, 0, 0, " + GenerationModeHlpr.GenerationFlowTableName + ".AMOUNT, " + GenerationModeHlpr.GenerationFlowTableName + ".AMOUNT, " + incT +
                         ", 0, '" + ruleId.ToStringInvariant() + "', '" + procId.ToStringInvariant() + "', " + currRunID.ToStringInvariant() + ", 0 FROM " + GenerationModeHlpr.GenerationFlowTableName;

            // Each bank row is linked to its group's result through generation row, then group
            // table on GROUP_NUM, then E1 on BKTRN_ID; rows filtered out by date or dropped by
            // HAVING have no generation row and get no link.
            var query6 = "/*-NO_IN_REPLACE-*/\r\nINSERT INTO " + resultMd.TableName + "_E1 (" + resultToBnkMd.PKName + ", " + bnkTrnMd.PKName + ", " + resultMd.PKName + ", ISCANCELLATION)\r\n" +
                         " SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), " + e1TableName + "." + bnkTrnMd.PKName + ", " + GenerationModeHlpr.GenerationFlowTableName + ".RESID" + ", 0 FROM " +
                         GenerationModeHlpr.GenerationFlowTableName + " INNER JOIN " + GenerationModeHlpr.GroupNumTableName + " ON " + GenerationModeHlpr.GenerationFlowTableName + ".GROUP_NUM = " +
                         GenerationModeHlpr.GroupNumTableName + ".GROUP_NUM\r\n INNER JOIN " + e1TableName + " ON " + e1TableName + ".BKTRN_ID = " + GenerationModeHlpr.GroupNumTableName + ".BKTRN_ID ";

            // Each generated flow is linked to its own result by the RESID stored next to its id.
            var query7 = "/*-NO_IN_REPLACE-*/\r\nINSERT INTO " + resultMd.TableName + "_E2 (" + resultToFlowMd.PKName + ", " + flowMd.PKName + ", " + resultMd.PKName + ", ISCANCELLATION)\r\n" +
                         " SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), " + GenerationModeHlpr.GenerationFlowTableName + "." + flowMd.PKName + ", " + GenerationModeHlpr.GenerationFlowTableName + ".RESID" + ", 0 FROM " +
                         GenerationModeHlpr.GenerationFlowTableName;

            // Only the bank transactions that received a result link in query6 are marked
            // reconciled, with their version incremented.
            var query8 = "/*-NO_IN_REPLACE-*/\r\nUPDATE CS_BKTRN SET RECSTATE = " + bnkEnSt + ", VER = VER + 1, MODIFICATIONDATETIME = GETUTCDATE()\r\n" +
                "WHERE BKTRN_ID IN (SELECT " + GenerationModeHlpr.GroupNumTableName + ".BKTRN_ID FROM " + GenerationModeHlpr.GenerationFlowTableName + " INNER JOIN " + GenerationModeHlpr.GroupNumTableName + " ON " + GenerationModeHlpr.GenerationFlowTableName + ".GROUP_NUM = " + GenerationModeHlpr.GroupNumTableName + ".GROUP_NUM\r\n INNER JOIN " + e1TableName + " ON " + e1TableName + ".BKTRN_ID = " + GenerationModeHlpr.GroupNumTableName + ".BKTRN_ID)";

            // RECRESULTS and PRERESULTS are both the number of generated groups and RECENT1 is the
            // number of linked bank rows; the other counters are zero.
            var query9 = "/*-NO_IN_REPLACE-*/\r\nINSERT INTO CS_CPRSTAT (CPRSTAT_ID, CSH2ACC_ID, RUNID, CPRCS_ID, RUL_ID, RECRESULTS, RECENT1, RECENT2, PRERESULTS, PREENT1NEW, PREENT2NEW, IMPENT1, REJECTENT1, IMPENT2, REJECTENT2, UPDENT2, IGNOREDENT1, TIMESPENT)\r\n" +
                         "SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), " + acc + ", " + currRunID.ToStringInvariant() + ", " + procId2.ToStringInvariant() + ", " + ruleId.ToStringInvariant() + ", (SELECT COUNT(*) FROM " + GenerationModeHlpr.GenerationFlowTableName + "), (SELECT COUNT(*) FROM " + GenerationModeHlpr.GenerationFlowTableName + " INNER JOIN " + GenerationModeHlpr.GroupNumTableName + " ON " + GenerationModeHlpr.GenerationFlowTableName + ".GROUP_NUM = " + GenerationModeHlpr.GroupNumTableName + ".GROUP_NUM INNER JOIN " + e1TableName + " ON " + e1TableName + ".BKTRN_ID = " + GenerationModeHlpr.GroupNumTableName + ".BKTRN_ID), " +
                         "(SELECT COUNT(*) FROM " + GenerationModeHlpr.GenerationFlowTableName + "), 0, 0, 0, 0, 0, 0, 0, 0, 0, 145638779";

            // Both watermarks take the earlier of the minimum booking date and the minimum value
            // date; with an empty generation table the MINs are NULL and the WHERE inserts
            // nothing.
            var query10 = "/*-NO_IN_REPLACE-*/\r\nINSERT INTO CS_BALI_BNK_WM (BALI_BNK_WM_ID, CSH2ACC_ID, DATE)\r\n" +
                          "SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), " + acc + ", CASE WHEN D1 < D2 THEN D1 ELSE D2 END\r\n" +
                          "FROM(\r\n" +
                          "SELECT MIN(TRNDATE) D1, MIN(VALUEDATE) D2\r\n" +
                          "FROM " + GenerationModeHlpr.GenerationFlowTableName + "\r\n" +
                          ") T\r\n" +
                          "WHERE D1 IS NOT NULL AND D2 IS NOT NULL";
            var query11 = "/*-NO_IN_REPLACE-*/\r\nINSERT INTO CS_BALI_CF_WM (BALI_CF_WM_ID, CSH2ACC_ID, DATE)\r\n" +
                          "SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), " + acc + ", CASE WHEN D1 < D2 THEN D1 ELSE D2 END\r\n" +
                          "FROM(\r\n" +
                          "SELECT MIN(TRNDATE) D1, MIN(VALUEDATE) D2\r\n" +
                          "FROM " + GenerationModeHlpr.GenerationFlowTableName + "\r\n" +
                          ") T\r\n" +
                          "WHERE D1 IS NOT NULL AND D2 IS NOT NULL";

            // Flows are inserted before the UDF and SEPA scripts and the link rows that refer to
            // their ids.
            var queries = new[] { query3, audit, constraint2, query5, query6, query7, query8, query9, query10, query11 };

            ModelHelper.ExecuteScripts(queries, false, false);

            // Audit entities are built from the generation table once the batch has created the
            // flows.
            ModelHelper.ExecuteScripts(
                CreateAuditEntities(GenerationModeHlpr.GenerationFlowTableName, GenerationModeHlpr.GenerationFlowTableName, flowMd.PKName, overridePrms, true), false, false);
            
            // Budget codes are assigned last, once the generated flows exist.
            SetBudgetCodesToGeneratedCF(flowMd, acc);
        }
    }
}
