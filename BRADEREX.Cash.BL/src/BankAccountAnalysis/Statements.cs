/*
 * Wraps a list of statement rows for one account and derives interest totals, balance totals,
 * averages, overdraft peaks and grouped interest periods from it. IsCapitalized decides, through
 * ActualBalance, whether the overdraft, rate and by-date figures read CapitalizedBalance or
 * Balance. The credit/debit totals and the average balance always read Balance.
 * GetAccruedStatements groups rows sharing a balance and rate into periods with summed interest
 * and a day count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class Statements : IEnumerable<BaseStatement>
    {
        public bool IsCapitalized { get; }

        public IList<BaseStatement> Rows { get; }

        /// <summary>
        /// These read the first and last rows, so they assume the rows are in date order. An empty
        /// list makes both throw.
        /// </summary>
        public DateTime StartDate => Rows[0].Date;

        public DateTime EndDate => Rows.Last().Date;

        public Statements()
        {
            Rows = new List<BaseStatement>();
        }

        public Statements(IList<BaseStatement> statements, bool isCapitalized = false)
        {
            // The given list is stored as is, so later changes to it by the caller show up here.
            Rows = statements ?? throw new ArgumentNullException(nameof(statements));
            IsCapitalized = isCapitalized;
        }

        public IEnumerator<BaseStatement> GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        public decimal GetTotalCreditInterest()
        {
            return Rows.Sum(x => x.CreditInterest ?? 0);
        }

        public decimal GetTotalDebitInterest()
        {
            return Rows.Sum(x => x.DebitInterest ?? 0);
        }

        public decimal GetTotalInterest()
        {
            return Rows.Aggregate(0M, (sum, item) => sum + (item.DebitInterest ?? 0) + (item.CreditInterest ?? 0));
        }

        public IDictionary<DateTime, decimal> GetBalancesByDate()
        {
            // Two rows with the same date make ToDictionary throw ArgumentException.
            return Rows.ToDictionary(b => b.Date, ActualBalance);
        }

        public decimal GetTotalCreditAmount()
        {
            // A zero balance counts toward the credit total; with no matching rows the result is
            // 0.
            return Rows.Where(x => x.Balance >= 0).Select(x => x.Balance).DefaultIfEmpty(0).Sum();
        }

        public decimal GetTotalDebitAmount()
        {
            return Math.Abs(Rows.Where(x => x.Balance < 0).Select(x => x.Balance).DefaultIfEmpty(0).Sum());
        }

        public decimal GetAverageBalance()
        {
            // Unlike the other averages this has no default, so an empty list throws
            // InvalidOperationException.
            return Rows.Average(x => x.Balance);
        }

        public decimal GetHighestOverdraft()
        {
            // The minimum of the negative balances is the deepest overdraft, e.g. -300 and -1200
            // give -1200. With no overdraft the result is 0.
            return Rows.Where(x => ActualBalance(x) < 0).Select(ActualBalance).DefaultIfEmpty(0).Min();
        }

        public decimal GetAverageCreditRate()
        {
            // Each qualifying row's rate counts once. With no qualifying rows the result is 0.
            return Rows.Where(x => ActualBalance(x) >= 0).Select(x => x.AppliedRate).DefaultIfEmpty(0).Average();
        }

        public decimal GetAverageOverdraftRate()
        {
            return Rows.Where(x => ActualBalance(x) < 0).Select(x => x.AppliedRate).DefaultIfEmpty(0).Average();
        }

        public Tuple<decimal, IEnumerable<DateTime>> GetLastHighestOverdraftWithDates()
        {
            var highestOverdraft = GetHighestOverdraft();
            // The dates query is lazy and reads Rows when enumerated. With no overdraft the value
            // is 0, so the dates are those of rows whose actual balance is exactly 0.
            var dates = Rows.Where(x => ActualBalance(x) == highestOverdraft).Select(x => x.Date);
            return Tuple.Create(highestOverdraft, dates);
        }

        public Statements GetCopy(Func<BaseStatement, bool> predicate)
        {
            // The new list is filtered, but it holds the same row objects and keeps the
            // capitalized flag.
            return new Statements(Rows.Where(predicate).ToList(), IsCapitalized);
        }

        public IList<AccruedStatement> GetAccruedStatements()
        {
            if (IsCapitalized)
            {
                // In capitalized mode the group key uses CapitalizedBalance, so Balance is summed
                // over the group's rows. Each period is dated at its last row, and NumberOfDays is
                // the row count.
                return Rows
                    .ChunkBy(x => new { x.CapitalizedBalance, x.AppliedRate })
                    .Select(x => new AccruedStatement
                    {
                        Date = x.Last().Date,
                        Balance = x.Sum(y => y.Balance),
                        CapitalizedBalance = x.Key.CapitalizedBalance,
                        AppliedRate = x.Key.AppliedRate,
                        DebitInterest = x.Sum(y => y.DebitInterest),
                        CreditInterest = x.Sum(y => y.CreditInterest),
                        NumberOfDays = x.Count()
                    })
                    .ToList();
            }

            // In plain mode Balance comes from the group key and CapitalizedBalance is left unset.
            return Rows
                .ChunkBy(x => new { x.Balance, x.AppliedRate })
                .Select(x => new AccruedStatement
                {
                    Date = x.Last().Date,
                    Balance = x.Key.Balance,
                    AppliedRate = x.Key.AppliedRate,
                    DebitInterest = x.Sum(y => y.DebitInterest),
                    CreditInterest = x.Sum(y => y.CreditInterest),
                    NumberOfDays = x.Count()
                })
                .ToList();
        }

        private decimal ActualBalance(BaseStatement x)
        {
            return IsCapitalized ? x.CapitalizedBalance : x.Balance;
        }
    }
}
