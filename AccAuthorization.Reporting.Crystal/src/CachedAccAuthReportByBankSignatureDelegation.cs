/*
 * Supplies a Crystal report cache with new AccAuthReportByBankSignatureDelegation instances and
 * fixed cache settings. The setters of the three settings discard what they are given, so reads
 * always return the values coded here.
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
	/// <seealso cref="AccAuthReportByBankSignatureDelegation"/>
	/// <seealso cref="CrystalDecisions.ReportSource.ICachedReport"/>
	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class CachedAccAuthReportByBankSignatureDelegation : Component, ICachedReport
	{
		public CachedAccAuthReportByBankSignatureDelegation()
		{
		}
		
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			get
			{
				// True for every caller, regardless of any assignment.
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
				// Stays false; the empty setter cannot turn sharing on.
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
				// The timeout comes from the library's default constant, not from per-report
				// configuration.
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
			}
		}
		
		#region ICachedReport Members

		public virtual ReportDocument CreateReport()
		{
			// A separate report per call, with fifteen sections and fourteen parameter fields read
			// by index from its embedded .rpt resource. The Site is copied so it sits in the same
			// container as this component.
			AccAuthReportByBankSignatureDelegation rpt = new AccAuthReportByBankSignatureDelegation();
			rpt.Site = this.Site;
			return rpt;
		}
		
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// Returns null for any request, supplying no custom key.
			string key = null;
			return key;
		}
		#endregion
	}
}
