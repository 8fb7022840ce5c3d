/*
 * Filter controller for the discrepancy analysis report, placed in HiddenCategory. All its
 * behaviour comes from BaseReportFilterController, set by the filter type, view model configurator
 * and rights type.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Reporting.Filters;

using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
	[ControllerTaskCategory(typeof(MiroLin.Web.Modularity.HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
	[PrincipalEntityControllerAttribute]
	public class DiscrepancyAnalysisReportFilterController : BaseReportFilterController<DiscrepancyAnalysisRptFilter, Models.Reports.DiscrepancyAnalysisReportFilterViewModelConfigurator, DiscrepancyAnalysisRptRights>
	{
		/// <summary>
		/// Only hands the grid helper to the base class.
		/// </summary>
		public DiscrepancyAnalysisReportFilterController(Lazy<IBaseGridControllerHelper<DiscrepancyAnalysisRptFilter, long>> gridControllerHelper)
			: base(gridControllerHelper)
		{
		}
	}
}
