using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByAccountEntriesSummaryRptFilter UID:3817213B-EDD6-4E52-B9A9-767F52A6A330
    /// </summary>
    [EntityCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, 12)]
    [ClassId("3817213B-EDD6-4E52-B9A9-767F52A6A330")]
    [DisplayResource(typeof(SR))]
    public class RcnByAccountEntriesSummaryRptFilter : SingleDateReportFilter<Account2Rec, RcnByAccountEntriesSummaryRptRights>
    {
    }
}
