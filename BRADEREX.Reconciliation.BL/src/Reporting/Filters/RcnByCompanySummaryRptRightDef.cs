using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByCompanySummaryRptFilterRepository
    /// </summary>
    public class RcnByCompanySummaryRptFilterRepository : BaseReportFilterRepository<RcnByCompanySummaryRptFilter>
    {
    }

    /// <summary>
    /// class RcnByCompanySummaryRptRightDef 
    /// </summary>
    public class RcnByCompanySummaryRptRightDef : EntityProjectionSettingsRepositoryFltDef<RcnByCompanySummaryRptFilter, RcnByCompanySummaryRptFilterRepository, RcnByCompanySummaryRptRights>
    {    
    }
}
