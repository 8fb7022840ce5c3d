/*
 * Posts the model's anticipation amount, treating a missing amount as zero, and chooses the credit
 * or debit flow code from the amount's sign.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class AnticipationPremium : Premium
    {
        public override string Name => "Anticipation";
        protected override string Label => SR.Report_AnticipationAmount;
        protected override decimal Amount => Model.AnticipationAmount.GetValueOrDefault();
        /// <summary>
        /// Zero or negative selects the debit code. For -120 the debit code is used, while the
        /// posted amount is 120 because the base class drops the sign.
        /// </summary>
        protected override FlowCode FlowCode => Amount > 0 ? Options.AnticipationCrFlowCode : Options.AnticipationDbFlowCode;
        protected override BudgetCode BudgetCode => Options.AnticipationBudgetCode;

        public AnticipationPremium(BankAccountAnalysisModel model, PremiumsOptions options, IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
