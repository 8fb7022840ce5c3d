namespace BRADEREX.Cash.BL.Setup
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using BRADEREX.Cash.BL.Data;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.BL.BMT;
    using BRADEREX.GeneralSetup.BL.Modularity;

    using JetBrains.Annotations;

    using MiroLin.BL;
    using MiroLin.BL.SlidingDate;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.Localization;
    using MiroLin.Tools;

    /// <summary>
    /// Le repository des règles de ventilation.
    /// </summary>
    public class BreakdownRuleRepository : BestMatchTriangleRepository<BreakdownRule, int, Account2Cash>, IBreakdownRuleRepository
    {
        /// <summary>
        /// Available condition repository. Identifies date available for movement.
        /// </summary>
        private readonly IAvailabilityConditionRepository _availabCondRepo;

        /// <summary>
        /// The calendars.
        /// </summary>
        private readonly IBranchCalendarRepository _brCalendRepoRepo;

        /// <summary>
        /// Initializes a new instance of the <see cref="BreakdownRuleRepository"/> class.
        /// </summary>
        /// <param name="availabCondRepo">The availability condition repository.</param>
        /// <param name="brCalendRepoRepo">The bank branch calendar repository.</param>
        public BreakdownRuleRepository(IAvailabilityConditionRepository availabCondRepo, IBranchCalendarRepository brCalendRepoRepo)
        {
            _availabCondRepo = availabCondRepo;
            _brCalendRepoRepo = brCalendRepoRepo;
        }

        /// <summary>
        /// Generates the cash flows according to the specified breakdown rule.
        /// </summary>
        /// <param name="rule">Rule of breakdown.</param>
        /// <param name="account">Account of cash flow.</param>
        /// <param name="amount">Amount of cash flow before breakdown.</param>
        /// <param name="date">Date of cash flow.</param>
        /// <param name="flowCode">FlowCode of cash flow.</param>
        /// <param name="currency">The currency.</param>
        /// <returns>List of new cash flow with amounts whose total equals the amount specified.</returns>
        public IReadOnlyList<CashFlow> GenerateCashFlows(BreakdownRule rule, Account2Cash account, decimal amount, DateTime date, FlowCode flowCode, Currency currency)
        {
            if (rule == null)
            {
                throw new ArgumentNullException(nameof(rule));
            }

            if (account == null)
            {
                throw new ArgumentNullException(nameof(account));
            }

            if (flowCode == null)
            {
                throw new ArgumentNullException(nameof(flowCode));
            }

            var cashFlows = new List<CashFlow>();
            // A rule whose steps do not total exactly 100 percent is rejected before any flow is
            // built, so the generated amounts always add back to the input amount, rounding aside.
            if (rule.RlSteps.Sum(x => x.Percentage) != 100)
            {
                throw new BLException("The sum of the percentages in steps must be 100. Current sum is " + rule.RlSteps.Sum(x => x.Percentage).ToStringInvariant());
            }

            DateTime DateTimeParseFunc(string str) => DateTime.ParseExact(str, UserCultureLocalizationHelper.ShortDateFormat, null);

            foreach (var brRollingStep in rule.RlSteps)
            {
                // Each step takes its share of the full amount; for example 1000 at 30 percent
                // gives 300, and 1000 at 70 percent gives 700.
                var stepAmount = (amount * brRollingStep.Percentage) / 100;
                // The calendar depends only on the rule's branch and bank, so it is the same for
                // every step even though it is looked up inside the loop.
                var calendar = _brCalendRepoRepo.GetMappedCalendarForRollingDate(rule.BankBranch, rule.Bank);
                // The step's formula slides the original date using that calendar, and date
                // literals inside the formula are parsed in the user's short date format.
                var stepDate = SlidingDateCalculator.CalculateSlidingDate(brRollingStep.Formula, DateTimeParseFunc, date, _ => calendar);
                // The value date comes from the availability conditions for this flow code and
                // account, applied to the shifted step date rather than the original date.
                var valueDate = _availabCondRepo.GetValueDate(stepDate, flowCode.Id, account.Id);
                var cf = new CashFlow
                {
                    Account = account,
                    Amount = stepAmount,
                    TrnCurrency = currency,
                    QuotationPlace = null,
                    TrnAmount = stepAmount,
                    IsDebit = flowCode.FlowSubcategory.Direction == TrxDirection.Debit,
                    Status = CashFlowStatus.Confirmed,
                    FlowCode = flowCode,
                    BudgetCode = null,
                    TrnDate = stepDate,
                    ValueDate = valueDate,
                    Description = rule.Code + ":",
                    Origin = new CashFlowOrigin((byte)BreakdownOrigin.ID_VAL)
                };
                cashFlows.Add(cf);
            }

            return cashFlows;
        }

        /// <summary>
        /// Gets all rules associated with the specified account for specified flow code.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="flowCode">Flow code to compares with rule.</param>
        /// <returns>Rules that match the specified parameters.</returns>
        public IReadOnlyCollection<BreakdownRule> GetAllByAccountAndFlowCode(Account2Cash account, FlowCode flowCode)
        {
            IReadOnlyCollection<BreakdownRule> rules = new List<BreakdownRule>();
            // An empty list is returned rather than throwing when the account or the flow code is
            // missing.
            if (account == null || flowCode == null)
            {
                return rules;
            }

            // Rules bound to this exact flow code are tried first.
            var rulesBflowCode = Queryable.Where(r => r.FlowCode.Id == flowCode.Id);
            // Matching is done on the master of the account.
            rules = GetAllByAccount(account.Master, rulesBflowCode);
            if (rules.Count > 0)
            {
                return rules;
            }

            // Rules with no flow code are used only when no rule matches the flow code for this
            // account.
            var rulesWOflowCode = Queryable.Where(r => r.FlowCode == null);
            return GetAllByAccount(account.Master, rulesWOflowCode);
        }
    }
}
