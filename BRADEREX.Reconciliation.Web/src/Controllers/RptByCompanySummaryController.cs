/*
 * Serves the reconciliation summary-by-company report. It supplies the report title, the template
 * name "RecByCompaniesSummary" and the filter-saving suffix to the base report controller. It also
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
  [ControllerTaskCategory(typeof(ReportCategoryRec), EntityUsage.None, false, null, Suffix, 20)]
  [DisplayEntityName(nameof(SR.RecByCompanySumReportTitle), typeof(SR))]
  public class RptByCompanySummaryController
       : BaseReportController<RcnByCompanySummaryRptFilter, Account2Rec, RptByCompanySummaryFilterViewModelConfigurator, RcnByCompanySummaryRptRights> {

    /// <summary>
    /// Суффикс имени контроллера данных фильтра
    /// </summary>
    public const string Suffix = "RPT_BY_COMPANY_SUMMARY";

    protected override string ReportTitle => SR.RecByCompanySumReportTitle;

    protected override string TemplateName => "RecByCompaniesSummary";

    public RptByCompanySummaryController(Lazy<IBaseFilterControllerHelper<Account2Rec, long, RcnByCompanySummaryRptFilter, RptByCompanySummaryFilterViewModelConfigurator>> helper) : base(helper) {
    }

    /// <summary>
    /// A null filter throws. Otherwise the helper receives the filter's accounts as a read-only
    /// collection plus its ReportDate.
    /// </summary>
    protected override IReportModelHelper GetReportModelHelper(RcnByCompanySummaryRptFilter filter) {
      if (filter == null) {
        throw new ArgumentNullException(nameof(filter));
      }

      return new RcnByCmpSummaryRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate);
    }

    /// <summary>
    /// Reuses the Suffix constant so saved filters are keyed by the same code the task category
    /// uses.
    /// </summary>
    protected override string SuffixForFilterSaving => Suffix;
  }
}
