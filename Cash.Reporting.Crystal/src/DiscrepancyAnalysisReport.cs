/*
 * Gives typed access to a Crystal Reports layout kept as an embedded report file, exposing its
 * eleven sections and sixteen parameter fields as named properties. The ReportClass base loads and
 * renders the report; this class returns the fixed resource names and ties each property name to a
 * positional slot. Each getter indexes the definition's collections afresh on every call and holds
 * no state of its own. Because the lookups are by position, the indexes here must follow the
 * section and parameter order stored in the report file.
 */
using CrystalDecisions.CrystalReports.Engine;
using System.ComponentModel;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace Cash.Reporting.Crystal {
    /// <summary>
    /// CachedDiscrepancyAnalysisReport.CreateReport builds instances of this class and copies its
    /// Site onto each one.
    /// </summary>
    public class DiscrepancyAnalysisReport : ReportClass {
        /// <summary>
        /// The constructor adds nothing beyond what the ReportClass base does.
        /// </summary>
        public DiscrepancyAnalysisReport() {
        }
        
        /// <summary>
        /// Short name of the embedded report file; the empty setter throws away any assigned value.
        /// </summary>
        public override string ResourceName {
            get {
                return "DiscrepancyAnalysisReport.rpt";
            }
            set {
                // do nothing
            }
        }

        /// <summary>
        /// Always true, and the setter ignores writes.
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
        /// ResourceName prefixed with the namespace Cash.Reporting.Crystal and a dot. Keep it
        /// matching the embedded resource's name if the namespace or file name changes.
        /// </summary>
        public override string FullResourceName {
            get {
                return "Cash.Reporting.Crystal.DiscrepancyAnalysisReport.rpt";
            }
            set {
                // do nothing
            }
        }
        
        /// <summary>
        /// Each section accessor is hidden from the Properties window and from designer code
        /// generation and returns ReportDefinition.Sections at a fixed index, here 0.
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
        /// Headers run GroupHeaderSection2 at index 2, GroupHeaderSection3 at 3, then
        /// GroupHeaderSection1 at 4, so group 1 is the innermost group in this layout.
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
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
        
        /// <summary>
        /// Section3 at index 5 follows all three group headers; as in ClaimLetterTemplate, its
        /// number does not match its slot.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return this.ReportDefinition.Sections[5];
            }
        }
        
        /// <summary>
        /// Footers mirror the headers in reverse: GroupFooterSection1 at 6, GroupFooterSection3 at
        /// 7 and GroupFooterSection2 at 8.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 {
            get {
                return this.ReportDefinition.Sections[6];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3 {
            get {
                return this.ReportDefinition.Sections[7];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2 {
            get {
                return this.ReportDefinition.Sections[8];
            }
        }
        
        /// <summary>
        /// Section4 at 9 and Section5 at 10 close the layout of eleven sections (0 to 10); one more
        /// section than ClaimLetterTemplate, so equal names sit at different indexes there.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[9];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return this.ReportDefinition.Sections[10];
            }
        }
        
        /// <summary>
        /// Parameter accessors read DataDefinition.ParameterFields by position from 0; the name is
        /// only a label, so reordering parameters in the report file means renumbering here.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Account {
            get {
                return this.DataDefinition.ParameterFields[0];
            }
        }
        
        /// <summary>
        /// Account and AccountId are two separate fields at slots 0 and 1.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_AccountId {
            get {
                return this.DataDefinition.ParameterFields[1];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_TransactionDate {
            get {
                return this.DataDefinition.ParameterFields[2];
            }
        }
        
        /// <summary>
        /// BankBalance, CashBalance and Difference are three independent parameters at slots 3 to
        /// 5, and each value is read from its own field.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_BankBalance {
            get {
                return this.DataDefinition.ParameterFields[3];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_CashBalance {
            get {
                return this.DataDefinition.ParameterFields[4];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Difference {
            get {
                return this.DataDefinition.ParameterFields[5];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Title {
            get {
                return this.DataDefinition.ParameterFields[6];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Copyright {
            get {
                return this.DataDefinition.ParameterFields[7];
            }
        }
        
        /// <summary>
        /// Parameter_From at 8 and Parameter_To at 9 are separate from Parameter_FromValue at 11
        /// and Parameter_ToValue at 12, with Parameter_Period at 10 between them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_From {
            get {
                return this.DataDefinition.ParameterFields[8];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_To {
            get {
                return this.DataDefinition.ParameterFields[9];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Period {
            get {
                return this.DataDefinition.ParameterFields[10];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_FromValue {
            get {
                return this.DataDefinition.ParameterFields[11];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_ToValue {
            get {
                return this.DataDefinition.ParameterFields[12];
            }
        }
        
        /// <summary>
        /// CashFlowStatus and CashFlowStatusValue are the adjacent slots 13 and 14.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_CashFlowStatus {
            get {
                return this.DataDefinition.ParameterFields[13];
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_CashFlowStatusValue {
            get {
                return this.DataDefinition.ParameterFields[14];
            }
        }
        
        /// <summary>
        /// Parameter_NA is the last slot, 15, which makes sixteen parameter accessors.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_NA {
            get {
                return this.DataDefinition.ParameterFields[15];
            }
        }
    }
}
