using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// RcnByAccountEntriesSummaryRptFilter tree comparer
    /// </summary>
    public class RcnByAccountEntriesSummaryRptFilterTreeComparer : BaseEntityFilterParametersTreeComparer<RcnByAccountEntriesSummaryRptFilter>
    {
    }
}
