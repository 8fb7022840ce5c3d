/*
 * Plugs the bank account analysis report into the generic report controller. The base class is
 * typed with the report filter, the Account2Cash entity, the filter view-model configurator and
 * the rights class, and it runs the report flow. This class supplies the title, the template name,
 * the page scripts, a model helper built from each filter, and the suffix under which filters are
 * saved. Scripts are added in a fixed order: first the base scripts, then a constants script built
 * by BankAccountAnalysisFilterController, then the filter card script.
 */
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.Reports;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.ImportExport;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.Controllers;
using System;
using MiroLin.BL;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using BRADEREX.Cash.Web.Modularity;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// The mask suffix and the filter-saving suffix both use BankAccountAnalysisStructure.SUFFIX, so they
    /// stay the same string.
    /// </summary>
    [ControllerTaskCategory(typeof(ReportCategoryCash), EntityUsage.None, savedConfigSuffix: "BANK_ACCOUNT_ANALYSIS", order: 10)]
	[DisplayEntityName("BankAccountAnalysisReport", typeof(SR))]
	public class BankAccountAnalysisReportController : BaseReportController<BankAccountAnalysisRptFilter, Account2Cash, BankAccountAnalysisReportFilterViewModelConfigurator,BankAccountAnalysisRptRights>
	{
        protected override string ReportTitle { get { return SR.BankAccountAnalysisReport; } }
	    protected override string TemplateName { get { return "BankAccountAnalysisReport"; } }

	    public BankAccountAnalysisReportController(Lazy<IBaseFilterControllerHelper<Account2Cash, long, BankAccountAnalysisRptFilter, BankAccountAnalysisReportFilterViewModelConfigurator>> helper)
            : base(helper)
        { }

        protected override void InitializeScripts()
        {
            // The base scripts are registered first, so the report-specific scripts below are
            // added after them.
            base.InitializeScripts();

            // The constants script text comes from the filter controller's static method and is
            // registered under the key baaReportFilterConstants, ahead of the baaReportFilter card
            // script.
            JavascriptHelper.AddCustomCardScript(ViewData, "baaReportFilterConstants", BankAccountAnalysisFilterController.GetConstantsSctipt());

            JavascriptHelper.AddCardScript(ViewData, "baaReportFilter");
        }

	    /// <summary>
	    /// Each call creates a new helper bound to the filter it is given, so no helper state is
	    /// kept between requests.
	    /// </summary>
	    protected override IReportModelHelper GetReportModelHelper(BankAccountAnalysisRptFilter filter)
	        => new BankAccountAnalysisRptModelHelper(filter);

	    protected override string SuffixForFilterSaving => BankAccountAnalysisStructure.SUFFIX;
	}
}
