using BRADEREX.Reconciliation.BL.Reporting.Filters;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByAccountEntriesSummaryRptFilterValidator 
    /// </summary>
    public class RcnByAccountEntriesSummaryRptFilterValidator : RcnSingleDateRptFilterValidator<RcnByAccountEntriesSummaryRptFilter, RcnByAccountEntriesSummaryRptRights>
    {
    }
}
