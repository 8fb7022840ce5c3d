using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByAccountSummaryRptFilter UID:DBD39E01-FBE9-4401-AF57-8905B1B6A133
    /// </summary>
    [EntityCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, 11)]
    [ClassId("DBD39E01-FBE9-4401-AF57-8905B1B6A133")]
    [DisplayResource(typeof(SR))]
    public class RcnByAccountSummaryRptFilter : SingleDateReportFilter<Account2Rec, RcnByAccountSummaryRptRights>
    {
        
    }
}
