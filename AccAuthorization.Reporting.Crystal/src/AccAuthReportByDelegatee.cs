/*
 * Wraps a Crystal Reports report definition, held as an embedded resource, in a typed class so
 * callers can reach its sections and parameters by name instead of by index. The resource-name
 * properties tell the ReportClass base which .rpt to load. Their setters discard assigned values,
 * so the report source cannot be changed at run time. Each Section and Parameter property is a
 * read-only view that looks up ReportDefinition.Sections or DataDefinition.ParameterFields by a
 * fixed position on every call, without caching. These positions only stay correct while the .rpt
 * keeps the same section and parameter order.
 */
namespace AccAuthorization.Reporting.Crystal
{
    /// <summary>
    /// One instance stands for one loaded copy of the report. Callers set parameter values through
    /// the typed Parameter_ properties and can reach layout sections, such as to hide them, through
    /// the Section properties.
    /// </summary>
    public class AccAuthReportByDelegatee : global::CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        /// <summary>
        /// The constructor adds nothing. All loading is done by the base class, which reads the
        /// resource-name properties below.
        /// </summary>
        public AccAuthReportByDelegatee()
        {
        }

        /// <summary>
        /// Gives the bare .rpt file name, with no namespace.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "AccAuthReportByDelegatee.rpt";
            }
            // Assignments are dropped, so ResourceName keeps returning the same literal even after
            // a caller sets it.
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Always reports true. The setter below ignores any value assigned to it.
        /// </summary>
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

        /// <summary>
        /// This is the namespace and the file name joined by a dot:
        /// "AccAuthorization.Reporting.Crystal" + "." + "AccAuthReportByDelegatee.rpt". It is a
        /// literal and is not built from the type, so renaming the namespace or the .rpt file means
        /// editing this string by hand.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "AccAuthorization.Reporting.Crystal.AccAuthReportByDelegatee.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// These two attributes hide the property from property grids and keep the designer from
        /// writing it out. Every section and parameter accessor in this class carries the same
        /// pair.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section1
        {
            get
            {
                // Sections are looked up by position, not by name. If sections are inserted or
                // reordered in the .rpt layout, every accessor after that point returns a
                // different section.
                return this.ReportDefinition.Sections[0];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section2
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4
        {
            get
            {
                // The digits in the group names do not follow index order. The headers are 4, 1, 3
                // at indexes 2, 3, 4, and the footers are 3, 1, 4 at indexes 6, 7, 8. The footers
                // mirror the headers, so the group opened first at index 2 is closed last at index
                // 8.
                return this.ReportDefinition.Sections[2];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section3
        {
            get
            {
                // Section3 sits between the last group header (index 4) and the first group footer
                // (index 6), inside all three group levels.
                return this.ReportDefinition.Sections[5];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
        {
            get
            {
                return this.ReportDefinition.Sections[7];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection4
        {
            get
            {
                // Index 8 closes the pair that GroupHeaderSection4 opens at index 2, making it the
                // outermost group footer.
                return this.ReportDefinition.Sections[8];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[9];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section5
        {
            get
            {
                // Index 10 is the highest section index used. The report needs at least 11
                // sections for every Section accessor here to resolve.
                return this.ReportDefinition.Sections[10];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Title
        {
            get
            {
                // Parameter accessors read DataDefinition.ParameterFields by position from 0 to
                // 17, which is 18 parameters. The property name is only a label, and nothing here
                // checks it against the field's real name.
                return this.DataDefinition.ParameterFields[0];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Copyright
        {
            get
            {
                return this.DataDefinition.ParameterFields[1];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Delegatee
        {
            get
            {
                // Delegatee is at index 2 in this report but at 10 in
                // AccAuthReportByOperationType. Parameter positions belong to each report, so code
                // that fills both must go through each class's own property.
                return this.DataDefinition.ParameterFields[2];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Bank
        {
            get
            {
                // Bank is at index 3 here and at 2 in the operation-type report. This is another
                // reason not to share raw indexes between the two classes.
                return this.DataDefinition.ParameterFields[3];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Company
        {
            get
            {
                return this.DataDefinition.ParameterFields[4];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Department
        {
            get
            {
                return this.DataDefinition.ParameterFields[5];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_FirstName
        {
            get
            {
                return this.DataDefinition.ParameterFields[6];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_LastName
        {
            get
            {
                return this.DataDefinition.ParameterFields[7];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_EmpPosition
        {
            get
            {
                return this.DataDefinition.ParameterFields[8];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Operations
        {
            get
            {
                return this.DataDefinition.ParameterFields[9];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_StartDate
        {
            get
            {
                // StartDate and EndDate sit at adjacent indexes 10 and 11, so a change in the .rpt
                // parameter order usually moves both together.
                return this.DataDefinition.ParameterFields[10];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_EndDate
        {
            get
            {
                return this.DataDefinition.ParameterFields[11];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_State
        {
            get
            {
                return this.DataDefinition.ParameterFields[12];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Status
        {
            get
            {
                return this.DataDefinition.ParameterFields[13];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Account
        {
            get
            {
                return this.DataDefinition.ParameterFields[14];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Description
        {
            get
            {
                return this.DataDefinition.ParameterFields[15];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_CreditLimitMin
        {
            get
            {
                // CreditLimitMin and CreditLimitMax are the last two parameters, at indexes 16 and
                // 17. A new parameter added before them in the .rpt would shift both.
                return this.DataDefinition.ParameterFields[16];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_CreditLimitMax
        {
            get
            {
                return this.DataDefinition.ParameterFields[17];
            }
        }
    }
}
