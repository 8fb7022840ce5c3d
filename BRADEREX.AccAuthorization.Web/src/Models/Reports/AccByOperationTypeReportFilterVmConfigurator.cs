/*
 * Report filter configurators, one per report kind, that all target AccAuthReportController. They
 * differ only in which show-report action their GetShowReportAction expression names: by operation
 * type, company, account, delegatee or bank signature delegation.
 */
using BRADEREX.AccAuthorization.Web.Controllers;
using ALRIMEX.Web.Main.Models.ReportModel;
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace BRADEREX.AccAuthorization.Web.Models.Reports
{
    public class AccByOperationTypeReportFilterVmConfigurator : ReportsFilterVmConfigurator<AccAuthReportController>
    {
        /// <summary>
        /// The expression only identifies the controller action; default fills its one argument so
        /// the call expression type-checks, and the same pattern repeats in every class below.
        /// </summary>
        protected override Expression<Func<AccAuthReportController, ActionResult>> GetShowReportAction() => c => c.ShowReportByOpeartionType(default);
    }
    public class AccByCompanyReportFilterVmConfigurator : ReportsFilterVmConfigurator<AccAuthReportController>
    {
        protected override Expression<Func<AccAuthReportController, ActionResult>> GetShowReportAction() => c => c.ShowReportByCompany(default);
    }
    public class AccByAccReportFilterVmConfigurator : ReportsFilterVmConfigurator<AccAuthReportController>
    {
        protected override Expression<Func<AccAuthReportController, ActionResult>> GetShowReportAction() => c => c.ShowReportByAccount(default);
    }
    public class AccByDelegateeReportFilterVmConfigurator : ReportsFilterVmConfigurator<AccAuthReportController>
    {
        protected override Expression<Func<AccAuthReportController, ActionResult>> GetShowReportAction() => c => c.ShowReportByDelegatee(default);
    }
    public class AccByBankSignatureDelegationReportFilterVmConfigurator : ReportsFilterVmConfigurator<AccAuthReportController>
    {
        protected override Expression<Func<AccAuthReportController, ActionResult>> GetShowReportAction() => c => c.ShowReportByBankSignatureDelegation(default);
    }
}
