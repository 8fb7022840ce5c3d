using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// RcnVerifyBal tree comparer
    /// </summary>
    public class RcnVerifyBalRptFilterTreeComparer : BaseEntityFilterParametersTreeComparer<RcnVerifyBalRptFilter>
    {
    }
}
