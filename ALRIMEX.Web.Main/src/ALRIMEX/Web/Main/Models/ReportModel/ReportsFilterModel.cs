/*
 * Form model posted for a report: the output format, a filter identifier and an array of ids.
 */
using MiroLin.Tech.BL.Reporting;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
	public class ReportsFilterModel
	{
		public OutputFormat OutputFormat { get; set; }
		public string FilterId { get; set; }
		public long[] Ids { get; set; }
	}
}
