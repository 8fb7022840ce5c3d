using CrystalDecisions.CrystalReports.Engine;

namespace Cash.Reporting.Crystal {
    /// <summary>
    /// Typed wrapper over the embedded BankAccountAnalysisReport.rpt (the template DBInitializerCash registers), written
    /// from CachedBankAccountAnalysisReport, which creates it; its sections and parameters are not known.
    /// </summary>
    public class BankAccountAnalysisReport : ReportClass {
        public override string ResourceName {
            get { return "BankAccountAnalysisReport.rpt"; }
            set { }
        }

        public override bool NewGenerator {
            get { return true; }
            set { }
        }

        public override string FullResourceName {
            get { return "Cash.Reporting.Crystal.BankAccountAnalysisReport.rpt"; }
            set { }
        }
    }
}
