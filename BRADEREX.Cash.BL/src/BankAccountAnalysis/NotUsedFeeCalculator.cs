/*
 * Computes the fee charged on the unused part of an authorization limit from daily balances. The
 * instance method cuts the balances to each fee-data date range and sums, per range, either a
 * day-prorated fee or an average-based fee. The day-prorated fee divides each day's unused
 * headroom times the rate by that day's year basis. The average-based fee multiplies the mean
 * daily headroom by the rate without day proration. Headroom is the full limit on a non-negative
 * balance, the limit minus the overdraft when the overdraft is smaller than the limit, and zero
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class NotUsedFeeCalculator : INotUsedFeeCalculator
    {
        /// <summary>
        /// One day's balance paired with the day count of its year, which is used to prorate that
        /// day.
        /// </summary>
        private class BalanceWithBasis
        {
            public decimal Balance { get; set; }
            public int Basis { get; set; }
        }

        /// <summary>
        /// Computes the day-prorated fee for one set of balances under a single basis setting.
        /// </summary>
        public static decimal Calculate(
            IDictionary<DateTime, decimal> balances,
            decimal authorizationLimit,
            decimal notUsedFeeRate,
            CalculationBasis basis)
        {
            var balancesWithBasis = GetBalancesWithBasis(balances, basis);

            return Calculate(balancesWithBasis, authorizationLimit, notUsedFeeRate);
        }

        /// <summary>
        /// Example: a limit of 1000, a rate of 2 and balances of 500, -300 and -1500 give headroom
        /// of 1000 + 700 + 0 = 1700. This averages to 566.67, and times 0.02 gives about 11.33. An
        /// empty dictionary divides by zero and throws.
        /// </summary>
        public static decimal CalculateByAverage(IDictionary<DateTime, decimal> balances, decimal authorizationLimit, decimal notUsedFeeRate)
        {
            if (balances == null)
            {
                throw new ArgumentNullException("balances");
            }

            decimal notUsedFee = 0;
            foreach (var balance in balances.Values)
            {
                if (balance >= 0)
                {
                    notUsedFee += authorizationLimit;
                }
                else if (balance < 0 && Math.Abs(balance) < authorizationLimit)
                {
                    notUsedFee += balance + authorizationLimit;
                }
            }

            return notUsedFee / balances.Count * (notUsedFeeRate / 100);
        }

        /// <summary>
        /// Each fee-data entry adds the fee for its own range. No entries returns 0, and an unknown
        /// balances type throws before later entries are added.
        /// </summary>
        public decimal Calculate(IDictionary<DateTime, decimal> balances, IEnumerable<NotUsedFeeData> feeDataForDateRange)
        {
            if (feeDataForDateRange == null)
            {
                throw new ArgumentNullException("feeDataForDateRange");
            }

            decimal notUsedFee = 0;
            foreach (var feeData in feeDataForDateRange)
            {
                var balancesForDateRange = balances.GetForDateRange(feeData.DateRange);
                switch (feeData.NotUsedBaltype)
                {
                    case NotUsedFeeBalancesType.Standard:
                        var balanceWithBasis = GetBalancesWithBasis(balancesForDateRange, feeData.Basis);
                        notUsedFee += Calculate(balanceWithBasis, feeData.AuthorizationLimit, feeData.NotUsedFeeRate);
                        break;

                    case NotUsedFeeBalancesType.Average:
                        notUsedFee += CalculateByAverage(balancesForDateRange, feeData.AuthorizationLimit, feeData.NotUsedFeeRate);
                        break;

                    default:
                        throw new ArgumentException("Unknown balances type");
                }
            }

            return notUsedFee;

        }

        private static decimal Calculate(IReadOnlyCollection<BalanceWithBasis> balancesWithBasis, decimal authorizationLimit, decimal notUsedFeeRate)
        {
            // A zero limit leaves no headroom, so zero is returned without reading the balances.
            if (authorizationLimit == 0)
            {
                return 0;
            }

            decimal notUsedFee = 0;

            // Days are grouped by basis so that each group is divided by its own day count.
            // Grouping only aggregates: the total equals adding every day separately.
            var groupedPositiveBalances = balancesWithBasis.Where(b => b.Balance >= 0).GroupBy(b => b.Basis);
            var groupedNegativeBalances = balancesWithBasis.Where(b => b.Balance < 0).GroupBy(b => b.Basis);

            //Balance positive
            foreach (var positiveGroup in groupedPositiveBalances)
            {
                // Example: a limit of 1000, a rate of 3, a basis of 360 and two non-negative days
                // give 1000 * 3 / 100 * 2 / 360, about 0.1667.
                notUsedFee += authorizationLimit * notUsedFeeRate / 100 * positiveGroup.Count() / positiveGroup.Key;
            }

            //Balance negative
            foreach (var negativeGroup in groupedNegativeBalances)
            {
                var groupedByValue = negativeGroup.GroupBy(b => b.Balance);
                foreach (var negativeValGroup in groupedByValue)
                {
                    if (Math.Abs(negativeValGroup.Key) < authorizationLimit)
                    {
                        // Example: a limit of 1000, a rate of 3, a basis of 360 and one day at
                        // -400 give 600 * 3 / 100 / 360 = 0.05. Overdrafts at or beyond the limit
                        // add nothing.
                        notUsedFee += (authorizationLimit - Math.Abs(negativeValGroup.Key)) * notUsedFeeRate / 100 * negativeValGroup.Count() / negativeGroup.Key;
                    }
                }
            }

            return notUsedFee;
        }

        private static IReadOnlyCollection<BalanceWithBasis> GetBalancesWithBasis(IDictionary<DateTime, decimal> balances, CalculationBasis basisEnum)
        {
            if (balances == null)
            {
                throw new ArgumentNullException("balances");
            }

            var balanceWithBasis = new List<BalanceWithBasis>();
            foreach (var b in balances)
            {
                balanceWithBasis.Add(new BalanceWithBasis
                {
                    Balance = b.Value,
                    Basis = CalculateBasis(basisEnum, b.Key)
                });
            }

            return balanceWithBasis;
        }

        /// <summary>
        /// BasisCustom uses the year of the balance date, so a range that crosses into a leap year
        /// splits into a 365 group and a 366 group. Any other value throws.
        /// </summary>
        private static int CalculateBasis(CalculationBasis basis, DateTime date)
        {
            switch (basis)
            {
                case CalculationBasis.Basis360:
                    return 360;

                case CalculationBasis.Basis365:
                    return 365;

                case CalculationBasis.BasisCustom:
                    return DateTime.IsLeapYear(date.Year) ? 366 : 365;
            }

            throw new ArgumentException("Unknown calculation basis", "basis");
        }
    }
}
