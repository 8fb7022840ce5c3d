/*
 * Posts the highest overdraft fee net of the overdraft allowance, using the HOF flow and budget
 * codes.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    internal class HighestOverdraftFeePremium : Premium
    {
        public override string Name => "Highest Overdraft Fee";
        protected override string Label => SR.Report_HighestOverdraftFee;
        /// <summary>
        /// Allowance minus fee: a fee of 50 and an allowance of 20 give -30, which is posted as 30
        /// in the direction of HOFFlowCode.
        /// </summary>
        protected override decimal Amount => -Model.HighestOverdraftFee + Model.HighestOverdraftAllowance;
        protected override FlowCode FlowCode => Options.HOFFlowCode;
        protected override BudgetCode BudgetCode => Options.HOFBudgetCode;

        public HighestOverdraftFeePremium(BankAccountAnalysisModel model, PremiumsOptions options, IAvailabilityConditionRepository availabCondRepo)
            : base(model, options, availabCondRepo)
        {
        }
    }
}
