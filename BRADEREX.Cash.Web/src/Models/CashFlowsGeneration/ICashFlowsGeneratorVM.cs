using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    /// <summary>
    /// Form model of a transaction that generates cash flows, listing them read-only.
    /// </summary>
    public interface ICashFlowsGeneratorVM<T>
    {
        HashSet<TrnCashFlowVM<T>> TrnCashFlows { get; set; }
    }

    /// <summary>
    /// Form model of a transaction whose generated cash flows are edited on its card.
    /// </summary>
    public interface IEditableCashFlowsGeneratorVM
    {
        HashSet<CashFlowModel> CashFlowsModel { get; set; }
    }

    /// <summary>
    /// A generated cash flow as the transaction card's table shows it; mapped from CashFlow.
    /// </summary>
    public class TrnCashFlowVM<TOwner>
    {
        public long Id { get; set; }
        public TOwner Owner { get; set; }
        public Account2Cash Account { get; set; }
        public FlowCode FlowCode { get; set; }
        public BudgetCode BudgetCode { get; set; }
        public CashFlowStatus Status { get; set; }
        public decimal Amount { get; set; }
        public DateTime ValueDate { get; set; }
        public string Description { get; set; }
        public string Reference { get; set; }
        public string FormattedTrnAmount { get; set; }
        public string FormattedCntrvAmount { get; set; }
        public string CcyRate { get; set; }
    }
}
