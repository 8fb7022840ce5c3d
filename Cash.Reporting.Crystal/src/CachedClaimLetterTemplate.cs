/*
 * Serves ClaimLetterTemplate reports through a designer component with fixed cache answers:
 * cacheable, no shared database logon info, and the default timeout from CachedReportConstants.
 * Each CreateReport call returns a fresh report, and no custom cache key is supplied.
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
	public class CachedClaimLetterTemplate :
		System.ComponentModel.Component, ICachedReport
	{
		public CachedClaimLetterTemplate ()
		{
		}

		/// <summary>
		/// The setters in this class do nothing, so writes never change the constant a getter
		/// returns.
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
			ClaimLetterTemplate rpt = new ClaimLetterTemplate();
			
			// Copying Site places the new report in this component's container or designer
			// context.
			rpt.Site = this.Site;

			return rpt;
		}

		public virtual string GetCustomizedCacheKey (RequestContext request)
		{
			// The result is null for any request.
			string key = null;

			return key;
		}
	}
}
