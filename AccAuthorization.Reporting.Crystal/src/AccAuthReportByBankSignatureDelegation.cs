using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;
using CrystalDecisions.Shared;

namespace AccAuthorization.Reporting.Crystal
{
	/// <summary>
	/// 	<para>Represents a strongly typed report.</para>
	/// </summary>
	/// <seealso cref="CrystalDecisions.CrystalReports.Engine.ReportClass"/>
	public class AccAuthReportByBankSignatureDelegation : ReportClass
	{
		/// <summary>
		/// Wraps the embedded AccAuthReportByBankSignatureDelegation.rpt. It exposes fifteen
		/// sections, 0 to 14, and fourteen parameters, 0 to 13, all read by position, never by
		/// name. A property name only labels an index. If the order inside the .rpt changes, these
		/// accessors silently return other sections or parameters.
		/// </summary>
		public AccAuthReportByBankSignatureDelegation()
		{
		}
		
		public override string ResourceName
		{
			get
			{
				// Must match the last part of FullResourceName below. The setter ignores
				// assignments.
				return "AccAuthReportByBankSignatureDelegation.rpt";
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
				// Always true. Assignments are ignored.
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
				// "AccAuthorization.Reporting.Crystal" plus "." plus
				// "AccAuthReportByBankSignatureDelegation.rpt". Changing either part alone breaks
				// the match.
				return "AccAuthorization.Reporting.Crystal.AccAuthReportByBankSignatureDelegation.rpt";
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
				// The group headers occupy indexes 2 to 6, but their names run 1, 3, 4, 5, 2. The
				// number in a name is not its position, so look up a header by this index table,
				// not by its number.
				return ReportDefinition.Sections[2];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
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
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4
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
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection5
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
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2
		{
			get
			{
				// GroupHeaderSection2 is the last header, at 6, directly before Section3 at 7.
				return ReportDefinition.Sections[6];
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
				return ReportDefinition.Sections[7];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2
		{
			get
			{
				// The footers at 8 to 12 are named 2, 5, 4, 3, 1, which mirrors the header names
				// 1, 3, 4, 5, 2 in reverse. The header at 6 pairs with the footer at 8, and the
				// header at 2 pairs with the footer at 12. Any added group has to keep this
				// mirrored layout or the pairs drift.
				return ReportDefinition.Sections[8];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection5
		{
			get
			{
				return ReportDefinition.Sections[9];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4
		{
			get
			{
				return ReportDefinition.Sections[10];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a section of the report.  The section is upcasted to the best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.CrystalReports.Engine.Section</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3
		{
			get
			{
				return ReportDefinition.Sections[11];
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
				// GroupFooterSection1 is the last footer, at 12, matching GroupHeaderSection1 at
				// 2.
				return ReportDefinition.Sections[12];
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
				// Section4 and Section5, at 13 and 14, follow all the footers.
				return ReportDefinition.Sections[13];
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
				return ReportDefinition.Sections[14];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Title
		{
			get
			{
				// Parameter indexes count within this report's own list and differ from
				// AccAuthReportByCompany. For example, StartDate is 2 here and 4 there, and
				// Account is 5 here and 6 there. An index from one report must not be reused for
				// the other.
				return DataDefinition.ParameterFields[0];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Copyright
		{
			get
			{
				return DataDefinition.ParameterFields[1];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_StartDate
		{
			get
			{
				// StartDate at 2 and EndDate at 3 are adjacent. A swap in the .rpt would swap the
				// two ends of the range with no error.
				return DataDefinition.ParameterFields[2];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_EndDate
		{
			get
			{
				return DataDefinition.ParameterFields[3];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Status
		{
			get
			{
				return DataDefinition.ParameterFields[4];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Account
		{
			get
			{
				return DataDefinition.ParameterFields[5];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Delegators
		{
			get
			{
				// Delegators at 6 is a separate parameter from Delegatee at 10.
				return DataDefinition.ParameterFields[6];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_CreationDate
		{
			get
			{
				return DataDefinition.ParameterFields[7];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_OperationCode
		{
			get
			{
				// OperationCode is 8 here but 9 in AccAuthReportByCompany.
				return DataDefinition.ParameterFields[8];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_PeriodType
		{
			get
			{
				return DataDefinition.ParameterFields[9];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Delegatee
		{
			get
			{
				return DataDefinition.ParameterFields[10];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_CreditLimitMax
		{
			get
			{
				// The maximum at 11 comes before the minimum at 12. Because both are read by
				// position, reordering them in the .rpt would silently swap the limits.
				return DataDefinition.ParameterFields[11];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_CreditLimitMin
		{
			get
			{
				return DataDefinition.ParameterFields[12];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_TempDesc
		{
			get
			{
				// TempDesc is the last parameter, at 13.
				return DataDefinition.ParameterFields[13];
			}
		}
	}
}
