/*
 * Base for each premium: a subclass supplies a name, label, signed amount, flow code and budget
 * code, and the base turns them into a CashFlow for the period's account. The flow is built on
 * first read and cached. A caller can replace it, as PremiumsService does with a stored flow
 * before setting IsPosted. The external reference built from the name, the account and the
 * analysis dates links a generated premium to stored flows.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public abstract class Premium
    {
        protected BankAccountAnalysisModel Model { get; }
        protected PremiumsOptions Options { get; }

        private readonly IAvailabilityConditionRepository _availabCondRepo;

        private CashFlow _cashFlow;

        public abstract string Name { get; }
        protected abstract string Label { get; }
        protected abstract decimal Amount { get; }
        protected abstract FlowCode FlowCode { get; }
        protected abstract BudgetCode BudgetCode { get; }

        public CashFlow CashFlow
        {
            // The flow is built once on first read. After CashFlow is assigned, CreateCashFlow
            // runs again only if null was assigned.
            get { return _cashFlow ?? (_cashFlow = CreateCashFlow()); }
            set { _cashFlow = value; }
        }
        public bool IsPosted { get; set; }
        public DateTime AnalysisStartDate => Model.AnalysisStartDate;
        public DateTime AnalysisEndDate => Model.AnalysisEndDate;

        protected Premium(
            BankAccountAnalysisModel model, 
            PremiumsOptions options, 
            IAvailabilityConditionRepository availabCondRepo)
        {
            // Only the model is checked here. Options and the repository are first used in
            // CreateCashFlow.
            Model = model ?? throw new ArgumentNullException("model");
            Options = options;
            _availabCondRepo = availabCondRepo;
        }

        private CashFlow CreateCashFlow()
        {
            if (FlowCode == null)
            {
                throw new ArgumentNullException("FlowCode");
            }

            // An explicit premium account takes precedence. Otherwise the model's entity must be
            // an Account2Cash, or the premium cannot be built.
            var account = Options.AccountForPremiums
                ?? Model.Entity as Account2Cash
                ?? throw new InvalidOperationException("Calculation of premiums is available only for grouping by Account");
            
            var premiumRef = new PremiumReference(Name, account.Id, Model.AnalysisStartDate, Model.AnalysisEndDate);
            // The sign is dropped and the direction comes from the flow code. Rounding to 4
            // decimals happens before the zero check in AddIfNonZeroAmount.
            var amount = Math.Round(Math.Abs(Amount), 4);
            // First day of the month after the analysis end; for a December end, AddMonths rolls
            // it into January of the next year.
            var trxDate = new DateTime(this.Model.AnalysisEndDate.AddMonths(1).Year, this.Model.AnalysisEndDate.AddMonths(1).Month, 1);
            var valDate = _availabCondRepo.GetValueDate(trxDate, FlowCode.Id, account.Id);

            return new CashFlow
            {
                Account = account,
                Amount = amount,
                TrnCurrency = Options.Currency,
                QuotationPlace = account.Master.Currency != Options.Currency ? Options.QuotationPlace : null,
                TrnAmount = amount,
                IsDebit = FlowCode.FlowSubcategory.Direction == TrxDirection.Debit,
                Status = Options.Status,
                FlowCode = FlowCode,
                BudgetCode = BudgetCode,
                TrnDate = trxDate,
                ValueDate = valDate,
                Description = string.Format(Cult.Inv(), SR.PremiumForPeriodInterval, Label, Model.AnalysisStartDate.ToShortDateString(), Model.AnalysisEndDate.ToShortDateString()),
                Origin = new CashFlowOrigin((byte)PremiumOrigin.ID_VAL),
                ExternalRef = premiumRef.ToString()
            };
        }
    }
}
