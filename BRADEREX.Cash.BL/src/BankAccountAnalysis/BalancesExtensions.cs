/*
 * Adjusts a date-keyed balance series by cash flows. Each day's balance is shifted by the running
 * net of all cash flows up to and including that day, with credits counted as positive and debits
 * as negative. Include and Exclude differ only in whether that net is added or subtracted by the
 * shared Process loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public static class BalancesExtensions
    {
        /// <summary>
        /// Folds one cash flow into a running total: a debit of 30 turns 100 into 70, and a credit
        /// of 30 turns it into 130.
        /// </summary>
        public static Func<decimal, CashFlow, decimal> CashFlowSumFunc => (sum, cashFlow) => sum + (cashFlow.IsDebit ? -1 : 1) * cashFlow.Amount;

        public static IDictionary<DateTime, decimal> Exclude(this IDictionary<DateTime, decimal> balanceResults, IReadOnlyCollection<CashFlow> cashFlowsToExclude)
        {
            if (balanceResults == null)
            {
                throw new ArgumentNullException(nameof(balanceResults));
            }
            return Process(balanceResults, cashFlowsToExclude, (balance, sum) => balance - sum);
        }

        public static IDictionary<DateTime, decimal> Include(this IDictionary<DateTime, decimal> balanceResults, IReadOnlyCollection<CashFlow> cashFlowsToInclude)
        {
            if (balanceResults == null)
            {
                throw new ArgumentNullException(nameof(balanceResults));
            }
            return Process(balanceResults, cashFlowsToInclude, (balance, sum) => balance + sum);
        }

        private static IDictionary<DateTime, decimal> Process(this IDictionary<DateTime, decimal> balanceResults, IReadOnlyCollection<CashFlow> cashFlows, Func<decimal, decimal, decimal> action)
        {
            // The earliest key is looked up inside the filter, so an empty balance dictionary
            // throws from Min as soon as any cash flow is tested.
            var results = new Dictionary<DateTime, decimal>();
            // cashflows valuted before the start of analysis
            var previousCashFlowSum = cashFlows.Where(x => x.ValueDate < balanceResults.Keys.Min()).Aggregate(decimal.Zero, CashFlowSumFunc);
            // The net is cumulative, so it depends on the dictionary giving its keys in ascending
            // date order. Cash flows dated after the last key, or on a date with no key, are never
            // counted. Example: a credit of 10 before the first day, a debit of 5 on day two, and
            // balances of 100 each give 90, 95, 95 under Exclude.
            foreach (var balanceResult in balanceResults)
            {
                // cashflows whose valuted date fits into current analysis day
                previousCashFlowSum = cashFlows.Where(x => x.ValueDate == balanceResult.Key).Aggregate(previousCashFlowSum, CashFlowSumFunc);
                results.Add(balanceResult.Key, action(balanceResult.Value, previousCashFlowSum));
            }
            return results;
        }
    }
}
