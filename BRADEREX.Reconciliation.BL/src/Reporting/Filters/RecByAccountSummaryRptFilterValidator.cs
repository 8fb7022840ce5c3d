using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RecByAccountSummaryRptFilterValidator 
    /// </summary>
    public class RecByAccountSummaryRptFilterValidator : RcnSingleDateRptFilterValidator<RcnByAccountSummaryRptFilter, RcnByAccountSummaryRptRights>
    { }


}
