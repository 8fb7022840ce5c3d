/*
 * Binds RcnVerifyBalRptFilter, Account2Rec and RcnVerifyBalRptRights to
 * BaseSingleDateReportFilterVMConfigurator and inherits its configuration unchanged.
 */
using ALRIMEX.Web.Main.Models.ReportModel;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using System.Web.Mvc;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RptVerifyBalFilterViewModelConfigurator:
    BaseSingleDateReportFilterVMConfigurator<RcnVerifyBalRptFilter, Account2Rec, RcnVerifyBalRptRights>
    {


    }
}
