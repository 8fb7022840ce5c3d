/*
 * Adds up the values of commission results; an empty sequence yields zero.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public static class CommissionsQueries
    {
        public static decimal GetSum(this IEnumerable<CommissionResult> items)
        {
            return items.Select(c => c.Value).DefaultIfEmpty(0).Sum();
        }
    }
}
