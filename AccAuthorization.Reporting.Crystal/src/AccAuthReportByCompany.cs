using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;
using CrystalDecisions.Shared;

namespace AccAuthorization.Reporting.Crystal
{
	/// <summary>
	/// 	<para>Represents a strongly typed report.</para>
	/// </summary>
	/// <seealso cref="CrystalDecisions.CrystalReports.Engine.ReportClass"/>
	public class AccAuthReportByCompany : ReportClass
	{
		/// <summary>
		/// Wraps the embedded AccAuthReportByCompany.rpt. It exposes nine sections, 0 to 8, and
		/// twelve parameters, 0 to 11, read by position, never by name. A property name only labels
		/// an index. If the order inside the .rpt changes, these accessors silently return other
		/// sections or parameters.
		/// </summary>
		public AccAuthReportByCompany()
		{
		}
		
		public override string ResourceName
		{
			get
			{
				// Must match the last part of FullResourceName below. The setter ignores
				// assignments.
				return "AccAuthReportByCompany.rpt";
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
				// Must equal the manifest name of the embedded file:
				// "AccAuthorization.Reporting.Crystal." plus "AccAuthReportByCompany.rpt".
				// Changing the namespace or the file name alone breaks the match.
				return "AccAuthorization.Reporting.Crystal.AccAuthReportByCompany.rpt";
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
		public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
		{
			get
			{
				// GroupHeaderSection3 at 2 comes before GroupHeaderSection1 at 3, so the numbers
				// in these names do not follow the order.
				return ReportDefinition.Sections[2];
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
				return ReportDefinition.Sections[3];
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
				// Section3 at 4 lies between the last header at 3 and the first footer at 5.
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
				// The footers at 5 and 6 are named 1 then 3, reversing the headers 3 then 1. The
				// header at 3 pairs with the footer at 5, and the header at 2 pairs with the
				// footer at 6.
				return ReportDefinition.Sections[5];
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
				return ReportDefinition.Sections[6];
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
				// Section4 and Section5, at 7 and 8, follow both footers.
				return ReportDefinition.Sections[7];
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
				return ReportDefinition.Sections[8];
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
		public CrystalDecisions.Shared.IParameterField Parameter_Bank
		{
			get
			{
				// Bank at 2 and Company at 3 push StartDate to 4 and EndDate to 5, two places
				// later than in AccAuthReportByBankSignatureDelegation. Parameter indexes must not
				// be copied between the two reports.
				return DataDefinition.ParameterFields[2];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Company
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
		public CrystalDecisions.Shared.IParameterField Parameter_StartDate
		{
			get
			{
				// StartDate at 4 and EndDate at 5 are adjacent. A swap in the .rpt would swap the
				// range ends with no error.
				return DataDefinition.ParameterFields[4];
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
				return DataDefinition.ParameterFields[5];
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
				// Account is 6 here but 5 in AccAuthReportByBankSignatureDelegation.
				return DataDefinition.ParameterFields[6];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_Description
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
		public CrystalDecisions.Shared.IParameterField Parameter_CreditLimitMax
		{
			get
			{
				// CreditLimitMax is the only credit limit this report exposes, at 8.
				return DataDefinition.ParameterFields[8];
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
				// OperationCode is 9 here but 8 in AccAuthReportByBankSignatureDelegation.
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
				// Delegatee is 10 in both reports.
				return DataDefinition.ParameterFields[10];
			}
		}
		
		/// <summary>
		/// 	<para>An instance to a parameter of the report.  The parameter is upcasted to it's best known type at runtime.</para>
		/// </summary>
		/// <value>CrystalDecisions.Shared.IParameterField</value>
		[Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.Shared.IParameterField Parameter_GLAccount
		{
			get
			{
				// GLAccount is the last parameter, at 11.
				return DataDefinition.ParameterFields[11];
			}
		}
	}
}
