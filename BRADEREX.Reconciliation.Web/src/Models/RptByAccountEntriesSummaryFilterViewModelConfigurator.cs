/*
 * Binds RcnByAccountEntriesSummaryRptFilter, Account2Rec and its rights type to
 * BaseSingleDateReportFilterVMConfigurator and adds no configuration of its own.
 */
using ALRIMEX.Web.Main.Models.ReportModel;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using System.Web.Mvc;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RptByAccountEntriesSummaryFilterViewModelConfigurator:
    BaseSingleDateReportFilterVMConfigurator<RcnByAccountEntriesSummaryRptFilter, Account2Rec, RcnByAccountEntriesSummaryRptRights>
    {
    }
}
