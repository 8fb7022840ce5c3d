/*
 * Supplies the cash-side behaviour of the reconciliation engine: extra SQL filters, join types,
 * groupings for generation rules that copy fields, amount column names, and SQL that records the
 * earliest affected dates for balance recalculation. The balance statements join the current
 * result table to its _e1 or _e2 companion table to reach bank transactions or cash flows, keeping
 * only reconciliation and proposition results. DropTempTables clears the SEPA helper tables before
 * the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.GeneralSetup.BL.BankArea;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	public partial class CashRcnEngine : RcnEngineBase<BankTransaction, Int64, CashFlow, Int64, CashRcnProcess, CashRcnProcess2Rule, CashRcnProcessParams, CashRcnProcess2Params, CashRcnRule, CashRcnPrm, RcnBnkFlowResult, RcnBnkFlow2Bnk, RcnBnkFlow2Flow, CashRcnEngineStat, Account2Cash, CashRcnRuleElement>
	{
		protected override string AppendFiltersBasedOnGlobalSettings(bool isEnt1, string aliace)
		{
			// Only the second side (cash flows) receives the global filter; the first side always
			// gets an empty string.
			if (isEnt1)
				return string.Empty;

			bool excludeActual = IocContainer.Get<CashReconciliationExcludeActualFlowsSettings>().Value;
			
			// When the setting is on, this yields " AND alias.STATUS != n", with n the numeric
			// Actual status, so actual flows under that alias are left out.
			var result = excludeActual ? " AND " + aliace + ".STATUS != " + ((byte)CashFlowStatus.Actual).ToStringInvariant() : string.Empty;
			
			return result;
		}

		protected override JoinType SetJoinType(EntPathDescr pathDescr)
		{
			if (pathDescr == null)
				throw new ArgumentNullException("pathDescr");

			// Bank file statements, their entries and entry details are left-joined, so rows
			// lacking them stay in the set; every other path is inner-joined.
			if (pathDescr.EntType == typeof(BnkFileStatement) || pathDescr.EntType == typeof(BnkFileStatementEntry) || pathDescr.EntType == typeof(BnkFileStatementEntryDetails))
				return JoinType.Left;
			else
				return JoinType.Inner;
		}

		protected override IList<Grouping> SetupAdditionalGroupings(IList<Grouping> groupings, CashRcnProcess2Rule p2rule, RecHelper recHelper = null, bool isEnt1 = false)
		{
			if (p2rule == null)
				throw new ArgumentNullException("p2rule");

			// && binds tighter than ||, so this reads as one test per side. A side grouped as One
			// gets its list back unchanged, without even the base additions.
			if (isEnt1 && p2rule.Rule.Ent1GroupingType == RcnRuleGroupingType.One || !isEnt1 && p2rule.Rule.Ent2GroupingType == RcnRuleGroupingType.One)
				return groupings;
			else
				groupings = base.SetupAdditionalGroupings(groupings, p2rule, recHelper, isEnt1);

			// Copied-field groupings apply only to generation rules that have a copy scheme.
			if (p2rule.Rule.CopyScheme == null || p2rule.Rule.RuleType != RuleType.Generation)
				return groupings;

			if (recHelper == null)
				throw new ArgumentNullException("recHelper");

			// Takes criteria whose script mentions a copied source field, but not those mentioning
			// TrnAmount, so each group shares one value of every copied field.
			var criteriasToExclude = recHelper.Criterias.Where(cr => 
						p2rule.Rule.CopyScheme.FieldMatches.Any(
							m => cr.Key.Cri.Script.Contains(m.SourceField) && !cr.Key.Cri.Script.Contains("TrnAmount")))
														.ToList();

			if (p2rule.Rule.CopyScheme.CopySepaInfo)
				criteriasToExclude = criteriasToExclude.Union(recHelper.Criterias.Where(cr => cr.Key.IsFromSepa)).ToList();

			if (p2rule.Rule.CopyScheme.CopyUDFsWithSameName)
				criteriasToExclude = criteriasToExclude.Union(recHelper.Criterias.Where(cr => cr.Key.IsFromUdf)).ToList();

			if (!criteriasToExclude.IsNullOrEmpty())
			{
				// Once any criterion is to be grouped on, the catch-all "*" grouping of the first
				// side is removed.
				if(groupings.Any(g => g.Script == "*" && g.IsEnt1))
					groupings.Remove(groupings.First(g => g.Script == "*" && g.IsEnt1));
			}

			foreach (var cr in criteriasToExclude)
			{
				var criName = "{" + cr.Key.Cri.Name + "}";

				// Criteria are referenced by name in braces, such as {Ref}; a name already grouped
				// on is not added twice.
				if (!groupings.Any(g => g.Script == criName))
				{
					var grouping = new Grouping { IsAdvanced = false, IsEnt1 = isEnt1, Script = criName};
					groupings.Add(grouping);
				}
			}
			
			return groupings;
		}

		protected override string GetAmntFieldName(bool isEnt1, RuleType ruleType)
		{
			// The second side reads CrCshAmnt for generation rules and CrCshAmnt1 for any other
			// type; the first side defers to the base.
			if (!isEnt1 && ruleType == RuleType.Generation)
				return "CrCshAmnt";

			if (!isEnt1 && ruleType != RuleType.Generation)
				return "CrCshAmnt1";

			return base.GetAmntFieldName(true, ruleType);
		}

		protected override string SelectFieldsToGroup(CashRcnRule rule, EntityMapMetaData eMd, RecHelper helper)
		{
			if (rule == null)
				throw new ArgumentNullException("rule");

			if (eMd == null)
				throw new ArgumentNullException("eMd");

			if (helper == null)
				throw new ArgumentNullException("helper");

			var result = PooledStringBuilder.Get(512);
			// Each subquery fetches the column from the entity table by the primary key of the
			// filtered row. If neither Description nor ChequeNB is copied, the result is empty.
			// CopyScheme is not null-checked here.
			if (rule.CopyScheme.FieldMatches.Any(fm => fm.SourceField == "Description"))
			{
				AddSeparator(ref result, ",");
				result.Append("(SELECT DESCRIPTION FROM " + eMd.TableName + " WHERE " + eMd.PKName + " = " + helper.FilteredTableName + "." + eMd.PKName + ")");
			}

			if (rule.CopyScheme.FieldMatches.Any(fm => fm.SourceField == "ChequeNB"))
			{
				AddSeparator(ref result, ",");
				result.Append("(SELECT CHEQUENB FROM " + eMd.TableName + " WHERE " + eMd.PKName + " = " + helper.FilteredTableName + "." + eMd.PKName + ")");
			}

			// The builder goes back to the pool here and must not be used afterwards.
			return  PooledStringBuilder.GetStringAndRelease(result);
		}

		protected override string GetSqlBalanceForEnt1(string currentResultTableName, EntityWithExtenders<User, Int32> currentUser, string accTableName, IDictionary<string, string> ruleActualParams)
		{
			if (ruleActualParams == null)
				throw new ArgumentNullException("ruleActualParams");

			// Inserts at most one date for the account: the earlier of the minimum transaction
			// date and minimum value date. For example, if the value date minimum is the earlier,
			// it is used, but only when the account has no stored date yet or only later ones.
			// Quotes in the account id are doubled for the literal.
			return string.Format(Cult.Inv(), 
@"/*-NO_IN_REPLACE-*/
INSERT INTO CS_BALI_BNK_WM (BALI_BNK_WM_ID, CSH2ACC_ID, DATE)
SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), '{3}', CASE WHEN D1 < D2 THEN D1 ELSE D2 END
FROM(
SELECT MIN(CS_BKTRN.TRNDATE) D1, MIN(CS_BKTRN.VALUEDATE) D2
FROM {0}, {0}_e1, CS_BKTRN
WHERE {0}.RESTP IN({1}, {2})
AND {0}.ID = {0}_e1.ID
AND {0}_e1.E1_ID = CS_BKTRN.BKTRN_ID
) T
WHERE D1 IS NOT NULL AND D2 IS NOT NULL
AND ((SELECT MIN(DATE) FROM CS_BALI_BNK_WM WHERE CSH2ACC_ID = '{3}') > CASE WHEN D1 < D2 THEN D1 ELSE D2 END OR (SELECT MIN(DATE) FROM CS_BALI_BNK_WM WHERE CSH2ACC_ID = '{3}') IS NULL)",
						currentResultTableName, 
						((byte)RcnType.Reconciliation).ToStringInvariant(), 
						((byte)RcnType.ReconProposition).ToStringInvariant(),
						(ruleActualParams["Acc"] ?? string.Empty).Replace("'", "''"));
		}

		protected override string GetSqlBalanceForEnt2(string currentResultsTableName, EntityWithExtenders<User, Int32> currentUser)
		{
			// Same rule as for bank transactions, but per cash-flow account through GROUP BY, with
			// the existing-date subqueries correlated on ACC_ID.
			return string.Format(Cult.Inv(), 
@"/*-NO_IN_REPLACE-*/
INSERT INTO CS_BALI_CF_WM (BALI_CF_WM_ID, CSH2ACC_ID, DATE)
SELECT dbo.IDGnr(NEXT VALUE FOR dbo.IdGen), ACC_ID, CASE WHEN D1 < D2 THEN D1 ELSE D2 END
FROM(
SELECT CSH2ACC_ID ACC_ID, MIN(TRNDATE) D1, MIN(VALUEDATE) D2
FROM {0}, {0}_e2, CS_CSHFL
WHERE {0}.RESTP IN({1}, {2})
AND {0}.ID = {0}_e2.ID
AND {0}_e2.E2_ID = CS_CSHFL.CSHFL_ID
GROUP BY CSH2ACC_ID
) T
WHERE D1 IS NOT NULL AND D2 IS NOT NULL
AND ((SELECT MIN(DATE) FROM CS_BALI_CF_WM WHERE CSH2ACC_ID = ACC_ID) > CASE WHEN D1 < D2 THEN D1 ELSE D2 END OR (SELECT MIN(DATE) FROM CS_BALI_CF_WM WHERE CSH2ACC_ID = ACC_ID) IS NULL)",
						currentResultsTableName, 
						((byte)RcnType.Reconciliation).ToStringInvariant(), 
						((byte)RcnType.ReconProposition).ToStringInvariant());
		}
		
		protected override string ExludeFromDuplicateCheckSQLCondition(RuleType ruleTp, string tableName, string idToCheck)
		{

			// For generation rules on CS_CSHFL, ids that already exist as cash flows are dropped
			// from the duplicate check.
			if (ruleTp == RuleType.Generation && tableName == "CS_CSHFL")
				return " AND NOT EXISTS(SELECT 1 FROM CS_CSHFL F WHERE " + idToCheck + " = F.CSHFL_ID)";

			return string.Empty;
		}
		protected override void DropTempTables(string currentResultsTableName)
		{

			// The helper is set to null after its tables are dropped, so a repeated call skips
			// them and only the base cleanup runs.
			if (_sepaFieldsHelper != null)
			{
				TmpTHelper.DropTempTable(_sepaFieldsHelper.SepaValuesTableName, false);
				TmpTHelper.DropTempTable(_sepaFieldsHelper.SepaValuesToGroupTableName, false);
				_sepaFieldsHelper = null;
			}
			
			base.DropTempTables(currentResultsTableName);
		}
	}
}
