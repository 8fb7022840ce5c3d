/*
 * Produces the balance verification report. The user's filter is turned into a
 * RcnVerifyBalRptModelHelper over the selected accounts and report date, which is rendered with
 * the VerifyBalances template under a localized title. Suffix feeds both the task category
 * attribute and the filter-saving key, so both use the same value.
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
    [ControllerTaskCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, null, Suffix, 30)]
    [DisplayEntityName("RecVerifyBalReportTitle", typeof(SR))]
    public class RptBalanceVerificationController
        :BaseReportController
            <RcnVerifyBalRptFilter,
                Account2Rec,
             RptVerifyBalFilterViewModelConfigurator,
             RcnVerifyBalRptRights>
    {
        /// <summary>
        /// Changing this value changes both the task registration and the key that saved filters
        /// are stored under.
        /// </summary>
        public const string Suffix = "RPT_BALANCE_VERIFICATION";
        public RptBalanceVerificationController(Lazy<IBaseFilterControllerHelper<Account2Rec, long, RcnVerifyBalRptFilter, RptVerifyBalFilterViewModelConfigurator>> helper)
            :base(helper)
        {
        }

        protected override string ReportTitle
        {
            get {
                return SR.RecVerifyBalReportTitle;
            }
        }
        protected override string TemplateName
        {
            get { return "VerifyBalances"; }
        }

        protected override IReportModelHelper GetReportModelHelper(RcnVerifyBalRptFilter filter)
        {
            // A null filter throws before Accounts is read. The accounts are handed on as a
            // read-only collection.
            if (filter == null)
                throw new ArgumentNullException("filter");
            return new RcnVerifyBalRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate);
        } 

        protected override string SuffixForFilterSaving {
            get {
                return Suffix;
            }
        }
    }
}
