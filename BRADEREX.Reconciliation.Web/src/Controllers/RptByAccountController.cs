/*
 * Produces the reconciliation-by-account report. The user's filter is turned into a
 * RcnRptModelHelper over the chosen accounts and report date, together with the filter's sorting,
 * subtotal and comments settings. The result is rendered with the RecByAccounts template. The
 * filter card gets an extra script, and Suffix keys both the task registration and saved filters.
 */
using System;
using System.Linq;
using System.Web;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.Tech.BL.Security.Rights;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Reporting;
using MiroLin.Web.Controllers;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    [ControllerTaskCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, null, Suffix, 10)]
    [DisplayEntityName("RecByAccountReportTitle", typeof(SR))]
    public class RptByAccountController
        :BaseReportController
            <RcnByAccountRptFilter,
                Account2Rec,
             RptByAccountFilterViewModelConfigurator,
             RcnByAccountRptRights>
    {
        public const string Suffix = "RPT_BY_ACCOUNTS";
        public RptByAccountController(Lazy<IBaseFilterControllerHelper<Account2Rec, long, RcnByAccountRptFilter, RptByAccountFilterViewModelConfigurator>> helper)
            :base(helper)
        {
        }

        protected override void InitializeScripts()
        {
            // The base scripts are registered first, and the reportsByAccountFilter card script is
            // added on top of them.
            base.InitializeScripts();

            MiroLin.Web.JavascriptHelper.AddCardScript(ViewData, "reportsByAccountFilter");
        }

        protected override string ReportTitle
        {
            get {
                return SR.RecByAccountReportTitle;
            }
        }
        protected override string TemplateName
        {
            get { return "RecByAccounts"; }
        }

        protected override IReportModelHelper GetReportModelHelper(RcnByAccountRptFilter filter)
        {
            // A null filter throws here, before any of its settings are read.
            if (filter == null)
                throw new ArgumentNullException("filter");
            // The third argument is false here. The entries-summary report builds the same helper
            // with true and without the sorting, subtotal and comments arguments.
            return new RcnRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate, false, filter.SortingCriterias, filter.SubTotalField, filter.CommentsMode);
        } 

        protected override string SuffixForFilterSaving {
            get {
                return Suffix;
            }
        }
    }
}
