/*
 * Defines the premium that posts the model's account management fee, sharing the NUDFlowCode and
 * NUDBudgetCode options with the not-used fee premium; the base class turns these values into the
 * cash flow.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class AccountManagementFeePremium : Premium
    {
        /// <summary>
        /// This name is part of the external reference, so changing it stops matching flows that
        /// were already posted.
        /// </summary>
        public override string Name => "Account Management Fee";
        protected override string Label => SR.Report_AccountManagementFee;
        protected override decimal Amount => Model.AccountManagementFee;
        protected override FlowCode FlowCode => Options.NUDFlowCode;
        protected override BudgetCode BudgetCode => Options.NUDBudgetCode;

        public AccountManagementFeePremium(
            BankAccountAnalysisModel model, 
            PremiumsOptions options, 
            IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
