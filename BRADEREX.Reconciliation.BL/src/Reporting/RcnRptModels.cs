/*
 * Plain data rows for reconciliation reports, each derived from ReportModelMaster and carrying
 * constants with report template names. RcnRptModelMaster is the row that RcnRptSortingHelper
 * orders; the two summary models hold per-account and per-company totals of bank and GL balances,
 * debits and credits. The classes contain no logic, so any formatting or parsing happens in the
 * code that fills or reads them.
 */
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    /// <summary>
    /// Entry row for the accounts reports; two template names are declared on it.
    /// </summary>
    public class RcnRptModelMaster : ReportModelMaster
    {
        public const string RECBYACC_TEMPLATE = "RecByAccounts";
        public const string RECBYACC_SUM_TEMPLATE = "RecByAccountsEntriesSummary";

        public string Bank { get; set; }
        public string Company { get; set; }
        public string CompanyDesc { get; set; }
        public string Currency { get; set; }
        public string Account { get; set; }
        public string AccountDesc { get; set; }
        public string AccountCcy { get; set; }
        public string GLAccounts { get; set; }
        public string GLAccount { get; set; }
        public string GLAccountDesc { get; set; }
        public string GLAccountCcy { get; set; }
        public byte RecordType { get; set; }
        /// <summary>
        /// Dates are held as text, and RcnRptSortingHelper parses them with the user's short date
        /// pattern, so they must be written in that same pattern or sorting on them throws.
        /// </summary>
        public string TrxGLDateStr { get; set; }
        public string ValueDateStr { get; set; }
        public string Description { get; set; }
        public string TrxCode { get; set; }
        public string CheckNumber { get; set; }
        public string VoucherNumber { get; set; }
        public bool IsDebitAmount { get; set; }
        public decimal Amount { get; set; }
        public string Comments { get; set; }
        public decimal BnkBalAmount { get; set; }
        public decimal GlBalAmount { get; set; }
        public decimal TheorBnkBalAmount { get; set; }
        public decimal TheorGLBalAmount { get; set; }
        /// <summary>
        /// Text rather than bool, so sorting by this field compares the strings.
        /// </summary>
        public string IsReconciled { get; set; }
        public decimal DecimalsNumber { get; set; }
    }

    /// <summary>
    /// Summary row per account, adding debit and credit totals for the bank and GL sides to the
    /// balance fields.
    /// </summary>
    public class RecByAccountSummaryRptModel : ReportModelMaster
    {
        public const string REC_BY_ACC_SUM_TEMPLATE = "RecByAccountsSummary";

        public string Company { get; set; }
        public string CompanyDesc { get; set; }
        public string Currency { get; set; }
        public string Account { get; set; }
        public string AccountDesc { get; set; }
        public string AccountCcy { get; set; }
        public string GLAccounts { get; set; }
        public string GLAccount { get; set; }
        public string GLAccountDesc { get; set; }
        public string GLAccountCcy { get; set; }
        public decimal BnkBalAmount { get; set; }
        public decimal GlBalAmount { get; set; }
        public decimal TheorBnkBalAmount { get; set; }
        public decimal TheorGLBalAmount { get; set; }
        public decimal DebitBnkTotalAmount { get; set; }
        public decimal DebitGlTotalAmount { get; set; }
        public decimal CreditBnkTotalAmount { get; set; }
        public decimal CreditGlTotalAmount { get; set; }
        public decimal DecimalsNumber { get; set; }
    }

    /// <summary>
    /// Summary row per company with the same totals and balances but no account or GL account
    /// fields.
    /// </summary>
    public class RecByCompanyRptModel : ReportModelMaster
    {
        public const string RECBYCMP_SUM_TEMPLATE = "RecByCompaniesSummary";
        public string Company { get; set; }
        public string CompanyDesc { get; set; }
        public string Currency { get; set; }
        public decimal DebitBnkTotalAmount { get; set; }
        public decimal DebitGlTotalAmount { get; set; }
        public decimal CreditBnkTotalAmount { get; set; }
        public decimal CreditGlTotalAmount { get; set; }
        public decimal BnkBalAmount { get; set; }
        public decimal GlBalAmount { get; set; }
        public decimal TheorBnkBalAmount { get; set; }
        public decimal TheorGLBalAmount { get; set; }
        public decimal DecimalsNumber { get; set; }
    }
}
