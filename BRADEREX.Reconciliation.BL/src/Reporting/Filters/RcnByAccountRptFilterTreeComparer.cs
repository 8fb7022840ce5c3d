using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// RcnByAccount tree comparer
    /// </summary>
    public class RcnByAccountRptFilterTreeComparer : BaseEntityFilterParametersTreeComparer<RcnByAccountRptFilter>
    {
    }
}
