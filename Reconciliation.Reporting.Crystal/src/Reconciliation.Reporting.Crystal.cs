/*
 * Defines two Crystal Reports report classes, each tied to a fixed embedded .rpt resource name and
 * exposing that report's sections and parameter fields as named properties, plus a cached
 * companion component for each that builds new report instances on request. A caller gets a report
 * either by constructing the report class directly or through the companion's CreateReport, then
 * reads or sets values through the Parameter_ properties. Every section and parameter property is
 * a plain positional lookup into the loaded definition, so a name stays correct only while the
 * order inside the .rpt matches the index used here. Both reports expose the same nineteen
 * parameters at the same positions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;

namespace Reconciliation.Reporting.Crystal
{
	/// <summary>
	/// Summary description for RecByAccountsEntriesSummary.
	/// </summary>
	public class RecByAccountsEntriesSummary : ReportClass
	{
		/// <summary>
		/// Nothing is set up here; the class's behaviour comes from the overridden resource
		/// properties below and from the ReportClass base.
		/// </summary>
		public RecByAccountsEntriesSummary()
		{
		}
		/// <summary>
		/// The setter is empty, so any assignment is silently dropped and the getter always returns
		/// this fixed file name.
		/// </summary>
		public override string ResourceName
		{
			get { return "RecByAccountsEntriesSummary.rpt"; }
			set { }
		}

		/// <summary>
		/// NewGenerator is fixed at true; the empty setter discards any attempt to change it.
		/// </summary>
		public override bool NewGenerator
		{
			get { return true; }
			set { }
		}

		/// <summary>
		/// The full name is the namespace followed by ResourceName. Nothing derives one string from
		/// the other, so renaming the namespace or the .rpt file means updating both by hand.
		/// </summary>
		public override string FullResourceName
		{
			get { return "Reconciliation.Reporting.Crystal.RecByAccountsEntriesSummary.rpt"; }
			set { }
		}

		 /// <summary>
		 /// Section properties are hidden from the property grid and from designer serialization,
		 /// so they are reached only from code. Each indexes ReportDefinition.Sections by position.
		 /// An index beyond the sections actually in the .rpt fails when the property is read, not
		 /// when the report is constructed.
		 /// </summary>
		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				// Index 0 is the first section in the report's layout order.
				return ReportDefinition.Sections[0];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
		{
			get
			{
				// The indices run GroupHeaderSection1 at 2, GroupHeaderSection2 at 3, Section3 at
				// 4, GroupFooterSection2 at 5 and GroupFooterSection1 at 6. The footers therefore
				// come in the reverse order of the headers, with Section3 between them.
				return ReportDefinition.Sections[2];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
		{
			get
			{
				// Index 5 pairs with GroupHeaderSection2 at index 3.
				return ReportDefinition.Sections[5];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
		{
			get
			{
				// Index 6 pairs with GroupHeaderSection1 at index 2.
				return ReportDefinition.Sections[6];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return ReportDefinition.Sections[7];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				// Index 8 is the last section this class exposes, giving nine named sections, 0
				// through 8.
				return ReportDefinition.Sections[8];
			}
		}


		 /// <summary>
		 /// Parameter properties look up DataDefinition.ParameterFields by position and cast the
		 /// result to IParameterField. These positions must follow the parameter order stored in
		 /// the .rpt; a reordered parameter would appear under the wrong property name without any
		 /// error.
		 /// </summary>
		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Title
		{
			get
			{
				// As an example, setting a value through Parameter_Title changes whatever
				// parameter the .rpt lists first, whatever its actual name.
				return (IParameterField) (DataDefinition.ParameterFields[0]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Copyright
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[1]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Company
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[2]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Account
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[3]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_BankCcy
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[4]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Description
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[5]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Debit
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[6]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Credit
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[7]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_TheoreticalBankBalance
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[8]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_TheoreticalGlBalance
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[9]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Bank
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[10]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GL
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[11]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_ReportDate
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[12]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Currency
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[13]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_BankBalanceOn
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[14]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GLBalanceOn
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[15]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_BankEntryTotal
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[16]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GLEntryTotal
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[17]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GLAccounts
		{
			get
			{
				// Position 18 is the last, giving nineteen parameters, 0 through 18.
				// RecByAccountsSummary exposes the same list.
				return (IParameterField) (DataDefinition.ParameterFields[18]);
			}
		}
	}
	/// <summary>
	/// Summary description for CachedRecByAccountsEntriesSummary.
	/// </summary>
	[ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedRecByAccountsEntriesSummary : Component, ICachedReport
	{
		/// <summary>
		/// The component holds no fields; each cache property below returns a constant.
		/// </summary>
		public CachedRecByAccountsEntriesSummary()
		{
		}

		#region ICachedReport Members

		/// <summary>
		/// Always reports true; the empty setter ignores assignment.
		/// </summary>
		[Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			set{}
			get { return true; }
		}

		/// <summary>
		/// Always reports false to the caching framework; assignments are ignored.
		/// </summary>
		[Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			set{}
			get { return false; }
		}

		/// <summary>
		/// The timeout is the library's CachedReportConstants.DEFAULT_TIMEOUT rather than a value
		/// chosen here.
		/// </summary>
		[Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.TimeSpan CacheTimeOut
		{
			set{}
			get { return CachedReportConstants.DEFAULT_TIMEOUT; }
		}

		/// <summary>
		/// Each call builds a new report instance, so no two callers of this method receive the
		/// same RecByAccountsEntriesSummary object from it.
		/// </summary>
		public virtual ReportDocument CreateReport()
		{
			RecByAccountsEntriesSummary rpt = new RecByAccountsEntriesSummary ();
			// Copying Site gives the new report the same component site as this component before
			// it is returned.
			rpt.Site = this.Site;
			return rpt;
		}
		
		/// <summary>
		/// Returning null means this class supplies no request-specific cache key; the request
		/// argument is never read.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			return null;
		}
 
		#endregion
	}
	/// <summary>
	/// Summary description for RecByAccountsSummary.
	/// </summary>
	public class RecByAccountsSummary : ReportClass
	{
		/// <summary>
		/// Same structure as RecByAccountsEntriesSummary but bound to RecByAccountsSummary.rpt, and
		/// it exposes five sections instead of nine.
		/// </summary>
		public RecByAccountsSummary()
		{
		}
		public override string ResourceName
		{
			get { return "RecByAccountsSummary.rpt"; }
			set { }
		}

		public override bool NewGenerator
		{
			get { return true; }
			set { }
		}

		/// <summary>
		/// As with the other report, this string and ResourceName must be changed together.
		/// </summary>
		public override string FullResourceName
		{
			get { return "Reconciliation.Reporting.Crystal.RecByAccountsSummary.rpt"; }
			set { }
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				return ReportDefinition.Sections[0];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return ReportDefinition.Sections[2];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}


		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				// Index 4 is the last section exposed here; this report has no group header or
				// footer properties.
				return ReportDefinition.Sections[4];
			}
		}


		 /// <summary>
		 /// Positions 0 through 18 carry the same names as in RecByAccountsEntriesSummary. Code
		 /// that fills parameters through these properties can treat the two reports alike only
		 /// while both .rpt files keep the same parameter order.
		 /// </summary>
		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Title
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[0]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Copyright
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[1]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Company
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[2]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Account
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[3]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_BankCcy
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[4]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Description
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[5]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Debit
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[6]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Credit
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[7]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_TheoreticalBankBalance
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[8]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_TheoreticalGlBalance
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[9]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Bank
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[10]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GL
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[11]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_ReportDate
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[12]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Currency
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[13]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_BankBalanceOn
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[14]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GLBalanceOn
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[15]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_BankEntryTotal
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[16]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GLEntryTotal
		{
			get
			{
				return (IParameterField) (DataDefinition.ParameterFields[17]);
			}
		}

		 [Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GLAccounts
		{
			get
			{
				// Index 18 is the last of the nineteen parameters.
				return (IParameterField) (DataDefinition.ParameterFields[18]);
			}
		}
	}
	/// <summary>
	/// Summary description for CachedRecByAccountsSummary.
	/// </summary>
	[ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedRecByAccountsSummary : Component, ICachedReport
	{
		/// <summary>
		/// Holds no state, like CachedRecByAccountsEntriesSummary; only CreateReport differs, by
		/// building RecByAccountsSummary.
		/// </summary>
		public CachedRecByAccountsSummary()
		{
		}

		#region ICachedReport Members

		/// <summary>
		/// Fixed at true; assignment is ignored.
		/// </summary>
		[Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsCacheable
		{
			set{}
			get { return true; }
		}

		[Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShareDBLogonInfo
		{
			set{}
			get { return false; }
		}

		[Browsable(false)] [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.TimeSpan CacheTimeOut
		{
			set{}
			// Uses the same library default timeout as the other cached component.
			get { return CachedReportConstants.DEFAULT_TIMEOUT; }
		}

		public virtual ReportDocument CreateReport()
		{
			// A new report is built for each call, and Site is copied before returning so the
			// instance shares this component's site.
			RecByAccountsSummary rpt = new RecByAccountsSummary ();
			rpt.Site = this.Site;
			return rpt;
		}
		
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			// No custom key is supplied, and the request argument is not read.
			return null;
		}
 
		#endregion
	}
}
