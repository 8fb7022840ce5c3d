/*
 * Report form model that adds a single report date to the common fields.
 */
using MiroLin.Tech.BL.Reporting;
using System;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
	public class SingleDateReportsFilterModel : ReportsFilterModel
	{
		public DateTime ReportDate { get; set; }
	}
}
