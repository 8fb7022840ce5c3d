/*
 * Serves the reconciliation summary-by-account report. It supplies the report title, the template
 * name "RecByAccountsSummary" and the filter-saving suffix to the base report controller. It also
 * builds the report model helper from the filter's accounts and report date.
 */
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace BRADEREX.Reconciliation.Web.Controllers {

  /// <summary>
  /// Suffix feeds both this task category attribute and SuffixForFilterSaving, so changing it
  /// changes both.
  /// </summary>
  [ControllerTaskCategory(typeof(ReportCategoryRec), EntityUsage.None, false, null, Suffix, 11)]
  [DisplayEntityName(nameof(SR.RecByAccountSumReportTitle), typeof(SR))]
  public class RptByAccountSummaryController
       : BaseReportController<RcnByAccountSummaryRptFilter, Account2Rec, RptByAccountSummaryFilterViewModelConfigurator, RcnByAccountSummaryRptRights> {

    /// <summary>
    /// Суффикс имени контроллера данных фильтра
    /// </summary>
    public const string Suffix = "RPT_BY_ACCOUNTS_SUMMARY";

    protected override string ReportTitle => SR.RecByAccountSumReportTitle;

    protected override string TemplateName => "RecByAccountsSummary";

    public RptByAccountSummaryController(Lazy<IBaseFilterControllerHelper<Account2Rec, long, RcnByAccountSummaryRptFilter, RptByAccountSummaryFilterViewModelConfigurator>> helper) : base(helper) {
    }

    /// <summary>
    /// A null filter throws. Otherwise the helper receives the filter's accounts as a read-only
    /// collection plus its ReportDate.
    /// </summary>
    protected override IReportModelHelper GetReportModelHelper(RcnByAccountSummaryRptFilter filter) {
      if (filter == null) {
        throw new ArgumentNullException(nameof(filter));
      }

      return new RcnRptByAccSummaryModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate);
    }

    /// <summary>
    /// Reuses the Suffix constant so saved filters are keyed by the same code the task category
    /// uses.
    /// </summary>
    protected override string SuffixForFilterSaving => Suffix;
  }
}
