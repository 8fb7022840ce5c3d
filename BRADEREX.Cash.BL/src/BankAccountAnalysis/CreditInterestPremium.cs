/*
 * Posts the model's total credit interest with the credit-interest flow and budget codes. The
 * flow's direction comes from that flow code, not from the sign of the amount, which the base
 * class discards.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class CreditInterestPremium : Premium
    {
        public override string Name => "Credit Interest";
        protected override string Label => SR.Report_CreditInterest;
        protected override decimal Amount => Model.TotalCreditInterest;
        protected override FlowCode FlowCode => Options.CIFlowCode;
        protected override BudgetCode BudgetCode => Options.CIBudgetCode;

        public CreditInterestPremium(
            BankAccountAnalysisModel model, 
            PremiumsOptions options, 
            IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
