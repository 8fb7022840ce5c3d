/*
 * Flat row for one claim letter, filled by ClaimLetterHelper.MapToLetterModel and read by the
 * ClaimLetterTemplate report.
 */
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public class ClaimLetterModel : ReportModelMaster
    {
        /// <summary>
        /// Equals the literal that ClaimLetterHelper passes to GetReportStream, so both must change
        /// together.
        /// </summary>
        public const string TEMPLATE_NAME = "ClaimLetterTemplate";

        public string AccountCode { get; set; }
        public string AccountNumber { get; set; }
        public string Description { get; set; }
        public string TransactionCurrencyCode { get; set; }
        public string ContervalueCurrencyCode { get; set; }

        /// <summary>
        /// The transaction amount is in TransactionCurrencyCode and the countervalue amount is in
        /// ContervalueCurrencyCode.
        /// </summary>
        public decimal TransactionAmount { get; set; }
        public decimal ContervalueAmount { get; set; }

        /// <summary>
        /// Already formatted with the user's short date format when the model is built.
        /// </summary>
        public string TransactionDate { get; set; }
        public string ValueDate { get; set; }
        /// <summary>
        /// Holds the transaction's cheque number.
        /// </summary>
        public string Reference { get; set; }

        public string CompanyCode { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyAddressLine1 { get; set; }
        public string CompanyAddressLine2 { get; set; }
        public string CompanyContactTitle { get; set; }
        public string CompanyContactSuffix { get; set; }
        public string CompanyContactLastName { get; set; }
        public string CompanyContactDepartment { get; set; }
        public string CompanyContactPhone { get; set; }
        public string CompanyContactNetAdress { get; set; }

        public string BranchCode { get; set; }
        public string BranchDescription { get; set; }
        public string BranchAddressLine1 { get; set; }
        public string BranchAddressLine2 { get; set; }
        public string BranchContactFirstName { get; set; }
        public string BranchContactLastName { get; set; }

        /// <summary>
        /// Null when the helper has set no ClaimText delegate.
        /// </summary>
        public string ClaimText { get; set; }
    }
}
