/*
 * Works out bank account fees for a set of accounts over a date range. Account IDs come from the
 * account repository, and the commission rules come from the rule repository. Rules are grouped by
 * their commission, and each group's cash flows are gathered by flow code, account, status and
 * date. They are then priced by amount, through a step calculator, or by number of transactions.
 * Amounts are turned into the commission currency and then into the report currency through the
 * injected rate service, so that service's settings decide every conversion.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class CommissionService : ICommissionService
    {
        private readonly IRepository<CashFlow, long> _cashFlowRepo;
        private readonly ICommissionRuleRepository _commissionRuleRepo;
        private readonly ICurrencyRateService _currencyRateService;
        private readonly ICommissionNumberCalculator _commissionNumberCalculator;
        /// <summary>
        /// Computes amount-based fees from the commission's AmountSteps and AmountCalcType;
        /// number-based fees go through _commissionNumberCalculator instead.
        /// </summary>
        private readonly FeeStepCalculator<Commission, int, RateStep> _commissionStepCalculator;
        private readonly IAccount2CashRepository _accRepo;
        /// <summary>
        /// When set, commission rules are looked up for this account instead of for the queried
        /// entity, so one account's terms can price another's flows.
        /// </summary>
        public Account2Cash AccountForTerms { get; set; }

        public CommissionService(
            IRepository<CashFlow, long> cashFlowRepo,
            ICommissionRuleRepository commissionRuleRepo,
            BL.Helpers.FeeStepCalculator<Commission, int, RateStep> commissionStepCalculator,
            ICommissionNumberCalculator commissionNumberCalculator,
            ICurrencyRateService currencyRateService,
            IAccount2CashRepository accRepo)
        {
            _cashFlowRepo = cashFlowRepo;
            _commissionRuleRepo = commissionRuleRepo;
            _commissionNumberCalculator = commissionNumberCalculator;
            _commissionStepCalculator = commissionStepCalculator;
            _currencyRateService = currencyRateService;
            _accRepo = accRepo;
        }

        public IReadOnlyList<CommissionResult> GetCommissions(ISelectByEntity entity,
                                                              DateRange dateRange,
                                                              ISet<CashFlowStatus> statuses, bool isForReworking = false)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            // Flows are filtered by these IDs, while the rules may come from AccountForTerms, so
            // the accounts being charged and the terms used can differ.
            var accIds = _accRepo.GetByEntity(entity).Select(x => x.Id).ToList();
            var rules = _commissionRuleRepo.GetByEntityAndIntersectedWithDateRange(AccountForTerms ?? entity as ISelectByEntity, dateRange);

            return GetCommissions(rules, accIds, dateRange, statuses, isForReworking);
        }

        public IReadOnlyList<CommissionResult> GetTotalizedCommissions(IReadOnlyCollection<ISelectByEntity> entities,
                                                                       DateRange dateRange,
                                                                       ISet<CashFlowStatus> statuses, bool isForReworking = false)
        {
            if (entities == null) throw new ArgumentNullException("entities");
            var accIds = _accRepo.GetByEntities(entities).Select(x => x.Id).ToList();
            // Unlike the single-entity overload, the rules are always looked up for
            // AccountForTerms here and never for the given entities.
            var rules = _commissionRuleRepo.GetByEntityAndIntersectedWithDateRange(AccountForTerms, dateRange);

            return GetCommissions(rules, accIds, dateRange, statuses, isForReworking);
        }

        private List<CommissionResult> GetCommissions(IEnumerable<CommissionRule> rules,
                                                      IReadOnlyCollection<long> accountIds,
                                                      DateRange dateRange,
                                                      ISet<CashFlowStatus> statuses, bool isForReworking)
        {
            var result = new List<CommissionResult>();

            // One group per distinct Commission, so rules sharing a commission are priced together
            // as one result.
            var groupedRules = rules
                .GroupBy(x => x.Commission);

            foreach (var group in groupedRules)
            {
                var commission = group.Key;
                // Rules that have no commission are skipped and produce no result.
                if (commission == null) continue;

                // Unites the flows of every rule of one commission, each rule's flow codes within
                // its own dates; a flow that several rules select counts once. The rules are
                // left unchanged.
                var cfs = group
                    .SelectMany(rule => GetCashFlows(rule, accountIds, statuses, dateRange, isForReworking))
                    .Distinct().ToList().AsQueryable();

                // Commissions that select no flows add no entry, so the list holds only
                // commissions with activity.
                if (!cfs.Any()) continue;

                var calculateResult = Calculate(commission, cfs);

                result.Add(calculateResult);
            }

            return result;
        }

        private CommissionResult Calculate(Commission commission, IQueryable<CashFlow> cashFlows)
        {
            if (commission == null) throw new ArgumentNullException("commission");

            // Any fee type other than Number or Amount falls through to the exception below.
            switch (commission.Fees)
            {
                case CommissionFeeType.Number: return CalculateByNumber(commission, cashFlows);
                case CommissionFeeType.Amount: return CalculateByAmount(commission, cashFlows);
            }

            throw new ArgumentException("Unknown commission fee type");
        }

        private CommissionResult CalculateByAmount(Commission commission,
            IQueryable<CashFlow> cashFlows)
        {
            var feeSteps = commission.AmountSteps;
            var calcType = commission.AmountCalcType;

            // AsEnumerable moves the sum into memory, so the rate lookup runs once per selected
            // flow. Absolute values are used, so debits and credits both add to the volume.
            // Example: flows of -100 USD and 50 EUR, commission in EUR, USD to EUR at 0.9, give
            // 100×0.9 + 50×1 = 140.
            var totalAmount = cashFlows
                .Select(cf => new { cf.Account, cf.Amount })
                .AsEnumerable()
                .Sum(cf => Math.Abs(cf.Amount)
                    * _currencyRateService.GetCurrencyRate(cf.Account.Master.Currency, commission.Currency));

            // The fee is found in the commission currency from the summed volume, before any
            // conversion to the report currency.
            var feeAmount = _commissionStepCalculator.Calculate(feeSteps, totalAmount, calcType);

            var currencyRate = _currencyRateService.GetToReportCurrencyRate(commission.Currency);

            // The fee and the volume are both converted to the report currency with the same rate.
            return new CommissionResult(feeAmount * currencyRate, totalAmount * currencyRate, commission);
        }

        private CommissionResult CalculateByNumber(Commission commission,
            IQueryable<CashFlow> cashFlows)
        {
            // The step tables use the count, and the count is returned without conversion.
            var totalNumber = cashFlows.Sum(x => x.Number);
            // The fee is built from the fixed and unit step tables for the total count, in the
            // commission currency, and converted only afterwards.
            var feeAmount = _commissionNumberCalculator.Calculate(commission.FixedSteps, commission.UnitSteps, totalNumber);

            var currencyRate = _currencyRateService.GetToReportCurrencyRate(commission.Currency);

            return new CommissionResult(feeAmount * currencyRate, totalNumber, commission);
        }

        private IQueryable<CashFlow> GetCashFlows(CommissionRule commissionRule,
            IEnumerable<long> accountIds, ISet<CashFlowStatus> statuses,
            DateRange dateRange, bool isForReworking)
        {
            // The commission's analysis basis picks which date of a flow, transaction or value, is
            // tested against the range.
            var basis = commissionRule.Commission.AccFee;
            var flowCodeIds = commissionRule.FlowCodes.Select(x => x.Id);

            // If the rule's start and end dates don't meet the requested range, the rule
            // contributes an empty sequence rather than a query.
            if (!dateRange.TryIntersectWith(commissionRule.StartDate, commissionRule.DateEnd))
                return new List<CashFlow>().AsQueryable();

            var baseQuery = _cashFlowRepo
                .Queryable
                .Where(x =>
                    flowCodeIds.Contains(x.FlowCode.Id) &&
                    accountIds.Contains(x.Account.Id) &&
                    statuses.Contains(x.Status)
               );

            // In rework mode only flows booked after their value date are kept.
            if (isForReworking)
                baseQuery = baseQuery.Where(x => x.TrnDate > x.ValueDate);

            switch (basis)
            {
                case AccountFeeAnalysis.TrxDate:
                    // Both bounds are inclusive, for TrnDate here and for ValueDate below.
                    return baseQuery
                        .Where(x => x.TrnDate >= dateRange.Start && x.TrnDate <= dateRange.End);
                case AccountFeeAnalysis.ValueDate:
                    return baseQuery
                        .Where(x => x.ValueDate >= dateRange.Start && x.ValueDate <= dateRange.End);
            }

            // Because GetCashFlows runs inside the deferred SelectMany, this is thrown while the
            // flows are being listed, for an unknown basis.
            throw new ArgumentException("Unknown Basis of Account Fee Analysis");
        }
    }
}
