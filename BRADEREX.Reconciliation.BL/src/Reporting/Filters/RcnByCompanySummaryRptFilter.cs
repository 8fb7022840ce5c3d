using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByCompanySummaryRptFilter UID:D66E2A9E-33F3-4CC7-95EA-ACE96E2ACDA9
    /// </summary>
    [EntityCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, 20)]
    [ClassId("D66E2A9E-33F3-4CC7-95EA-ACE96E2ACDA9")]
    [DisplayResource(typeof(SR))]
    public class RcnByCompanySummaryRptFilter : SingleDateReportFilter<Account2Rec, RcnByCompanySummaryRptRights>
    {

    }
}
