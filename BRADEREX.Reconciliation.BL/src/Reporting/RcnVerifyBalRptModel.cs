/*
 * Row model for the verify balances report. Each row holds an account's company, currency and GL
 * account, its bank and GL balances, their theoretical counterparts, a converted value for each
 * balance, and decimal counts.
 */
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    public class RcnVerifyBalRptModel : ReportModelMaster
    {
        /// <summary>
        /// Template name constant for this report.
        /// </summary>
        public const string REC_VERBAL_TEMPLATE = "VerifyBalances";

        /// <summary>
        /// Flag for the case of two or more GL accounts.
        /// </summary>
        public bool Is2OrMoreGls { get; set; }
        public string Company { get; set; }
        public string CompanyDesc { get; set; }
        public string Currency { get; set; }
        public string Account { get; set; }
        public string AccountCcy { get; set; }
        public string GLAccount { get; set; }
        public string GLAccountCcy { get; set; }
        public decimal BankBalance { get; set; }
        public decimal BnkBalanceConverted { get; set; }
        public decimal TheorBnkBalance { get; set; }
        public decimal TheorBnkBalanceConverted { get; set; }
        public decimal GLBalance { get; set; }
        public decimal GLBalanceConverted { get; set; }
        public decimal TheorGLBalance { get; set; }
        public decimal TheorGLBalanceConverted { get; set; }
        /// <summary>
        /// Decimal counts are held as decimal values, not integers.
        /// </summary>
        public decimal DecimalsNumber { get; set; }
        public decimal TotalDecimalsNumber { get; set; }
    }
}
