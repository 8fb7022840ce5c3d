/*
 * Posts the model's whole analysis total as one premium, used when the posting mode is TBAA.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class TotalPremium : Premium
    {
        public override string Name => "TBAA";
        protected override string Label => SR.Report_TotalBankAccountAnalysis;
        protected override decimal Amount => Model.GetTotalBankAccountAnalysis();
        /// <summary>
        /// The sign of the total chooses the credit or debit code. A zero total selects the debit
        /// code, and AddIfNonZeroAmount then drops it.
        /// </summary>
        protected override FlowCode FlowCode => Amount > 0 ? Options.TotalCreditFlowCode : Options.TotalDebitFlowCode;
        protected override BudgetCode BudgetCode => Options.TotalBudgetCode;

        public TotalPremium(BankAccountAnalysisModel model, PremiumsOptions options, IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
