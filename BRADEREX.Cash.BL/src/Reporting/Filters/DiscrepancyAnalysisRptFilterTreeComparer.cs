using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    /// Represents Discrepancy analysis report filter tree comparer.
    /// </summary>
    public class DiscrepancyAnalysisRptFilterTreeComparer : BaseEntityFilterParametersTreeComparer<DiscrepancyAnalysisRptFilter>
    {
    }
}
