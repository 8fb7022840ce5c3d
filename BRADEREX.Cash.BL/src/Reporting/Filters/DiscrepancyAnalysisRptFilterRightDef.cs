using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.BL.Reporting.Filters
{
    /// <summary>
    /// Represents Discrepancy analysis report filter definition.
    /// </summary>
    public class DiscrepancyAnalysisRptFilterRightDef : EntityProjectionSettingsRepositoryFltDef<DiscrepancyAnalysisRptFilter,
                                                                                     DiscrepancyAnalysisRptFilterRepository, DiscrepancyAnalysisRptRights>
    {     
    }
}
