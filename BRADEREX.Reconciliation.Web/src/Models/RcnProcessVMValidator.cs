/*
 * Checks that a process view model has at least one rule in RulesC or RulesR, treating a null list
 * as empty.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.Models.Validation;


namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnProcessVMValidator : RcnProcessValidatorBelsaNia<RcnProcessVM>
    {
        public RcnProcessVMValidator(): base()
        {
            this.ValidateInstance.By((process, validationContext) =>
            {
                var result = true;

                // Rules in either list satisfy the check; for example, two in RulesR and none in
                // RulesC pass.
                if (process.RulesC == null || process.RulesC.Count == 0)
                {
                    if(process.RulesR == null || process.RulesR.Count == 0)
                        
                    {
                        // Both lists get the same error so it shows next to each, and the check
                        // returns false.
                        validationContext
                            .AddInvalid<RcnProcessVM, List<RcnProcess2RuleV>>(SR.Val_RecOrCancelRulesMandatory, r => r.RulesC);
                        validationContext
                           .AddInvalid<RcnProcessVM, List<RcnProcess2RuleV>>(SR.Val_RecOrCancelRulesMandatory, r => r.RulesR);
                        result = false;
                    }

                }

                return result;
            })
           .WithTags(VMvalidation.VM_VALIDATION_ONLY_ARR);
           
        }
    }

}
