/*
 * Part of the cash reconciliation engine: it names the SEPA flow type, runs follow-up services
 * when a reconciliation run ends, and holds SQL used during matching. After the base end-of-run
 * step, fees, ZBA generation, intercompany amount sync and intercompany flow generation run in
 * that order, inside both reconciliation operation contexts. GetCorrespondenceIdsWithEntries
 * builds its query from entity metadata and returns correspondence rows that still have
 * unreconciled transactions on an account. The SQL constants are fragments that need the temp
 * tables #res_e1 and #groupnum to exist when they run.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;
using System.Data;
using BRADEREX.Cash.BL.ZBA;
using BRADEREX.Cash.BL.Intercompany;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	public partial class CashRcnEngine : RcnEngineBase<BankTransaction, long, CashFlow, long, CashRcnProcess, CashRcnProcess2Rule, CashRcnProcessParams, CashRcnProcess2Params,
		CashRcnRule, CashRcnPrm, RcnBnkFlowResult, RcnBnkFlow2Bnk, RcnBnkFlow2Flow, CashRcnEngineStat, Account2Cash, CashRcnRuleElement>
	{
		private SepaFieldsHelper _sepaFieldsHelper;
		private bool _updatedUdfs;

		/// <summary>
		/// Overrides the base hook so that the SEPA-enabled cash flow type, CashFlowWithSepa, is
		/// the one reported.
		/// </summary>
		protected override Type GetSepaType()
		{
			return typeof(CashFlowWithSepa);
		}



		/// <summary>
		/// The base end-of-run work completes before any follow-up service starts, and every
		/// service receives the same run registry.
		/// </summary>
		protected override void OnProcessEnd(OperationRegistry run)
		{
			base.OnProcessEnd(run);

			// The nested using blocks keep both contexts active for all four service calls and
			// dispose them in reverse order on exit, including when a service throws. Intercompany
			// amounts are synced before new intercompany flows are generated.
			using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.Reconciliation))
			using (IocContainer.Get<IOprnContext>().AddContext(CashReconciliationContext.AutoReconciliation))
			{
				// Generate Fees
				IocContainer.Get<IFeeService>().GenerateFees(run);

				// maybe run ZBA generation
				IocContainer.Get<IZBAService>().ProcessZBAGeneration(run);

				// sync interco flows amounts
				IocContainer.Get<IIntercoFlowsSynchronizer>().SyncAmounts(run);

				//Generate intercompany flows
				IocContainer.Get<IIntercoFlowsGenerationService>().ProcessIntercoFlowsGeneration(run);
			}
		}

		/// <summary>
		/// FROM-clause fragment that maps result rows in #res_e1 (E1_ID) to bank transactions, then
		/// to their statement entry details and entries. Any SQL using it must run where #res_e1 is
		/// already populated.
		/// </summary>
		private const string FromGroupValsStatement = @"FROM #res_e1 RES1
INNER JOIN CS_BKTRN BNKTR ON BNKTR.BKTRN_ID = RES1.E1_ID
INNER JOIN GS_BNKFLSTENT_DTLS BNKDTLS ON BNKDTLS.BNKFLSTENT_DTLS_ID = BNKTR.BNKFLSTENT_DTLS_ID
INNER JOIN GS_BNKFLSTENT BNKENT ON BNKENT.BNKFLSTENT_ID = BNKDTLS.BNKFLSTENT_ID";

		/// <summary>
		/// Returns one id per result row of the query, with no DISTINCT. A correspondence row id
		/// therefore repeats once for each matching transaction, and for Reconciliation also for
		/// each flow. The list is empty when nothing matches.
		/// </summary>
		private static IList<long> GetCorrespondenceIdsWithEntries(string accId, RuleType ruleType)
		{
			var ids = new List<long>();
			// The two excluded states are concatenated straight into the SQL text, as a list for
			// NOT IN, rather than passed as parameters.
			var inStates = ReconciledEntityState.PreReconciled.ToStringEnumVal() + ", " + ReconciledEntityState.Reconciled.ToStringEnumVal();
			var ct2Emd = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
			var crRowEmd = EntityMetaDataManager.EntityMetaData(typeof(Btc2FlowCorrespondenceRow));
			var crEmd = EntityMetaDataManager.EntityMetaData(typeof(Btc2FlowCorrespondence));
			var ruleSqlEmd = EntityMetaDataManager.EntityMetaData(typeof(Btc2FlowCorrespondenceRow));
			var bnkStmtTypeEmd = EntityMetaDataManager.EntityMetaData(typeof(BnkStatementType));
			var flowCodeEmd = EntityMetaDataManager.EntityMetaData(typeof(FlowCode));
			var bnkEmd = EntityMetaDataManager.EntityMetaData(typeof(BankTransaction));
			var flowEmd = EntityMetaDataManager.EntityMetaData(typeof(CashFlow));

			// Only the Reconciliation rule type adds the flow join. Both sides of the join use the
			// flow code key name. Other rule types get an empty string, so their SQL is left
			// unchanged.
			var joinFlowWhereStmt = ruleType == RuleType.Reconciliation ?
				Environment.NewLine + "INNER JOIN " + flowEmd.TableName
				+ " FLOW ON FLOW."
				+ flowCodeEmd.PKName + " = CORROW2FLW."
				+ flowCodeEmd.PKName : string.Empty;
			// Used together with the join above, it limits flows to the same account and excludes
			// them when they are pre-reconciled or reconciled.
			var flowAndWhereStmt = ruleType == RuleType.Reconciliation ?
				  Environment.NewLine + "AND FLOW." + ct2Emd.PKName + " = @accId AND FLOW.RECSTATE NOT IN (" + inStates + ")" : string.Empty;
			// Link table names are built as the row table name, then "_2_", then the part of the
			// other table's name after its last underscore. For a name A_B_C the suffix is C. If a
			// name has no underscore, LastIndexOf gives -1, the substring starts at 0, and the
			// whole name is used.
			var sql = "SELECT CORROW." + crRowEmd.PKName + " FROM " + crRowEmd.TableName + " CORROW " +
					  Environment.NewLine + "INNER JOIN " + ruleSqlEmd.TableName + " RUL ON RUL." + crEmd.PKName + " = CORROW." + crEmd.PKName +
					  Environment.NewLine + "INNER JOIN " + crRowEmd.TableName + "_2_" + bnkStmtTypeEmd.TableName.Substring(bnkStmtTypeEmd.TableName.LastIndexOf('_') + 1) + " CORROW2BTC ON CORROW." + crRowEmd.PKName + " = CORROW2BTC." + crRowEmd.PKName +
					  Environment.NewLine + "INNER JOIN " + crRowEmd.TableName + "_2_" + flowCodeEmd.TableName.Substring(flowCodeEmd.TableName.LastIndexOf('_') + 1) + " CORROW2FLW ON CORROW." + crRowEmd.PKName + " = CORROW2FLW." + crRowEmd.PKName +
					  Environment.NewLine + "INNER JOIN " + crEmd.TableName + " COR ON COR." + crEmd.PKName + " = CORROW." + crEmd.PKName +
					  Environment.NewLine + "INNER JOIN " + bnkEmd.TableName + " TRANS ON TRANS." + bnkStmtTypeEmd.PKName + " = CORROW2BTC." + bnkStmtTypeEmd.PKName + " " + joinFlowWhereStmt + // Join only when rule is Transactions_Flows so that it does not break other rule types since ruleType is not always used as parameter (from lower levels!!!)
					  Environment.NewLine + "WHERE TRANS." + ct2Emd.PKName + " = @accId AND TRANS.RECSTATE NOT IN (" + inStates + ") " + flowAndWhereStmt;
			var command = IocContainer.Get<ISessionHelper>().CreateCommand(sql).CreateDbCommand();
			var accIdParam = command.CreateParameter();
			accIdParam.ParameterName = "@accId";
			// A null accId is sent as DBNull. Under standard SQL null comparison, "= @accId" is
			// then never true, so the method returns an empty list.
			accIdParam.Value = (object)accId ?? DBNull.Value;
			command.Parameters.Add(accIdParam);
			// The reader is disposed after all rows are read, even if reading throws.
			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					// Column 0 is the correspondence row key. GetInt64 throws if that column is
					// not stored as a 64-bit-compatible integer.
					var corrRowId = reader.GetInt64(0);
					ids.Add(corrRowId);
				}
			}
			return ids;
		}

		/// <summary>
		/// This is a select-list fragment with one column per SEPA field, taken from the #groupnum
		/// rows of the same GROUP_NUM. Text fields take one arbitrary row through TOP 1 without
		/// ORDER BY, as does INSTRUCTEDAMOUNTEXCHANGERATE. INSTRUCTEDAMOUNT is summed instead.
		/// The fragment ends with a comma, so whatever SQL
		/// uses it must follow it with another column.
		/// </summary>
		private const string CopySepaSelect = @"(SELECT TOP 1 REMITTANCEINFORMATION FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS REMITTANCEINFORMATION, 
(SELECT TOP 1 ACCOUNTSERVICERREFERENCE FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ACCOUNTSERVICERREFERENCE, 
(SELECT TOP 1 ACCOUNTSERVICERREFERENCE2 FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ACCOUNTSERVICERREFERENCE2, 
(SELECT TOP 1 ADDITIONALTRANSACTIONINFO FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ADDITIONALTRANSACTIONINFO, 
(SELECT TOP 1 INSTRUCTIONID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS INSTRUCTIONID, 
(SELECT TOP 1 TRANSACTIONID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS TRANSACTIONID, 
(SELECT TOP 1 ENDTOENDID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ENDTOENDID, 
(SELECT TOP 1 MANDATEID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS MANDATEID, 
(SELECT SUM(INSTRUCTEDAMOUNT) FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS INSTRUCTEDAMOUNT, 
(SELECT TOP 1 INSTRUCTEDAMOUNTSOURCECURRENCY FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS INSTRUCTEDAMOUNTSOURCECURRENCY, 
(SELECT TOP 1 INSTRUCTEDAMOUNTEXCHANGERATE FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS INSTRUCTEDAMOUNTEXCHANGERATE, 
(SELECT TOP 1 DEBTORNAME FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS DEBTORNAME, 
(SELECT TOP 1 DEBTORID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS DEBTORID, 
(SELECT TOP 1 DEBTORCODE FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS DEBTORCODE, 
(SELECT TOP 1 DEBTORACCOUNT FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS DEBTORACCOUNT, 
(SELECT TOP 1 DEBTORACCOUNTID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS DEBTORACCOUNTID, 
(SELECT TOP 1 ULTIMATEDEBTORNAME FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ULTIMATEDEBTORNAME,
(SELECT TOP 1 ULTIMATEDEBTORID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ULTIMATEDEBTORID, 
(SELECT TOP 1 ULTIMATEDEBTORCODE FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ULTIMATEDEBTORCODE, 
(SELECT TOP 1 CREDITORNAME FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS CREDITORNAME, 
(SELECT TOP 1 CREDITORID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS CREDITORID, 
(SELECT TOP 1 CREDITORCODE FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS CREDITORCODE, 
(SELECT TOP 1 CREDITORACCOUNT FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS CREDITORACCOUNT, 
(SELECT TOP 1 ULTIMATECREDITORNAME FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ULTIMATECREDITORNAME, 
(SELECT TOP 1 ULTIMATECREDITORID FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ULTIMATECREDITORID, 
(SELECT TOP 1 ULTIMATECREDITORANYBIC FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ULTIMATECREDITORANYBIC, 
(SELECT TOP 1 REMITTANCEINFORMATIONREF FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS REMITTANCEINFORMATIONREF,
(SELECT TOP 1 ADDITIONALINFORMATION1 FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ADDITIONALINFORMATION1,
(SELECT TOP 1 ADDITIONALINFORMATION2 FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ADDITIONALINFORMATION2,
(SELECT TOP 1 ADDITIONALINFORMATION3 FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ADDITIONALINFORMATION3,
(SELECT TOP 1 ADDITIONALINFORMATION4 FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ADDITIONALINFORMATION4,
(SELECT TOP 1 ADDITIONALINFORMATION5 FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ADDITIONALINFORMATION5,
(SELECT TOP 1 ADDITIONALINFORMATION6 FROM #groupnum WHERE GROUP_NUM = GN.GROUP_NUM) AS ADDITIONALINFORMATION6,";
	}
}
