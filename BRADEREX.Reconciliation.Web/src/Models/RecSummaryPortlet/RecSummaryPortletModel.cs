/*
 * Holds one row of the rec summary tree grid, the type whose properties the portlet columns bind
 * to.
 */
namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
    public class RecSummaryPortletModel
    {
        public long Id { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no parent id.
        /// </summary>
        public long? ParentId { get; set; }
        public string Name { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Dates, descriptive fields and the reconciled flag are strings, so they arrive already
        /// formatted, while amounts and balances stay nullable decimals.
        /// </summary>
        public string TrxDate { get; set; }
        public string ValDate { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
        public string Cheque { get; set; }
        public string IsReconcilied { get; set; }
        public string ReconciliationDate { get; set; }
        public decimal? DebitAmount { get; set; }
        public decimal? CreditAmount { get; set; }
        public decimal? DebitBalance { get; set; }
        public decimal? CreditBalance { get; set; }
        public decimal? TheoreticalCreditBalance { get; set; }
        public decimal? TheoreticalDebitBalance { get; set; }
        public byte DecimalNumbers { get; set; }
        public bool IsAgregation { get; set; }
    }
}
