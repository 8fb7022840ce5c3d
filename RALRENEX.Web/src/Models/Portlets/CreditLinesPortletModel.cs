/*
 * Flat row of the credit lines portlet grid, whose properties are the ones the column
 * configuration reads through Field and SerieColumn.
 */
using System;

namespace RALRENEX.Web.Models.Portlets
{
    /// <summary>
    /// Модель для портлета
    /// </summary>
    public class CreditLinesPortletModel
    {
        /// <summary>
        /// Id and ParentId are both nullable, so a row may lack either one.
        /// </summary>
        public Nullable<long> Id { get; set; }

        public Nullable<long> ParentId { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public string Group { get; set; }

        public string SubCategory { get; set; }

        public string TransactionCode { get; set; }

        public string Company { get; set; }

        public string Counterparty { get; set; }

        /// <summary>
        /// The validity bounds are held as text rather than dates, so the grid receives them
        /// already as strings.
        /// </summary>
        public string ValidityPeriodFrom { get; set; }

        public string ValidityPeriodTo { get; set; }

        public string Currency { get; set; }

        public string ReportCcy { get; set; }

        public Nullable<byte> DecimalNumbers { get; set; }

        /// <summary>
        /// The three amounts are nullable decimals, so a row can carry no value for any of them.
        /// </summary>
        public Nullable<decimal> Authorization { get; set; }

        public Nullable<decimal> Use { get; set; }

        public Nullable<decimal> Available { get; set; }
    }
}
