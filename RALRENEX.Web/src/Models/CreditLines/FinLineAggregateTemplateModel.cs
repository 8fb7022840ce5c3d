using Kendo.Mvc.UI;

namespace RALRENEX.Web.Models.CreditLines
{
    /// <summary>
    /// FinLineAggregateTemplateModel
    /// </summary>
    public class FinLineAggregateTemplateModel
    {
        /// <summary>Id</summary>
        public long FinancialLineId { get; set; }

        /// <summary>Trn Type identification</summary>
        public string TrnType { get; set; }
        
        /// <summary>Company identification</summary>
        public string Company { get; set; }

        /// <summary>BankBranch identification</summary>
        public string Counterparty { get; set; }

        /// <summary>Account identification</summary>
        public string Account { get; set; }
    }
}
