/*
 * Checks a process view model for at least one rule in RulesR or RulesG. The check is tagged so it
 * runs as view-model-only validation.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.AutoRec;
using NHibernate.Validator.Engine;
using MiroLin.Web.Models.Validation;
using static MiroLin.Web.Models.Validation.VMvalidation;

namespace BRADEREX.Cash.Web.Models
{
	public class CashRcnProcessVMValidator :
		CashRcnProcessValidatorBase<CashRcnProcessVM>
	{
		public CashRcnProcessVMValidator()
		{
			this.ValidateInstance.By((process, validationContext) =>
				{
					bool isValid = true;

					// Null and empty lists count the same. Only when both lists are null or empty
					// do both properties get the mandatory-rules message and the check fails.
					if (process.RulesR == null || process.RulesR.Count == 0)
					{
						if (process.RulesG == null || process.RulesG.Count == 0)
						{
								validationContext.AddInvalid<CashRcnProcessVM, IList<CashRcnProcess2RuleV>>(SR.Val_RecOrGenRulesMandatory, r => r.RulesR);
								validationContext.AddInvalid<CashRcnProcessVM, IList<CashRcnProcess2RuleV>>(SR.Val_RecOrGenRulesMandatory, r => r.RulesG);
								isValid = false;
						}
					}
					return isValid;
				})
	.WithTags(VM_VALIDATION_ONLY_ARR);
        }
	}
}
