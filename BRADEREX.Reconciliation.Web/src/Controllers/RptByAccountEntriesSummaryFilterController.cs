/*
 * Serves the filter entity of the account entries summary report. It is registered under the
 * hidden task category, marked as a principal entity controller, and adds no behaviour beyond its
 * base.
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
    [ControllerTaskCategory(typeof(HiddenCategory), EntityUsage.AllPossible, false, null, "*", 100)]
    [PrincipalEntityController]
    public class RptByAccountEntriesSummaryFilterController
        :BaseReportFilterController
            <RcnByAccountEntriesSummaryRptFilter,
             RptByAccountEntriesSummaryFilterViewModelConfigurator,
             RcnByAccountEntriesSummaryRptRights>
    {
    	/// <summary>
    	/// The filter type, configurator and rights match RptByAccountEntriesSummaryController,
    	/// which links this filter screen to that report.
    	/// </summary>
    	public RptByAccountEntriesSummaryFilterController(Lazy<IBaseGridControllerHelper<RcnByAccountEntriesSummaryRptFilter, long>> gridControllerHelper)
			:base(gridControllerHelper)
		{
		}
	
    }
}
