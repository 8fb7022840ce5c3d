/*
 * Produces DiscrepancyAnalysisReport instances from a designer component that reports fixed cache
 * settings: caching on, database logon info not shared, and CachedReportConstants.DEFAULT_TIMEOUT
 * as the timeout. A new report is built on each CreateReport call, and no custom cache key is
 * returned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace Cash.Reporting.Crystal
{
	[ToolboxBitmapAttribute( typeof( ExportOptions ), "report.bmp" )]
	public class CachedDiscrepancyAnalysisReport :
		System.ComponentModel.Component, ICachedReport
	{
		public CachedDiscrepancyAnalysisReport ()
		{
		}

		/// <summary>
		/// All three setters are empty, so assignments have no effect and the getters keep their
		/// constants.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual System.TimeSpan CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
			}
		}

		public virtual ReportDocument CreateReport ()
		{
			DiscrepancyAnalysisReport rpt = new DiscrepancyAnalysisReport();
			
			// The report inherits this component's Site, tying it to the same container or
			// designer context.
			rpt.Site = this.Site;

			return rpt;
		}

		public virtual string GetCustomizedCacheKey (RequestContext request)
		{
			// Every request gets null here.
			string key = null;

			return key;
		}
	}
}
