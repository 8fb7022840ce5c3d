/*
 * Wires the discrepancy analysis report into the base report controller. It supplies the report
 * title, the template name and the suffix used for saved filters. For each request it builds a new
 * DiscrepancyAnalysisRptModelHelper from the filter. The base class does the filter handling and
 * report generation using these members. The suffix is a constant because the class attribute and
 * SuffixForFilterSaving must both use it.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;

using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace BRADEREX.Cash.Web.Controllers
{
	[ControllerTaskCategory(typeof(ReportCategoryCash), EntityUsage.None, savedConfigSuffix: DiscrepancyAnalysisReportController.SUFFIX, order: 11)]
	[DisplayEntityName("DiscrepancyAnalysisReport", typeof(SR))]
	public class DiscrepancyAnalysisReportController : BaseReportController<DiscrepancyAnalysisRptFilter, Account2Cash, Models.Reports.DiscrepancyAnalysisReportFilterViewModelConfigurator, DiscrepancyAnalysisRptRights>
	{
		/// <summary>
		/// A const so it can appear as an attribute argument; the attribute and
		/// SuffixForFilterSaving share this single value.
		/// </summary>
		public const string SUFFIX = "RPT_DISCR_ANALYSIS";

		protected override string ReportTitle
		{
			get
			{
				return SR.DiscrepancyAnalysisReport;
			}
		}

		protected override string TemplateName
		{
			get
			{
				// The template name is returned exactly as written and passed to report
				// generation.
				return "DiscrepansyAnalysisReport";
			}
		}

		public DiscrepancyAnalysisReportController(Lazy<IBaseFilterControllerHelper<Account2Cash, long, DiscrepancyAnalysisRptFilter, Models.Reports.DiscrepancyAnalysisReportFilterViewModelConfigurator>> helper)
			: base(helper)
		{
		}

		/// <summary>
		/// A new helper is built for every call, bound to that call's filter.
		/// </summary>
		protected override IReportModelHelper GetReportModelHelper(DiscrepancyAnalysisRptFilter filter)
		{
			return new DiscrepancyAnalysisRptModelHelper(filter);
		}

		protected override string SuffixForFilterSaving
		{
			get { return SUFFIX; }
		}
	}
}
