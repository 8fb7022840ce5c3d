/*
 * Flat grid row made from a RecSummaryPortletValueObject by its explicit conversion, with ParentId
 * linking rows into a tree. Amounts are nullable so that aggregation rows can leave them empty. A
 * signed balance is split into non-negative debit and credit parts.
 */
using Newtonsoft.Json;

using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RecSummaryPortletDto
    {
        public long Id { get; set; }
        /// <summary>
        /// Null for a root row, since the conversion sets it only when the source has a Parent.
        /// </summary>
        public long? ParentId { get; set; }
        public string Name { get; set; }
        public string Currency { get; set; }
        public string TrxDate { get; set; }
        public string ValDate { get; set; }
        public string Description { get; set; }
        public string Comments { get; set; }
        public string Cheque { get; set; }
        /// <summary>
        /// Filled only for entry rows.
        /// </summary>
        public string IsReconcilied { get; set; }
        public string ReconciliationDate { get; set; }
        /// <summary>
        /// Both amounts are null on aggregation rows.
        /// </summary>
        public decimal? DebitAmount { get; set; }
        public decimal? CreditAmount { get; set; }
        /// <summary>
        /// At most one of the pair is non-zero, for example a balance of -150 gives CreditBalance
        /// 150 and DebitBalance 0.
        /// </summary>
        public decimal? DebitBalance { get; set; }
        public decimal? CreditBalance { get; set; }
        public decimal? TheoreticalCreditBalance { get; set; }
        public decimal? TheoreticalDebitBalance { get; set; }
        public byte DecimalNumbers { get; set; }
        /// <summary>
        /// True for every row type except EntryRow.
        /// </summary>
        public bool IsAgregation { get; set; }
    }
}
