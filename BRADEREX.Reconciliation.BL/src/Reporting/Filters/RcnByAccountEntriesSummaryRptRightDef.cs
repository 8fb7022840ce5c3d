/*
 * Declares the repository for the by-account entries summary report filter, and a rights
 * definition that links that filter, repository and rights container through its generic arguments
 * alone.
 */
using NHibernate;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// Adds no members; its concrete type is the repository argument of the rights definition
    /// below.
    /// </summary>
    public class RcnByAccountEntriesSummaryRptFilterRepository : BaseReportFilterRepository<RcnByAccountEntriesSummaryRptFilter>
    {
    }

    /// <summary>
    /// class RcnByAccountEntriesSummaryRptFilterRightDef
    /// </summary>
    public class RcnByAccountEntriesSummaryRptFilterRightDef : EntityProjectionSettingsRepositoryFltDef<RcnByAccountEntriesSummaryRptFilter, RcnByAccountEntriesSummaryRptFilterRepository, RcnByAccountEntriesSummaryRptRights>
    {        
    }
}
