/*
 * Declares the by-account summary report filter repository and the rights definition that links it
 * with its filter and rights types.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;


namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// Adds no members to the base report filter repository.
    /// </summary>
    public class RcnByAccountSummaryRptFilterRepository : BaseReportFilterRepository<RcnByAccountSummaryRptFilter>
    {
    }

    /// <summary>
    /// class RecByAccountSummaryRptRightDef 
    /// </summary>
    public class RecByAccountSummaryRptRightDef : EntityProjectionSettingsRepositoryFltDef<RcnByAccountSummaryRptFilter, RcnByAccountSummaryRptFilterRepository, RcnByAccountSummaryRptRights>
    {        
    }
}
