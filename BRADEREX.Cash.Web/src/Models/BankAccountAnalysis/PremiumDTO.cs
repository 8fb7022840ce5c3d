/*
 * Plain data carrier for one premium entry in bank account analysis, holding account and code
 * strings, a CashFlowStatus, debit and posted flags, transaction and value dates, currency and
 * amounts, references, and an analysis date range; it has no logic of its own.
 */
using System;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
    public class PremiumDTO
    {
        public string Id { get; set; }
        public string Account { get; set; }
        public string BudgetCode { get; set; }
        public string FlowCode { get; set; }
        public CashFlowStatus Status { get; set; }
        public bool IsDebit { get; set; }
        public DateTime TrnDate { get; set; }
        public DateTime ValueDate { get; set; }
        public string TrnCurrency { get; set; }
        public string QuotationPlace { get; set; }
        /// <summary>
        /// Two separate decimal amounts are kept, and nothing here derives one from the other.
        /// </summary>
        public decimal TrnAmount { get; set; }
        public decimal Amount { get; set; }
        public string Reference { get; set; }
        public string Description { get; set; }
        public DateTime AnalysisFrom { get; set; }
        public DateTime AnalysisTo { get; set; }
        public string ExternalRef { get; set; }
        public bool IsPosted { get; set; }
    }
}
