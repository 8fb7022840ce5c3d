/*
 * Defines the cash reconciliation rule index by closing ReconciliationRuleBaseIndexModel over the
 * cash rule, parameter, rule element, process and process-to-rule types, keyed by long. Its only
 * member is a constructor that passes its arguments to the base model.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.AutomaticReconciliation;

namespace BRADEREX.Cash.Web.Models
{
    public class CashReconciliationRuleIndexModel : ReconciliationRuleBaseIndexModel<CashRcnRuleVM, 
        CashRcnRule, long, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>
    {
        public CashReconciliationRuleIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) :
            base(entityPathSuffix, contextDependentFilters)
        {
        }
    }
}
