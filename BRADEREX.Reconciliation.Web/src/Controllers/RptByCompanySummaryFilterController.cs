/*
 * Hidden filter controller for the summary-by-company report; it only forwards its lazy grid
 * helper to BaseReportFilterController, which shares the report's filter, configurator and rights
 * types.
 */
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.Web.Models;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;

namespace BRADEREX.Reconciliation.Web.Controllers {

  /// <summary>
  /// Registered under HiddenCategory with code "*" and marked as a principal entity controller.
  /// </summary>
  [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.None, false, null, "*", 100)]
  [PrincipalEntityController]
  public class RptByCompanySummaryFilterController : BaseReportFilterController<RcnByCompanySummaryRptFilter, RptByCompanySummaryFilterViewModelConfigurator, RcnByCompanySummaryRptRights> {

    public RptByCompanySummaryFilterController(Lazy<IBaseGridControllerHelper<RcnByCompanySummaryRptFilter, long>> gridControllerHelper) : base(gridControllerHelper) {
    }
  }
}
