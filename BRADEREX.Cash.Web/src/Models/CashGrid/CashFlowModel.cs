using System;
using System.Collections.Generic;

using BRADEREX.Cash.BL.Data;

using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    /// <summary>
    /// Represents view model for the <see cref="BRADEREX.Cash.BL.Data.CashFlow"/>.
    /// </summary>
    public class CashFlowModel
    {
        /// <summary>
        /// Gets or sets the id of the row.
        /// </summary>
        /// <remarks>
        /// This value is always set, it is not passed via deserialize process.
        /// </remarks>
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets a hash value of key properties of this flow, which can identify the flow after ave.
        /// </summary>
        /// <remarks>
        /// This value is always set, it is not passed via deserialize process.
        /// </remarks>
        public string Hash { get; set; }

        /// <summary>
        /// Set from TrnAmount when mapped, so it keeps the transaction amount as first loaded even
        /// if TrnAmount is edited later.
        /// </summary>
        public Decimal OldAmount { get; set; }

        /// <summary>
        /// Amount divided by TrnAmount, worked out after mapping; it is 1 when TrnAmount is zero.
        /// </summary>
        public Decimal Rate { get; set; }

        public string Id { get; set; }

        public string Account { get; set; }

        public string BudgetCode { get; set; }

        public string FlowCode { get; set; }

        public CashFlowStatus Status { get; set; }

        public Boolean IsDebit { get; set; }

        /// <summary>
        /// TrnDate and ValueDate are separate dates; the default filter selects by TrnDate.
        /// </summary>
        public DateTime TrnDate { get; set; }

        public DateTime ValueDate { get; set; }

        /// <summary>
        /// Currency of TrnAmount, which can differ from Currency, the currency of the account's
        /// master.
        /// </summary>
        public string TrnCurrency { get; set; }

        public Decimal TrnAmount { get; set; }

        /// <summary>
        /// Amount in the account's Currency; with TrnAmount it gives Rate.
        /// </summary>
        public Decimal Amount { get; set; }

        public string Currency { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets the cash flow reference.
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// Gets or sets the list of fees to the current cash flow.
        /// </summary>
        public List<CashFlowModel> Fees { get; set; }

        /// <summary>
        /// Gets or sets a value that indicates whether this cash flow is a fee to another cash flow.
        /// </summary>
        public Boolean IsFee { get; set; }

        /// <summary>
        /// Gets or sets the origin of the cash flow.
        /// </summary>
        public byte Origin { get; set; }
    }
}
