/*
 * Holds one row of the balance sheet notes grid as settable properties: identifiers, transaction
 * descriptors, amounts, twelve period buckets and an AfterPeriods value, with no logic of its own.
 */
namespace RALRENEX.Web.Models.Portlets
{
    public class BalanceSheetNotesModel
    {
        public long? Id { get; set; }
        public long? ParentId { get; set; }
        public string Name { get; set; }

        public string TrxNumber { get; set; }
        public string TrxCode { get; set; }
        public string Description { get; set; }
        public string Company { get; set; }
        public string Counterparty { get; set; }
        public string IntermediaryCode{ get; set; }
        public string PortfolioCode { get; set; }
        public string FolderCode { get; set; }
        public string RateType { get; set; }
        public decimal? Margin { get; set; }
        public decimal? RateValue { get; set; }
        public string Periodicity { get; set; }
        /// <summary>
        /// StartDate and EndDate are strings, so any date formatting happens before they are set.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string TrxCurrency { get; set; }
        public decimal? TrxAmount { get; set; }
        public decimal? OPAmount { get; set; }
        /// <summary>
        /// DecimalNumbers is a non-nullable byte and stays zero when not set, unlike the nullable
        /// amounts.
        /// </summary>
        public byte DecimalNumbers { get; set; }
        /// <summary>
        /// Period values are nullable, so null stays distinct from zero.
        /// </summary>
        public decimal? Period1 { get; set; }
        public decimal? Period2 { get; set; }
        public decimal? Period3 { get; set; }
        public decimal? Period4 { get; set; }
        public decimal? Period5 { get; set; }
        public decimal? Period6 { get; set; }
        public decimal? Period7 { get; set; }
        public decimal? Period8 { get; set; }
        public decimal? Period9 { get; set; }
        public decimal? Period10 { get; set; }
        public decimal? Period11 { get; set; }
        public decimal? Period12 { get; set; }
        public decimal? AfterPeriods { get; set; }
    }
}
