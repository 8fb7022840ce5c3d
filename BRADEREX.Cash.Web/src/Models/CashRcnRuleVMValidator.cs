/*
 * Validates the cash reconciliation rule card's view model before it is accepted, adding one
 * message per failing check against the property that caused it. A single instance rule registered
 * in the constructor runs every check in turn: required statement types and flow codes by rule
 * type, the flow-code pair for generation rules, the relation change against stored process
 * parameters, and then script words and property paths for each side's criteria and filters. The
 * result is false when any check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.Validation;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.AutomaticReconciliation;
using MiroLin.BL.Validation;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;

namespace BRADEREX.Cash.Web.Models
{
	public class CashRcnRuleVMValidator : ValidationDefEx<CashRcnRuleVM>
	{
		public CashRcnRuleVMValidator()
		{
			ValidateInstance.ByForPresentationOnly((CashRcnRuleVM rule, IConstraintValidatorContext validationContext) =>
			{
				// Each failing check sets res to false and records its message, but none returns
				// early, so the user sees every problem on the card at once.
				var res = true;

				// Bank statement types and flow codes are required only for Reconciliation rules with an
				// Explicit relation; other combinations skip these checks.
				if (rule.RuleType == RuleType.Reconciliation && rule.StatementRelation == StatementRelation.Explicit)
				{
					if (rule.BankStatementsTp.IsNullOrEmpty())
					{
						res = false;
						validationContext.AddInvalid<CashRcnRuleVM, ISet<BnkStatementType>>(SR.Val_BnkStmTypesMandatory, r => r.BankStatementsTp);
					}

                    if (rule.CashStatementsTp.IsNullOrEmpty())
                    {
                        res = false;
                        validationContext.AddInvalid<CashRcnRuleVM, ISet<FlowCode>>(SR.Val_FlowCodesMandatory, r => r.CashStatementsTp);
                    }
                }


                // Generation rules use the second pair of sets, BankStatementsTp1 and
                // CashStatementsTp1, under the same Explicit condition.
                if (rule.RuleType == RuleType.Generation && rule.StatementRelation == StatementRelation.Explicit)
                {
                    if (rule.BankStatementsTp1.IsNullOrEmpty())
                    {
                        res = false;
                        validationContext.AddInvalid<CashRcnRuleVM, ISet<BnkStatementType>>(SR.Val_BnkStmTypesMandatory, r => r.BankStatementsTp1);
                    }
                    if (rule.CashStatementsTp1.IsNullOrEmpty())
                    {
                        res = false;
                        validationContext.AddInvalid<CashRcnRuleVM, ISet<FlowCode>>(SR.Val_FlowCodesMandatory, r => r.CashStatementsTp1);
                    }
                    // Combined with the empty check above, this limits generation flow codes to
                    // one or two; three codes give only this message, because the pair check below
                    // needs exactly two.
                    if (rule.CashStatementsTp1 != null && rule.CashStatementsTp1.Count>2)
                    {
                        res = false;
                        validationContext.AddInvalid<CashRcnRuleVM, ISet<FlowCode>>(SR.Val_QuantityOfFlowCodesFrom1to2, r => r.CashStatementsTp1);
                    }
                    // With two flow codes, neither may be Undefined and their directions must differ;
                    // First and Last of the set are the two codes compared.
                    if (rule.CashStatementsTp1 != null && rule.CashStatementsTp1.Count == 2)
                    {
                        // The three conditions are symmetric, so it does not matter which code the
                        // set yields first. One Undefined direction fails, and two codes with the
                        // same direction fail.
                        if (rule.CashStatementsTp1.First().FlowSubcategory.Direction == TrxDirection.Undefined ||
                            rule.CashStatementsTp1.Last().FlowSubcategory.Direction == TrxDirection.Undefined ||
                            rule.CashStatementsTp1.First().FlowSubcategory.Direction == rule.CashStatementsTp1.Last().FlowSubcategory.Direction)
                        {
                            res = false;
                            validationContext.AddInvalid<CashRcnRuleVM, ISet<FlowCode>>(SR.Val_TwoFlowCodesWithDifferentDirections, r => r.CashStatementsTp1);
                        }
                    }
                }

                if (rule.StatementRelation != StatementRelation.Paramaters)
                {
					// Any relation other than Paramaters is refused while a process link with an
					// owning process already has actual parameter values.
					if (rule.Owner.Processes.Any(p => p.Process != null && !p.ActualParamValues.IsNullOrEmpty()))
					{
						res = false;
						validationContext.AddInvalid<CashRcnRuleVM, StatementRelation>(SR.Val_ChangeParStatementRelation, r => r.StatementRelation);
					}
				}

				// This string receives the word found by each scan below and is reused for each
				// one's message.
				string dangerousWord;

				// Only scripts of free criteria are scanned, and a match on side 1 names the found
				// word in the message for Criterias1.
				if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(
					rule.Criterias1.Where(flt => flt.IsFree).Select(f => f.Script), out dangerousWord))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<CriteriaV>>(SR.Val_DangWordsForbidden(dangerousWord), r => r.Criterias1);
				}

				if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(
					rule.Criterias2.Where(flt => flt.IsFree).Select(f => f.Script), out dangerousWord))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<CriteriaV>>(SR.Val_DangWordsForbidden(dangerousWord), r => r.Criterias2);
				}

				// Side 1 entries are checked against Ent1PropertyPath and side 2 entries against
				// Ent2PropertyPath. A criterion may have no path only when its function is set and
				// free, so an empty path with a null function fails.
				if (rule.Criterias1.Any(cr => string.IsNullOrEmpty(cr.Ent1PropertyPath) && (cr.Func == null || !cr.Func.IsFree)))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<CriteriaV>>(SR.Val_PropPathRequired, r => r.Criterias1);
				}

				if (rule.Criterias2.Any(cr => string.IsNullOrEmpty(cr.Ent2PropertyPath) && (cr.Func == null || !cr.Func.IsFree)))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<CriteriaV>>(SR.Val_PropPathRequired, r => r.Criterias2);
				}

				// Free filter scripts get the same dangerous-word scan as criteria, each side
				// reported on its own filter set.
				if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(
					rule.Filters1.Where(flt => flt.IsFree).Select(f => f.Script), out dangerousWord))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<FilterV>>(SR.Val_DangWordsForbidden(dangerousWord), r => r.Filters1);
				}
				if (RcnRuleValidatorSqlWordsHelper.ISqlDangerousWordsExists(
					rule.Filters2.Where(flt => flt.IsFree).Select(f => f.Script), out dangerousWord))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<FilterV>>(SR.Val_DangWordsForbidden(dangerousWord), r => r.Filters2);
				}

				// This applies the criteria rule to filters: an empty path passes only with a free
				// function.
				if (rule.Filters1.Any(flt => string.IsNullOrEmpty(flt.Ent1PropertyPath) && (flt.Func == null || !flt.Func.IsFree)))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<FilterV>>(SR.Val_PropPathRequired, r => r.Filters1);
				}
				if (rule.Filters2.Any(flt => string.IsNullOrEmpty(flt.Ent2PropertyPath) && (flt.Func == null || !flt.Func.IsFree)))
				{
					res = false;
					validationContext.AddInvalid<CashRcnRuleVM, ISet<FilterV>>(SR.Val_PropPathRequired, r => r.Filters2);
				}

				// False if any check above added a message.
				return res;
			});
		}
	}
}
