/*
 * Gives typed access to a Crystal Reports letter layout stored as an embedded report file,
 * exposing its sections and parameter fields as named properties. The ReportClass base does the
 * loading and rendering; this class supplies the fixed resource names and maps each property name
 * to a slot in the report definition. Every accessor looks its item up by position on each call,
 * so the numbering must follow the section and parameter order stored in the report file. Callers
 * reach the parameter fields through these properties to set the letter's values.
 */
using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace Cash.Reporting.Crystal {
    /// <summary>
    /// Instances are created directly or through CachedClaimLetterTemplate.CreateReport, which also
    /// hands its Site to the new report.
    /// </summary>
    public class ClaimLetterTemplate : ReportClass {
        /// <summary>
        /// Nothing is set up here; all initialisation is left to the ReportClass base.
        /// </summary>
        public ClaimLetterTemplate() {
        }
        
        /// <summary>
        /// Short file name of the embedded report. The empty setter means assignments are ignored
        /// and this name cannot be changed at run time.
        /// </summary>
        public override string ResourceName {
            get {
                return "ClaimLetterTemplate.rpt";
            }
            set {
                // do nothing
            }
        }

        /// <summary>
        /// Fixed at true; as with the other overrides, writes are discarded.
        /// </summary>
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
                // do nothing
            }
        }
        
        /// <summary>
        /// Namespace-qualified form of ResourceName, the namespace Cash.Reporting.Crystal joined to
        /// ClaimLetterTemplate.rpt with a dot. Keep this string in step with the embedded resource
        /// if the namespace or the file is renamed.
        /// </summary>
        public override string FullResourceName {
            get {
                return "Cash.Reporting.Crystal.ClaimLetterTemplate.rpt";
            }
            set {
                // do nothing
            }
        }
        
        /// <summary>
        /// Section accessors are hidden from the Properties window and from designer code
        /// generation, and each one returns ReportDefinition.Sections at a fixed index; this one is
        /// index 0, the first section of the layout.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        /// <summary>
        /// Group sections carry their group number in the name, not their position:
        /// GroupHeaderSection2 is index 2 and GroupHeaderSection3 index 3, so group 2's header
        /// opens before group 3's.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2 {
            get {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }
        
        /// <summary>
        /// Section3 sits at index 4, after both group headers and before the detail section, so its
        /// number does not match its slot.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
        
        /// <summary>
        /// The detail section is index 5, the middle of the ten sections numbered 0 to 9.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection2 {
            get {
                return this.ReportDefinition.Sections[5];
            }
        }
        
        /// <summary>
        /// Footers close in the reverse order of the headers: GroupFooterSection3 at index 6 comes
        /// before GroupFooterSection2 at index 7.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3 {
            get {
                return this.ReportDefinition.Sections[6];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2 {
            get {
                return this.ReportDefinition.Sections[7];
            }
        }
        
        /// <summary>
        /// Section4 and Section5 take the last two slots, 8 and 9; a section inserted earlier in
        /// the report file would shift these and every other later index.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[8];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return this.ReportDefinition.Sections[9];
            }
        }
        
        /// <summary>
        /// Parameter accessors index DataDefinition.ParameterFields the same way, starting at 0.
        /// The property name is only a label, so the order here must match the parameter list in
        /// the report file.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_DearPhrase {
            get {
                return this.DataDefinition.ParameterFields[0];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Subject {
            get {
                return this.DataDefinition.ParameterFields[1];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Contact {
            get {
                return this.DataDefinition.ParameterFields[2];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Phone {
            get {
                return this.DataDefinition.ParameterFields[3];
            }
        }
        
        /// <summary>
        /// Parameter_To is slot 4 in this report but slot 9 in DiscrepancyAnalysisReport, so an
        /// equal name does not mean an equal index across reports.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_To {
            get {
                return this.DataDefinition.ParameterFields[4];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_AccountNumber {
            get {
                return this.DataDefinition.ParameterFields[5];
            }
        }
        
        /// <summary>
        /// TransactionAmount and CountervalueAmount are the adjacent slots 6 and 7.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_TransactionAmount {
            get {
                return this.DataDefinition.ParameterFields[6];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_CountervalueAmount {
            get {
                return this.DataDefinition.ParameterFields[7];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Description {
            get {
                return this.DataDefinition.ParameterFields[8];
            }
        }
        
        /// <summary>
        /// The transaction's two dates are separate fields, TransactionDate at 9 and ValueDate at
        /// 10.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_TransactionDate {
            get {
                return this.DataDefinition.ParameterFields[9];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_ValueDate {
            get {
                return this.DataDefinition.ParameterFields[10];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Reference {
            get {
                return this.DataDefinition.ParameterFields[11];
            }
        }
        
        /// <summary>
        /// FirstPhrase, LastPhrase and SincerelyYoursPhrase take slots 12 to 14, apart from
        /// DearPhrase at slot 0, so the phrase fields are not contiguous.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_FirstPhrase {
            get {
                return this.DataDefinition.ParameterFields[12];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_LastPhrase {
            get {
                return this.DataDefinition.ParameterFields[13];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_SincerelyYoursPhrase {
            get {
                return this.DataDefinition.ParameterFields[14];
            }
        }
        
        /// <summary>
        /// Parameter_Date at slot 15 is a different field from Parameter_TransactionDate at slot 9.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Date {
            get {
                return this.DataDefinition.ParameterFields[15];
            }
        }
        
        /// <summary>
        /// SubjectValue is the last slot, 16, which makes seventeen parameter accessors; it is
        /// separate from Parameter_Subject at slot 1.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_SubjectValue {
            get {
                return this.DataDefinition.ParameterFields[16];
            }
        }
    }
}
