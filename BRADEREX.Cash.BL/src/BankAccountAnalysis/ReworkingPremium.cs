/*
 * Posts the model's reworking amount, treating a missing amount as zero, with a flow code chosen
 * by the amount's sign.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class ReworkingPremium : Premium
    {
        public override string Name => "Reworking";
        protected override string Label => SR.Report_ReworkingAmount;
        protected override decimal Amount => Model.ReworkingAmount.GetValueOrDefault();
        /// <summary>
        /// For 75 the credit code is used, and for -75 the debit code is used with a posted amount
        /// of 75. Zero also selects the debit code.
        /// </summary>
        protected override FlowCode FlowCode => Amount > 0 ? Options.ReworkingCrFlowCode : Options.ReworkingDbFlowCode;
        protected override BudgetCode BudgetCode => Options.ReworkingBudgetCode;

        public ReworkingPremium(BankAccountAnalysisModel model, PremiumsOptions options, IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
