/*
 * Adds extra first-side (bank transaction) criteria to a reconciliation rule from the fields its
 * copy scheme carries over. After the guard checks, it builds one Criteria for each copied field
 * other than TrnAmount, for each SEPA-matching property of the statement entry details, the entry
 * and the statement when SEPA info is copied, and for each BankTransaction UDF when same-named
 * UDFs are copied. Each one is wrapped in a CriteriaDescr and handed to PrepareCriteria with the
 * same helper. A candidate is skipped when an existing first-side criterion script already
 * mentions its field.
 */
using System;
using System.Linq;
using System.Reflection;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	public partial class CashRcnEngine : RcnEngineBase<BankTransaction, long, CashFlow, long,
		CashRcnProcess,
		CashRcnProcess2Rule,
		CashRcnProcessParams,
		CashRcnProcess2Params,
		CashRcnRule,
		CashRcnPrm,
		RcnBnkFlowResult,
		RcnBnkFlow2Bnk,
		RcnBnkFlow2Flow,
		CashRcnEngineStat,
		Account2Cash,
		CashRcnRuleElement>
	{
		/// <summary>
		/// Throws ArgumentNullException for a null rule link or helper. It returns at once when
		/// isEnt is false, so it only acts for entity-level setup.
		/// </summary>
		protected override void SetupAdditionalCriterias(CashRcnProcess2Rule p2rule, RecHelper helper, bool isEnt)
		{
			if (p2rule == null)
				throw new ArgumentNullException(nameof(p2rule));
			if (helper == null)
				throw new ArgumentNullException(nameof(helper));
			if (!isEnt)
				return;
			
			// A rule that groups first-side items one by one gets no extra criteria.
			if (p2rule.Rule.Ent1GroupingType == RcnRuleGroupingType.One)
				return;
			
			// ToList fixes the existing first-side criteria before any are added here, so every
			// duplicate check below compares against this list only. The checks are substring
			// tests: a field named Currency would be skipped if a script already contained
			// TrnCurrency.Id.
			var critsCombinationExists = helper.Criterias.Where(c => c.Key.Cri.IsEnt1).ToList();
			var bnkEntityId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof (BankTransaction));

			// TrnAmount is left out, so no amount criterion comes from the copy scheme.
			foreach (var match in p2rule.Rule.CopyScheme.FieldMatches.Where(f =>f.SourceField != "TrnAmount"))
			{
				if (critsCombinationExists.Any(cr => cr.Key.Cri.Script.Contains(match.SourceField)))
					continue;
				// TrnCurrency is addressed through its Id, giving a script such as
				// {entityId#TrnCurrency.Id}, while other fields use the bare property name.
				var statementProperty = match.SourceField == "TrnCurrency" ? $"{match.SourceField}.Id" : $"{match.SourceField}";
				var scpr = new Criteria
				{
					IsEnt1 = true,
					IsAdvanced = false,
					Name = "CrBnk" + match.SourceField,
					Script = "{" + bnkEntityId + "#" + statementProperty + "}",
				};
				var srt = new CriteriaDescr { Cri = scpr };
				PrepareCriteria(srt, helper);
			}

			if (p2rule.Rule.CopyScheme.CopySepaInfo)
			{
				var bnkFileStatementType = typeof(BnkFileStatement);
				var bnkFileEntryType = typeof (BnkFileStatementEntry);
				var detailsType = typeof (BnkFileStatementEntryDetails);
				// Only properties whose names also appear on this type are turned into criteria in
				// the three loops below.
				var sepaTypeForBnk = GetSepaType();

#region Generation of criterias from entry details of bank statement
				// Id and Owner are excluded because they are not data fields of the details
				// record.
				foreach (var property in detailsType.GetProperties()
					.Where(p=>sepaTypeForBnk.GetProperties().Any(s=>s.Name == p.Name) && p.Name != "Id" && p.Name != "Owner"))
				{
					var propertyScript = $"BnkFileEntryDetails.{property.Name}";
					var criName = $"CrBnkBnkFileEntryDetails{property.Name}";
					if (critsCombinationExists.Any(cr => cr.Key.Cri.Script.Contains(propertyScript)))
						continue;
					var critForFileStat = new Criteria
					{
						IsEnt1 = true,
						IsAdvanced = false,
						Name = criName,
						Script = "{" + bnkEntityId + "#" + propertyScript + "}",
					};
					var decrForFileStat = new CriteriaDescr { Cri = critForFileStat , IsFromSepa = true};
					PrepareCriteria(decrForFileStat, helper);
				}
#endregion
#region Generation of criterias from bank statement entry
				foreach (var property in bnkFileEntryType.GetProperties()
					.Where(p => sepaTypeForBnk.GetProperties().Any(s => s.Name == p.Name) && p.Name != "Id" && p.Name != "Ver" && p.Name != "EntryDetails" && p.Name != "ParentStatement" && p.Name != "ModificationDateTime" && p.Name != "CreationDateTime"))
				{
					// Entry properties are reached from the details record through Owner, so the
					// script path starts at BnkFileEntryDetails.
					var propertyScript = $"BnkFileEntryDetails.Owner.{property.Name}";
					var criName = $"CrBnkBnkFileEntryDetailsOwner{property.Name}";
					if (critsCombinationExists.Any(cr => cr.Key.Cri.Script.Contains(propertyScript)))
						continue;
					var critForFileStat = new Criteria
					{
						IsEnt1 = true,
						IsAdvanced = false,
						Name = criName,
						Script = "{" + bnkEntityId + "#" + propertyScript + "}",
					};
					var decrForFileStat = new CriteriaDescr { Cri = critForFileStat, IsFromSepa = true };
					PrepareCriteria(decrForFileStat, helper);
				}
#endregion
#region Generation of criterias from bank statement
				// Statement properties qualify only if their names contain both Parent and an
				// underscore, and they are reached one level further, through ParentStatement.
				foreach (var property in bnkFileStatementType.GetProperties()
					.Where(p => sepaTypeForBnk.GetProperties().Any(s => s.Name == p.Name) && p.Name != "Id" && p.Name != "Ver" 
								&& p.Name.Contains("Parent") && p.Name.Contains("_") 
								&& p.Name != "ModificationDateTime" && p.Name != "CreationDateTime"))
				{
					var propertyScript = $"BnkFileEntryDetails.Owner.ParentStatement.{property.Name}";
					var criName = $"CrBnkBnkFileEntryDetailsOwnerParentStatement{property.Name}";
					if (critsCombinationExists.Any(cr => cr.Key.Cri.Script.Contains(propertyScript)))
						continue;
					var critForFileStat = new Criteria
					{
						IsEnt1 = true,
						IsAdvanced = false,
						Name = criName,
						Script = "{" + bnkEntityId + "#" + propertyScript + "}",
					};
					// Unlike the two loops above, these criteria are flagged for grouping.
					var decrForFileStat = new CriteriaDescr { Cri = critForFileStat, IsFromSepa = true, IsUsedInGrp = true };
					PrepareCriteria(decrForFileStat, helper);
				}
#endregion
			}
			
			// Without same-name UDF copying, the method ends after the field and SEPA criteria.
			if (!p2rule.Rule.CopyScheme.CopyUDFsWithSameName)
				return;

			var udfEntityId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof (BankTransactionUDF));
			// The query reads the UDF types of every definition stored for the BankTransaction
			// entity.
			var existedUDFTypes = IocContainer.Get<IRepository<UDFDef, int>>().Queryable.Where(d => d.Entity == "BankTransaction").Select(d => d.UDFTp);

			foreach (var udfType in existedUDFTypes)
			{
				// The cell name is Value plus the string form of the UDF data type, and the script
				// has three parts: entity id, cell and UDF code.
				var cellName = "Value" + udfType.DType.ToStringEnum();
				var udfName = udfType.Code;
				var criName = "CrBnk" + cellName + udfName;
				// The duplicate test looks only for the UDF code in existing scripts, not for the
				// cell name.
				if (critsCombinationExists.Any(cr => cr.Key.Cri.Script.Contains(udfName)))
					continue;
				var udfCr = new Criteria
				{
					IsEnt1 = true,
					IsAdvanced = false,
					Name = criName,
					Script = "{" + udfEntityId + "#" + cellName + "#" + udfName + "}",
				};
				// UDF criteria are used for grouping but not for comparison, and are not marked as
				// coming from a meta rule.
				var decr = new CriteriaDescr { Cri = udfCr , IsFromUdf = true, IsUsedInGrp = true, IsFromMetaRule = false, IsUsedInCmpr = false};
				PrepareCriteria(decr, helper);

			}
		}
	}
}
