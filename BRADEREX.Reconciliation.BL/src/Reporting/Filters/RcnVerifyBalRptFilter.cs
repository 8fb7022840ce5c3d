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
    /// class RcnVerifyBalRptFilter UID: 1DF08D70-B7A2-496C-B657-616B8AD6DAB0
    /// </summary>
    [EntityCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, 30)]
    [ClassId("1DF08D70-B7A2-496C-B657-616B8AD6DAB0")]
    [DisplayResource(typeof(SR))]
    public class RcnVerifyBalRptFilter : SingleDateReportFilter<Account2Rec, RcnVerifyBalRptRights>
    {
    }
}
