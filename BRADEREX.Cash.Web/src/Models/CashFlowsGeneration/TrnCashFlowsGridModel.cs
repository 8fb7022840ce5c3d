using BRADEREX.Cash.Web.Models.CashGrid;

namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    /// <summary>
    /// Grid of the cash flows a transaction card generates (_CashFlowsGrid), built by the card's
    /// recalculation and editor rather than by a list path.
    /// </summary>
    public class TrnCashFlowsGridModel : CashFlowsGridModel
    {
        public TrnCashFlowsGridModel() : base(null) { }
    }
}
