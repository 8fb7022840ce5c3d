/*
 * Carries the values for one discrepancy analysis report: account, bank and company details, the
 * bank and cash balances, and their difference.
 */
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Reporting
{
    public class DiscrepancyAnalysisReportModel : ReportModelMaster
    {
        /// <summary>
        /// Report key used exactly as spelled; any lookup by name must match it character for
        /// character.
        /// </summary>
        public const string REPORT_DISCREPANCY_ANALYSIS = "DiscrepansyAnalysisReport";

        public string AccountDescription { get; set; }

        public string AccountCode { get; set; }

        public string AccountId { get; set; }

        public string BankDescription { get; set; }

        public string CompanyDescription { get; set; }

        /// <summary>
        /// Held as a string, so the date is formatted before it is set.
        /// </summary>
        public string TransactionDate { get; set; }

        public decimal BankBalance { get; set; }

        public decimal CashBalance { get; set; }

        /// <summary>
        /// Stored as given, not computed here from the two balances.
        /// </summary>
        public decimal Difference { get; set; }

        public bool IsBankBalanceAvailable { get; set; }

        public decimal DecimalsNumber { get; set; }
    }
}
