/*
 * Wraps the AccAuthReport report in a component that a Crystal report cache can query for settings
 * and new report instances. Each setting below returns a fixed value, and assignments to it are
 * ignored.
 */
using System;
using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using System.Drawing;

namespace AccAuthorization.Reporting.Crystal
{
	/// <summary>
	/// 	<para>Represents a strongly typed in-memory cache for a report object.</para>
	/// </summary>
	/// <seealso cref="AccAuthReport"/>
	/// <seealso cref="CrystalDecisions.ReportSource.ICachedReport"/>
	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class CachedAccAuthReport : Component, ICachedReport
	{
		public CachedAccAuthReport()
		{
		}
		
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				// Reports true to every caller; the empty setter cannot change it.
				return true;
			}
			set
			{
			}
		}
		
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			get
			{
				// Always false, whatever is assigned.
				return false;
			}
			set
			{
			}
		}
		
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual TimeSpan CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
			}
		}
		
		#region ICachedReport Members

		public virtual ReportDocument CreateReport()
		{
			// Each call builds a new report bound to the embedded
			// AccAuthorization.Reporting.Crystal.AccAuthReport.rpt resource. Copying Site places
			// it in this component's container.
			AccAuthReport rpt = new AccAuthReport();
			rpt.Site = this.Site;
			return rpt;
		}
		
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// Null for every request, so no custom key is offered.
			string key = null;
			return key;
		}
		#endregion
	}
}
