/*
 * Produces the account entries summary report from the same RcnRptModelHelper as the by-account
 * report. It passes true as the third argument and takes only the accounts and report date from
 * the filter. The result is rendered with the RecByAccountsEntriesSummary template under a
 * localized title, and Suffix keys both the task registration and saved filters.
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
    [ControllerTaskCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, null, Suffix, 12)]
    [DisplayEntityName("RecByAccountEntriesSumReportTitle", typeof(SR))]
    public class RptByAccountEntriesSummaryController
        :BaseReportController
            <RcnByAccountEntriesSummaryRptFilter,
                Account2Rec,
             RptByAccountEntriesSummaryFilterViewModelConfigurator,
             RcnByAccountEntriesSummaryRptRights>
    {
        /// <summary>
        /// Shared by the task category attribute and SuffixForFilterSaving.
        /// </summary>
        public const string Suffix = "RPT_BY_ACC_ENTRIES_SUMMARY";
        public RptByAccountEntriesSummaryController(Lazy<IBaseFilterControllerHelper<Account2Rec, long, RcnByAccountEntriesSummaryRptFilter, RptByAccountEntriesSummaryFilterViewModelConfigurator>> helper)
            :base(helper)
        {
        }

        protected override string ReportTitle
        {
            get {
                return SR.RecByAccountEntriesSumReportTitle;
            }
        }
        protected override string TemplateName
        {
            get { return "RecByAccountsEntriesSummary"; }
        }

        protected override IReportModelHelper GetReportModelHelper(RcnByAccountEntriesSummaryRptFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");
            // No sorting, subtotal or comments settings are passed, so this report does not take
            // them from the filter. A null filter has already thrown above.
            return new RcnRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate, true);
        } 

        protected override string SuffixForFilterSaving {
            get {
                return Suffix;
            }
        }
    }
}
