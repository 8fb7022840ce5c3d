using BRADEREX.Reconciliation.BL.Reporting.Filters;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnVerifyBalRptFilterValidator 
    /// </summary>
    public class RcnVerifyBalRptFilterValidator : RcnSingleDateRptFilterValidator<RcnVerifyBalRptFilter, RcnVerifyBalRptRights>
    { }


}
