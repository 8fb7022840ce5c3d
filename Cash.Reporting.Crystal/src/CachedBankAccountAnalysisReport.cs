/*
 * Wraps creation of a BankAccountAnalysisReport in a designer component that answers fixed cache
 * settings: caching on, database logon info not shared, and the timeout taken from
 * CachedReportConstants.DEFAULT_TIMEOUT. CreateReport builds a new report on every call, and no
 * custom cache key is offered.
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
	public class CachedBankAccountAnalysisReport :
		System.ComponentModel.Component, ICachedReport
	{
		public CachedBankAccountAnalysisReport ()
		{
		}

		/// <summary>
		/// Each setter below is empty, so assigned values are dropped and the getter's constant is
		/// what callers see.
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
			BankAccountAnalysisReport rpt = new BankAccountAnalysisReport();
			
			// The new report is given this component's Site, so it joins the same container or
			// designer context.
			rpt.Site = this.Site;

			return rpt;
		}

		public virtual string GetCustomizedCacheKey (RequestContext request)
		{
			// Null comes back for every request, whatever it holds.
			string key = null;

			return key;
		}
	}
}
