/*
 * Posts the model's not-used fee, using the same NUDFlowCode and NUDBudgetCode options as the
 * account management fee premium.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class NotUsedFeePremium : Premium
    {
        public override string Name => "Not Used Fee";
        protected override string Label => SR.Report_NotUsedFee;
        protected override decimal Amount => Model.NotUsedFee;
        protected override FlowCode FlowCode => Options.NUDFlowCode;
        protected override BudgetCode BudgetCode => Options.NUDBudgetCode;

        public NotUsedFeePremium(BankAccountAnalysisModel model, PremiumsOptions options, IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
