/*
 * Computes cash-flow figures for schedule rows: the actual amount settled by cash flows, and the
 * discrepancy between a row's requested amount and that sum, plus two string conversions.
 * Overloads that take a schedule or a CashFlow set project each flow to an (IsDebit, Status,
 * TrnAmount) tuple and forward to the tuple overloads. Sums count debits as negative and credits
 * as positive, then take the absolute value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.BL.Schedule
{
    public static class PaymentMapperHelper
    {
        /// <summary>
        /// A null or empty code gives null without touching the container; otherwise the currency
        /// repository is resolved on each call and asked for that code.
        /// </summary>
        public static Currency ToCcy(string src)
        {
            return string.IsNullOrEmpty(src) ? null : IocContainer.Get<IRepository<Currency, string>>().Get(src);
        }

        /// <summary>
        /// Unparseable text, null included, gives 0: "42" gives 42, "x" gives 0.
        /// </summary>
        public static long ToId(string src) => long.TryParse(src, out var id) ? id : 0;

        #region Sub Transaction Region

        #region Customer side

        /// <summary>
        /// Throws for a null schedule, then forwards its five amounts and its projected flows.
        /// </summary>
        public static decimal GetDiscrepancyOfFinLineSchedule<TSchedule, TFinLine>(TSchedule src)
            where TSchedule : FinLineSchedule<TFinLine>, new()
            where TFinLine : BaseFinancialLine, new()
        {
            if (src == null)
                throw new ArgumentNullException(nameof(src));

            return GetDiscrepancyOfFinLineSchedule(src.OneTimeAmount,
                src.PeriodicAmount,
                src.AuthorizationAmount,
                src.UtilizationAmount,
                src.NonUtilizationAmount,
                src.CashFlows.Select(f => (f.IsDebit, f.Status, f.TrnAmount)));
        }

        public static decimal GetDiscrepancyOfFinLineSchedule(
            decimal oneTimeAmount,
            decimal periodicAmount,
            decimal authorizationAmount,
            decimal utilizationAmount,
            decimal nonUtilizationAmount,
            IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> cfData) =>
            GetDiscrepancy(oneTimeAmount,
                periodicAmount,
                authorizationAmount,
                utilizationAmount,
                nonUtilizationAmount,
                cfData);

        #endregion Customer side

        public static decimal GetDiscrepancyOfTrnSchedule<TSchedule, TTrn>(TSchedule src, bool hasBankFlows, IntercoFlowsType? intercoFlowsType)
            where TSchedule : PaymentScheduleBase, new()
            where TTrn : BaseTransactionDI, new()
        {
            if (src == null)
                throw new ArgumentNullException(nameof(src));

            return GetDiscrepancyOfTrnSchedule<TSchedule, TTrn>(src.Initial, 
                src.Amortization, 
                src.Interest, 
                src.Fees, 
                src.Taxes, 
                hasBankFlows, 
                intercoFlowsType,
                src.CashFlows.Select(f => (f.IsDebit, f.Status, f.TrnAmount)));
        }

        public static decimal GetDiscrepancyOfTrnSchedule<TSchedule, TTrn>(
            decimal initial, 
            decimal amortization, 
            decimal interest, 
            decimal fees, 
            decimal taxes, 
            bool hasBankFlows, 
            IntercoFlowsType? intercoFlowsType,
            IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> cfData)
            where TSchedule : PaymentScheduleBase, new()
            where TTrn : BaseTransactionDI, new()
        {
            var maturity = amortization + interest;
            // Financing adds fees and taxes, and anything else subtracts them: amortization 1000,
            // interest 50, fees 10 and taxes 5 give 1065 when financing and 1035 otherwise.
            if (IocContainer.Get<IDITransactionBaseBL<TTrn, TSchedule>>().IsFinancing())
                maturity += fees + taxes;
            else
                maturity -= fees + taxes;

            return GetDiscrepancy(initial, maturity, hasBankFlows, intercoFlowsType, cfData); 
        }

        /// <summary>
        /// Returns 0 when there are no flows or none is Actual. Otherwise it subtracts the thinned
        /// flow sum from the absolute total of the five amounts. Amounts totalling 100, with flows
        /// credit 60, debit 60, credit 30 and debit 30, give 100 - |60 + 30| = 10, because the
        /// fixed stride of 2 keeps positions 0 and 2.
        /// </summary>
        public static decimal GetDiscrepancy(
            decimal oneTimeAmount,
            decimal periodicAmount,
            decimal authorizationAmount,
            decimal utilizationAmount,
            decimal nonUtilizationAmount,
            IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> flows)
        {
            var forExcluding = flows.AsReadOnlyCollection();
            if (forExcluding == null || !forExcluding.Any(x => x.Status == CashFlowStatus.Actual))
                return decimal.Zero;

            // Bank flows and Company are fixed here, and the list is not filtered by status, so
            // every second flow counts.
            var sum = GetSumOfFlowsWithoutIntercoDuplicates(hasBankFlows: true,
                intercoFlowsType: IntercoFlowsType.Company,
                forExcluding.ToList());

            var requestedAmount = Math.Abs(oneTimeAmount +
                                           periodicAmount +
                                           authorizationAmount +
                                           utilizationAmount +
                                           nonUtilizationAmount);

            return requestedAmount - sum;
        }

        /// <summary>
        /// Returns 0 when no flow is Actual; otherwise it gives |initial - maturity| minus the
        /// thinned sum of all flows. Initial 1000, maturity 1065 and a stride of 1 over credits 40
        /// and 20 give 65 - 60 = 5. A stride of 0 leaves the full 65.
        /// </summary>
        public static decimal GetDiscrepancy(
            decimal initial,
            decimal maturity,
            bool hasBankFlows,
            IntercoFlowsType? intercoFlowsType,
            IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> flows)
        {
            var forExcluding = flows.AsReadOnlyCollection();
            if (forExcluding == null || !forExcluding.Any(x => x.Status == CashFlowStatus.Actual))
                return decimal.Zero;

            var sum = GetSumOfFlowsWithoutIntercoDuplicates(hasBankFlows, intercoFlowsType, forExcluding.ToList());

            return Math.Abs(initial - maturity) - sum;
        }

        #region Actual amount methods

        public static decimal GetActualAmount(ISet<CashFlow> flows, 
            bool hasBankFlows, 
            IntercoFlowsType? intercoFlowsType)
        {
            return GetActualAmount(hasBankFlows, 
                intercoFlowsType, 
                flows.Select(f => (f.IsDebit, f.Status, f.TrnAmount)));
        }

        public static decimal GetActualAmount(
            bool hasBankFlows,
            IntercoFlowsType? intercoFlowsType, 
            IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> flows)
        {
            var forExcluding = flows.AsReadOnlyCollection();
            if (forExcluding == null || !forExcluding.Any())
                return decimal.Zero;

            // Status is filtered before thinning, so the stride steps over Actual flows only; a
            // stride of 0 gives 0 even when Actual flows exist.
            var forSum = forExcluding.Where(x => x.Status == CashFlowStatus.Actual).ToList();

            return GetSumOfFlowsWithoutIntercoDuplicates(hasBankFlows, intercoFlowsType, forSum);
        }

        public static decimal GetActualAmountOfFinLineSchedule(ISet<CashFlow> flows)
        {
            return GetActualAmountOfFinLineSchedule(flows.Select(f => (f.IsDebit, f.Status, f.TrnAmount)));
        }

        public static decimal GetActualAmountOfFinLineSchedule(
            IEnumerable<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> flows)
        {
            var forExcluding = flows.AsReadOnlyCollection();
            if (forExcluding == null || !forExcluding.Any())
                return decimal.Zero;

            // No stride applies here, so every Actual flow counts: an Actual credit 100 and debit
            // 30, plus a non-Actual credit 50, give |100 - 30| = 70.
            return Math.Abs(forExcluding
                .Where(x => x.Status == CashFlowStatus.Actual)
                .ToList()
                .Sum(x => x.TrnAmount * (x.IsDebit ? -1 : 1)));
        } 

        #endregion Actual amounts

        #endregion Sub Transaction Region

        /// <summary>
        /// Keeps only positions 0, stride, 2 × stride and so on, so each consecutive run of stride
        /// flows counts once, and the list order decides which flow of a run is kept.
        /// </summary>
        private static decimal GetSumOfFlowsWithoutIntercoDuplicates(bool hasBankFlows,
            IntercoFlowsType? intercoFlowsType,
            IList<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)> flows)
        {
            var forSum = new List<(bool IsDebit, CashFlowStatus Status, decimal TrnAmount)>();
            var skipByNextItems = 0;

            if (hasBankFlows)
                skipByNextItems++;

            // Company adds 1, Both adds 2, and a value ordered strictly between them adds 1; null
            // adds nothing. Bank flows with Both give a stride of 3, so of six flows only
            // positions 0 and 3 are summed.
            switch (intercoFlowsType)
            {
                case IntercoFlowsType.Company:
                    skipByNextItems++; break;
                case IntercoFlowsType.Both:
                    skipByNextItems += 2; break;
                case IntercoFlowsType type when type > IntercoFlowsType.Company && type < IntercoFlowsType.Both:
                    skipByNextItems++; break;
            }

            // A stride of 0 would never advance the loop below, so the method stops here.
            if (skipByNextItems == 0)
                return decimal.Zero;

            for (var i = 0; i < flows.Count;)
            {
                forSum.Add(flows[i]);
                i += skipByNextItems;
            }

            return Math.Abs(forSum.Sum(x => x.TrnAmount * (x.IsDebit ? -1 : 1)));
        }
    }
}
