/*
 * Declares the by-account report filter repository, which clears sorting criterion ids before
 * saving, and the rights definition that links the filter, repository and rights.
 */
using System;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByAccountRptFilterRepository
    /// </summary>
    public class RcnByAccountRptFilterRepository : BaseReportFilterRepository<RcnByAccountRptFilter>
    {
        public override RcnByAccountRptFilter SaveFilter(RcnByAccountRptFilter filter, Type entityType, string suffix)
        {
            // A null filter fails here, before the criteria are touched.
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            
            // Sets each sorting criterion Id to 0 before the base save, so the criteria reach it
            // without their old identities; an empty set leaves nothing to change.
            filter.SortingCriterias.ForEach(x => x.Id = 0);

            return base.SaveFilter(filter, entityType, suffix);
        }
    }

    /// <summary>
    /// class RcnByAccountRptFilterRightDef
    /// </summary>
    public class RcnByAccountRptFilterRightDef : EntityProjectionSettingsRepositoryFltDef<RcnByAccountRptFilter, RcnByAccountRptFilterRepository, RcnByAccountRptRights>
    {
    }
}
