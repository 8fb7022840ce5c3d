using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    /// Represents Discrepancy analysis report filter repository.
    /// </summary>
    public class DiscrepancyAnalysisRptFilterRepository : BaseReportFilterRepository<DiscrepancyAnalysisRptFilter>
    {
    }
}
