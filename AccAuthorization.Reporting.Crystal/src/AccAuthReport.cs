using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;

namespace AccAuthorization.Reporting.Crystal
{
	/// <summary>
	/// 	<para>Represents a strongly typed report.</para>
	/// </summary>
	/// <seealso cref="CrystalDecisions.CrystalReports.Engine.ReportClass"/>
	public class AccAuthReport : ReportClass
	{
		/// <summary>
		/// Wraps the embedded AccAuthReport.rpt and exposes eight sections, 0 to 7, by position
		/// only. If the .rpt gains, loses or reorders a section, every later accessor points at a
		/// different section.
		/// </summary>
		public AccAuthReport()
		{
		}
		
		public override string ResourceName
		{
			get
			{
				// The setters on these three properties discard the value, so the names stay fixed
				// at run time.
				return "AccAuthReport.rpt";
			}
			set
			{
				// do nothing
			}
		}
		
		public override bool NewGenerator
		{
			get
			{
				return true;
			}
			set
			{
				// do nothing
			}
		}
		
		public override string FullResourceName
		{
			get
			{
				// Must equal the manifest name of the embedded file: the namespace
				// "AccAuthorization.Reporting.Crystal" plus "." plus "AccAuthReport.rpt". Renaming
				// the namespace or the file without changing this string leaves the name pointing
				// at nothing.
				return "AccAuthorization.Reporting.Crystal.AccAuthReport.rpt";
			}
			set
			{
				// do nothing
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				return ReportDefinition.Sections[0];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
		{
			get
			{
				// GroupHeaderSection1 at 2 and GroupFooterSection1 at 5 surround Section3 at 3 and
				// DetailSection2 at 4.
				return ReportDefinition.Sections[2];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section DetailSection2
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
		{
			get
			{
				return ReportDefinition.Sections[5];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				// Section4 and Section5, at 6 and 7, come after the only group footer.
				return ReportDefinition.Sections[6];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return ReportDefinition.Sections[7];
			}
		}
		
	}
}
