/*
 * Validator for the by-account report filter. It keeps the inherited single-date checks and adds
 * one rule that rejects a sorting field used by more than one criterion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RecByAccountRptFilterValidator 
    /// </summary>
    public class RecByAccountRptFilterValidator : RcnSingleDateRptFilterValidator<RcnByAccountRptFilter, RcnByAccountRptRights>
    {
        public RecByAccountRptFilterValidator()
        {
            ValidateInstance.By((filter, validationContext) =>
            {
                var result = true;
                // Groups the criteria by field: for example, two Amount entries with orders 1 and
                // 3 form one group of two and fail, whatever their directions. An empty set
                // passes.
                var moreThanOneCriteria = filter.SortingCriterias.GroupBy(x => x.SortingField).Any(c => c.Count() > 1);

                if (moreThanOneCriteria)
                {
                    result = false;
                    // The error is attached to the SortingCriterias property.
                    validationContext.AddInvalid<RcnByAccountRptFilter, ISet<RcnSortingCriteria>>(SR.ValidationErrSortingCriteria, x => x.SortingCriterias);
                }

                return result;
            });
        }
    }
}
