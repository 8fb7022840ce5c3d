/*
 * Posts one commission amount supplied by the caller rather than read from the model, with the
 * fixed commission flow and budget codes.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class CommissionPremium : Premium
    {
        public override string Name { get; }
        protected override string Label { get; }
        protected override decimal Amount { get; }
        protected override FlowCode FlowCode => Options.ComFlowCode;
        protected override BudgetCode BudgetCode => Options.ComBudgetCode;

        public CommissionPremium(
            BankAccountAnalysisModel model, 
            PremiumsOptions options, 
            IAvailabilityConditionRepository availabCondRepo, 
            decimal amount,
            string label)
            : base(model, options, availabCondRepo)
        {
            Amount = amount;
            // Name and Label both take the caller's label, so the label becomes part of the
            // external reference used to find already-posted flows.
            Name = label;
            Label = label;
        }
    }
}
