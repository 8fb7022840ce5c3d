using BRADEREX.Reconciliation.BL.Reporting.Filters;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByCompanySummaryRptFilterValidator 
    /// </summary>
    public class RcnByCompanySummaryRptFilterValidator : RcnSingleDateRptFilterValidator<RcnByCompanySummaryRptFilter, RcnByCompanySummaryRptRights>
    {
    }
}
