using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// RcnByAccountSummary tree comparer
    /// </summary>
    public class RcnByAccountSummaryRptFilterTreeComparer : BaseEntityFilterParametersTreeComparer<RcnByAccountSummaryRptFilter>
    {
    }
}
