using NHibernate;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnVerifyBalRptFilterRepository
    /// </summary>
    public class RcnVerifyBalRptFilterRepository : BaseReportFilterRepository<RcnVerifyBalRptFilter>
    {
    }

    /// <summary>
    /// class RcnVerifyBalRptRightDef 
    /// </summary>
    public class RcnVerifyBalRptRightDef : EntityProjectionSettingsRepositoryFltDef<RcnVerifyBalRptFilter, RcnVerifyBalRptFilterRepository, RcnVerifyBalRptRights>
    {        
    }
}
