/*
 * Posts the model's reworking-with-anticipation amount, treating a missing amount as zero, and
 * chooses the credit or debit flow code from its sign.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class ReworkingAnticipationPremium : Premium
    {
        public override string Name => "Reworking with Anticipation";
        protected override string Label => SR.Report_ReworkingAnticipationAmount;
        protected override decimal Amount => Model.ReworkingAnticipationAmount.GetValueOrDefault();
        /// <summary>
        /// A positive amount selects the credit code; zero or negative selects the debit code. The
        /// posted amount is the absolute value either way.
        /// </summary>
        protected override FlowCode FlowCode => Amount > 0 ? Options.ReworkingAnticipationCrFlowCode : Options.ReworkingAnticipationDbFlowCode;
        protected override BudgetCode BudgetCode => Options.ReworkingAnticipationBudgetCode;

        public ReworkingAnticipationPremium(BankAccountAnalysisModel model, PremiumsOptions options, IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
