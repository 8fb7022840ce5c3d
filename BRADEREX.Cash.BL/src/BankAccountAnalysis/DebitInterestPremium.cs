/*
 * Posts the model's total debit interest with the debit-interest flow and budget codes. The
 * direction follows DIFlowCode, because the base class posts only the absolute amount.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class DebitInterestPremium : Premium
    {
        public override string Name => "Debit Interest";
        protected override string Label => SR.Report_DebitInterest;
        protected override decimal Amount => Model.TotalDebitInterest;
        protected override FlowCode FlowCode => Options.DIFlowCode;
        protected override BudgetCode BudgetCode => Options.DIBudgetCode;

        public DebitInterestPremium(BankAccountAnalysisModel model, PremiumsOptions options, IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
