using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// RcnByCompanySummaryRptFilter tree comparer
    /// </summary>
    public class RcnByCompanySummaryRptFilterTreeComparer : BaseEntityFilterParametersTreeComparer<RcnByCompanySummaryRptFilter>
    {
    }
}
