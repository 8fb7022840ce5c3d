/*
 * Exposes a second Crystal Reports definition, loaded from an embedded resource, with typed
 * accessors for its 9 sections and 14 parameters. The base ReportClass finds the .rpt through the
 * resource-name properties, whose setters ignore assigned values. Each Section and Parameter
 * property looks up ReportDefinition.Sections or DataDefinition.ParameterFields by fixed position
 * on every call. Because of this, the class must be kept in step with the section and parameter
 * order stored in the .rpt.
 */
namespace AccAuthorization.Reporting.Crystal
{
    /// <summary>
    /// The layout has two group levels, against three in AccAuthReportByDelegatee, and its
    /// parameter list is ordered differently from that report's.
    /// </summary>
    public class AccAuthReportByOperationType : global::CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        /// <summary>
        /// The constructor adds nothing of its own. The base class does the loading, using the
        /// resource-name properties below.
        /// </summary>
        public AccAuthReportByOperationType()
        {
        }

        public override string ResourceName
        {
            get
            {
                // Gives the bare .rpt file name. The setter throws away any assigned value.
                return "AccAuthReportByOperationType.rpt";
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
                // Always true, whatever a caller assigns.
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
                // Built by hand as namespace + "." + file name, so it has to be edited if either
                // the namespace or the .rpt name changes.
                return "AccAuthorization.Reporting.Crystal.AccAuthReportByOperationType.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// This pair of attributes, repeated on every accessor below, hides the property from
        /// property grids and from designer serialization.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section1
        {
            get
            {
                // Sections are resolved by position. Inserting a section into the .rpt shifts what
                // every later accessor returns.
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
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3
        {
            get
            {
                // The group names are not in index order. The headers are 3 then 1 at indexes 2
                // and 3, and the footers are 1 then 3 at indexes 5 and 6. Group 3 is therefore the
                // outer level, opened first and closed last.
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
        public global::CrystalDecisions.CrystalReports.Engine.Section Section3
        {
            get
            {
                // Section3 at index 4 lies inside both group levels, between the inner header
                // (index 3) and the inner footer (index 5).
                return this.ReportDefinition.Sections[4];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1
        {
            get
            {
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
        public global::CrystalDecisions.CrystalReports.Engine.Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[7];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section5
        {
            get
            {
                // Index 8 is the highest section index used, so the report needs at least 9
                // sections.
                return this.ReportDefinition.Sections[8];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Title
        {
            get
            {
                // Parameters are read by position from 0 to 13, which is 14 in all. The property
                // name is only a label and is never checked against the field.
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
        public global::CrystalDecisions.Shared.IParameterField Parameter_Bank
        {
            get
            {
                // Bank is at index 2 here but at 3 in AccAuthReportByDelegatee. Indexes cannot be
                // reused across the two report classes.
                return this.DataDefinition.ParameterFields[2];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Company
        {
            get
            {
                return this.DataDefinition.ParameterFields[3];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_StartDate
        {
            get
            {
                // StartDate and EndDate are adjacent at indexes 4 and 5. In the delegatee report
                // the same pair sits at 10 and 11.
                return this.DataDefinition.ParameterFields[4];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_EndDate
        {
            get
            {
                return this.DataDefinition.ParameterFields[5];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Account
        {
            get
            {
                return this.DataDefinition.ParameterFields[6];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Description
        {
            get
            {
                return this.DataDefinition.ParameterFields[7];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_CreditLimitMin
        {
            get
            {
                // CreditLimitMin and CreditLimitMax sit at indexes 8 and 9 here, mid-list rather
                // than last as in the delegatee report.
                return this.DataDefinition.ParameterFields[8];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_CreditLimitMax
        {
            get
            {
                return this.DataDefinition.ParameterFields[9];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Delegatee
        {
            get
            {
                // Delegatee is at index 10 here and at 2 in AccAuthReportByDelegatee.
                return this.DataDefinition.ParameterFields[10];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Service
        {
            get
            {
                // Service, Position and GLAccount, at indexes 11 to 13, appear only in this report
                // of the two. The delegatee report uses an EmpPosition parameter instead of
                // Position.
                return this.DataDefinition.ParameterFields[11];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_Position
        {
            get
            {
                return this.DataDefinition.ParameterFields[12];
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.Shared.IParameterField Parameter_GLAccount
        {
            get
            {
                // GLAccount is the last parameter, at index 13. Anything added after it in the
                // .rpt would need a new accessor at index 14.
                return this.DataDefinition.ParameterFields[13];
            }
        }
    }
}
