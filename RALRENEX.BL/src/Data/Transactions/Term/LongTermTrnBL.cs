/*
 * Holds the shared calculation and renegotiation logic for term transactions that have separate
 * interest and amortization schedules, built on generic transaction, schedule, setup and payment
 * types. The InitFor* methods check that the previous version still has unsettled cash flows, link
 * the clone through PrevVersion, and then call InitTransactionWithRegulatedInterests or
 * RecalcForChangeParticipants. Both of those read PrevVersion, so it must be set first, and both
 * clamp the clone's start date through GetValidApplicationDate before they take the outstanding
 * principal from the previous schedule. GetScheduleFlowsMeta and GetPenaltyFlowsMeta turn schedule
 * items and penalties into bank and intercompany flow metadata according to the setup flags.
 * RecalcLastScheduleBeforeRenegotiation asks DoesScheduleNeedModification which parts of the last
 * schedule item to zero, and zeroes them only while it syncs that item's cash flows.
 */
namespace RALRENEX.BL.Data.Transactions.Term
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
    using BRADEREX.Cash.BL.Setup;
    using BRADEREX.Cash.BL.Setup.Transaction;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.BL.Modularity;
    using MiroLin.BL;
    using SR = RALRENEX.BL.SR;
    using MiroLin.BL.SlidingDate;
    using RALRENEX.BL.Schedule;
    using RALRENEX.BL.Setup;
    using RALRENEX.BL.Setup.Accounts;


    /// <summary>
    /// Base class for long term transaction (Loans and Deposits)
    /// </summary>
    /// <typeparam name="TTrn"> Transaction type</typeparam>
    /// <typeparam name="TSchedule"> Schedule type</typeparam>
    /// <typeparam name="TTax"> Tax type</typeparam>
    /// <typeparam name="TFee"> Fee type</typeparam>
    /// <typeparam name="TPenalty"> Penalty type</typeparam>
    /// <typeparam name="TSetup"> Setup type</typeparam>
    /// <typeparam name="TPayment">Payment type</typeparam>
    public abstract class LongTermTrnBL<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment> : TermTransactionBL<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty>, ILongTermTrnBL<TTrn, TSchedule>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSetup : LongTermTransactionSetup<TTrn,TPayment>,new()
        where TPayment : TermTrnPayment<TTrn>
    {

        /// <summary>
        /// Base constructor
        /// </summary>
        protected LongTermTrnBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo, Lazy<IRepository<Account2Cash, long>> acc2CashRepo, Lazy<IEntityEnumeratorBL> trnEnumBL) : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }

        /// <summary>
        /// Returns first redemption and first annuity amount for transaction
        /// </summary>
        /// <param name="trn">Transaction</param>
        /// <param name="isRedemption">Specifies which amount is given. True - redemption is given, false - annuity is given, null - both are calculated</param>
        /// <param name="calendar">Calendar</param>
        public (decimal, decimal) GetFirstRedemptionAndAnnuity(TTrn trn, bool? isRedemption,BaseCalendar calendar)
        {
            // The transaction is checked before any property is read, so a null argument raises
            // ArgumentNullException instead of a NullReferenceException deep inside the date
            // helpers.
            if (trn == null)
            {
                throw new ArgumentNullException(nameof(trn));
            }
            #region First redemption & annuity
            // Under constant amortization every period redeems the same share, so no calendar or
            // rate work is needed. For example, a TrnAmount of 120000 with FictitiousLength 12
            // returns (10000, 0), and the annuity stays 0.
            if (trn.Amortizations.CalculationMode == TermAmortizationsCalculationMode.ConstantAmortization)
            {
                return (trn.Properties.TrnAmount / trn.Amortizations.FictitiousLength, 0);
            }
            // The first payment date is the start date moved by the setup's deferment rule on the
            // given calendar, with separate handling for an initial transaction.
            var firstPaymentDate = TrnCalculationHelper.GetDeferredStartDate(calendar, trn.Properties.StartDate, trn.Setup.Deferment,
                BaseTransactionDIValidator.IsInitialTransaction(trn));

            // This pair covers the stretch from the start date to the first payment. It stands in
            // as the "previous period" when the matching amortization period is the first entry in
            // the interest period list.
            var interestPeriods = (trn.Properties.StartDate, firstPaymentDate);
            // This pair holds the theoretical and deferred end date. It stands in as the "next
            // period" when the matching amortization period is the last interest period.
            var amortizationPeriods=(trn.Properties.EndDate, TrnCalculationHelper.ApplyDeferment(calendar, trn.Properties.EndDate, trn.Setup.Deferment));
            var amrPeriodEndTheorDate = trn.Amortizations.MaturityDates.FirstDate;
            // When amortization dates are pinned to month end, the theoretical first amortization
            // date is moved to the last day of its month before the deferment is applied.
            var amrPeriodEndDef = trn.Amortizations.MaturityDates.EndOfMonth
                ? amrPeriodEndTheorDate.ToLastDayOfMonth()
                : amrPeriodEndTheorDate;
            amrPeriodEndDef=TrnCalculationHelper.ApplyDeferment(calendar, amrPeriodEndDef, trn.Setup.Deferment);

            var rates = trn.Amortizations.Rates;

            // The amortization rates are taken over the window from the first payment to the
            // deferred first amortization date. The value is a percentage and is divided by 100
            // later.
            var firstPeriodInterestRate = GetInterestRate(rates, firstPaymentDate, amrPeriodEndDef);
            // With a zero rate the annuity formula below would divide by zero, because 1 - (1 +
            // 0)^-n is 0. So when neither amount is supplied, the method returns (0, 0) at once.
            if (firstPeriodInterestRate == 0 && isRedemption == null)
            {
                return (0, 0);
            }

            // The interest schedule is built as a list of (theoretical date, deferred date) pairs.
            // The FindIndex below depends on that pairing when it matches both dates of the first
            // amortization.
            var periodDates =
                TrnCalculationHelper.GetPeriodsDates(
                    trn.Properties.StartDate,
                    trn.Properties.EndDate,
                    trn.Interests.MaturityDates.FirstDate,
                    trn.Interests.MaturityDates.Periodicity,
                    trn.Interests.MaturityDates.Prepaid,
                    trn.Interests.MaturityDates.EndOfMonth,
                    trn.Setup.Deferment,
                    calendar).ToList();
            // Interest stays 0 unless an interest period lines up exactly with the first
            // amortization, so an unmatched schedule gives an annuity made of principal only.
            decimal interests=default;
            // A period matches only if its theoretical date equals the first amortization's
            // theoretical date and its deferred date equals the deferred one. A match on only one
            // of the two is not enough.
            var nextAmrPeriodIndex = periodDates.FindIndex(x => x.Item1 == amrPeriodEndTheorDate && x.Item2 == amrPeriodEndDef);
            if (nextAmrPeriodIndex != -1)
            {
                var amortizationPeriodData = periodDates[nextAmrPeriodIndex];
                // When interest is prepaid but amortization is not, the interest paid on the
                // amortization date covers the period that follows. The accrual window therefore
                // moves one period forward.
                var prepaidDifficultBE = trn.Interests.MaturityDates.Prepaid && !trn.Amortizations.MaturityDates.Prepaid;
                // In the normal case, interest accrues from the previous interest period, or from
                // the start-to-first-payment pair at index 0, up to the matched period. In the
                // prepaid case it starts at the matched period.
                var previousPeriod = (!prepaidDifficultBE)
                    ? (nextAmrPeriodIndex > 0 ? periodDates[nextAmrPeriodIndex-1] : interestPeriods)
                    : amortizationPeriodData;
                // In the prepaid case the window ends at the next interest period. If the matched
                // period is the last one, it ends at the (end date, deferred end date) pair
                // instead.
                var actualPeriod = (!prepaidDifficultBE)
                    ? amortizationPeriodData
                    : (nextAmrPeriodIndex < periodDates.Count - 1 ? periodDates[nextAmrPeriodIndex+1] :  amortizationPeriods);

                // AdjustInterests chooses whether interest runs between deferred dates (Item2) or
                // theoretical dates (Item1) of the chosen periods.
                var fromDate = trn.Setup.AdjustInterests ? previousPeriod.Item2 : previousPeriod.Item1;
                var toDate = trn.Setup.AdjustInterests ? actualPeriod.Item2 : actualPeriod.Item1;
                // When the first amortization is adjusted, the window end is replaced by the start
                // date plus one full amortization period. The first interest then reflects a
                // regular period length rather than the broken one.
                if (trn.Amortizations.AdjustFirstAmortization)
                {
                    // For example, a start on Jan 15 with a 3-month amortization periodicity gives
                    // Apr 15. That becomes Apr 30 if interest dates are month end, and it is then
                    // deferred if AdjustInterests is set.
                    toDate = interestPeriods.Item1.AddMonths(trn.Amortizations.MaturityDates.Periodicity.GetMonthsInPeriod());
                    if (trn.Interests.MaturityDates.EndOfMonth)
                    {
                        toDate = toDate.ToLastDayOfMonth();
                    }
                    if (trn.Setup.AdjustInterests)
                    {
                        toDate = TrnCalculationHelper.ApplyDeferment(calendar, toDate, trn.Setup.Deferment);
                    }
                }
                var periodicityInMonth = trn.Interests.MaturityDates.Periodicity.GetMonthsInPeriod();
                // Accruals count as broken when the first interest date is not exactly one
                // interest period after the start. For example, a start on Jan 15 with monthly
                // interest expects Feb 15, so a first date of Feb 28 is broken.
                var brokenAccruals = trn.Interests.MaturityDates.FirstDate !=
                                     interestPeriods.Item1.AddMonths(periodicityInMonth);
                var brokenPeriodsRates = trn.Interests.Rates;
                // Broken-beginning rates apply only to a broken first period, matched at index 0.
                // Broken-end rates apply only when the matched period is the last one. Otherwise
                // the regular interest rates are used.
                if ( nextAmrPeriodIndex == 0 && trn.Interests.BrokenAtBeginning  && brokenAccruals)
                {
                    brokenPeriodsRates = trn.Interests.BrokenBeginningRates;
                }
                else if (nextAmrPeriodIndex == periodDates.Count - 1 && trn.Interests.BrokenAtEnd)
                {
                    brokenPeriodsRates = trn.Interests.BrokenEndRates;
                }
                // Rates are kept as percentages, so 4.5 becomes 0.045 before it is passed to
                // CalcInterest. The interest is computed on the full TrnAmount, since no principal
                // has been redeemed yet.
                var periodAnnualInterestRate =
                    GetInterestRate(brokenPeriodsRates, fromDate, toDate) / 100;
                interests = CalcInterest(fromDate, toDate, trn.Properties.TrnAmount, trn.Interests.CalculationMode,
                    trn.Interests.MaturityDates.CalcBasis, trn.Interests.MaturityDates.Prepaid,
                    periodAnnualInterestRate, null, out var _);
            }
            // Both day counts stay 0 unless AdjustFirstAmortization is set, and they are only read
            // in the branches guarded by that same flag.
            var firstPeriodDayCount=0;
            var firstToFirstAmrDayCount=0;
            if (trn.Amortizations.AdjustFirstAmortization)
            {
                // This is the regular first amortization date: the start date plus one
                // amortization period, moved to month end if required and deferred on the
                // calendar.
                var nextAmrPeriodDate = interestPeriods.Item1.AddMonths(trn.Amortizations.MaturityDates.Periodicity.GetMonthsInPeriod());
                if (trn.Amortizations.MaturityDates.EndOfMonth)
                {
                    nextAmrPeriodDate = nextAmrPeriodDate.ToLastDayOfMonth();
                }
                nextAmrPeriodDate = TrnCalculationHelper.ApplyDeferment(calendar, nextAmrPeriodDate, trn.Setup.Deferment);
                // The ratio of the actual first-period days to the regular-period days scales the
                // first amortization. For example, 45 actual days against 30 regular days gives a
                // factor of 1.5.
                firstPeriodDayCount = TrnCalculationHelper.GetDaysBetween(firstPaymentDate, amrPeriodEndDef, trn.Interests.MaturityDates.CalcBasis);
                firstToFirstAmrDayCount = TrnCalculationHelper.GetDaysBetween(firstPaymentDate, nextAmrPeriodDate, trn.Interests.MaturityDates.CalcBasis);
            }

            decimal firstAmortization;
            decimal firstAnnuity;
            // isRedemption says which amount the user entered. The other amount is derived by
            // adding or subtracting the first-period interest.
            if (isRedemption == true)
            {
                // The entered redemption is returned unchanged as the first amortization. Only the
                // copy used to build the annuity is scaled.
                firstAmortization = trn.Amortizations.FirstRedemption;
                var firstRedemption = firstAmortization;
                if (trn.Amortizations.AdjustFirstAmortization)
                {
                    // The entered redemption already reflects the irregular first period, so it is
                    // divided by the day ratio to get a regular-period amount. For example, 1500
                    // with a ratio of 1.5 gives 1000, and the annuity is then 1000 plus the
                    // interest.
                    firstRedemption /= ((decimal)firstPeriodDayCount / firstToFirstAmrDayCount);
                }
                firstAnnuity = firstRedemption + interests;
            }
            else if (isRedemption == false)
            {
                firstAnnuity = trn.Amortizations.FirstAnnuity;
                // The entered annuity minus the first-period interest gives the principal part.
                // That part is then stretched or shrunk by the day ratio when the first
                // amortization is adjusted.
                firstAmortization = firstAnnuity - interests;
                if (trn.Amortizations.AdjustFirstAmortization)
                {
                    firstAmortization *= ((decimal)firstPeriodDayCount / firstToFirstAmrDayCount);
                }
            }
            else
            {
                // Neither amount is entered, so the standard annuity formula is used: A = P·r / (1
                // − (1 + r)^−n). Here r is the annual percentage divided by 100 and by the periods
                // per year, and n is FictitiousLength.
                var rate = firstPeriodInterestRate / 100 / trn.Amortizations.MaturityDates.Periodicity.GetPeriodsInYear();
                var periodInterest = trn.Properties.TrnAmount * rate;
                // The power is computed in double because decimal has no Pow, and the result is
                // cast back to decimal. For example, P = 100000, a 6% rate and 12 periods per year
                // give r = 0.005 and an interest of 500; with n = 12 the factor is about 0.0581,
                // so A ≈ 8606.64.
                var discountFactor=1 - Math.Pow(1 + (double)rate, (double) -trn.Amortizations.FictitiousLength);
                firstAnnuity = periodInterest / (decimal) discountFactor;
                firstAmortization = firstAnnuity - interests;
                if (trn.Amortizations.AdjustFirstAmortization)
                {
                    firstAmortization *= ((decimal)firstPeriodDayCount / firstToFirstAmrDayCount);
                }
            }
            #endregion

            // When the interest exceeds the annuity, the derived amortization would be negative.
            // For example, an annuity of 1000 with interest of 1200 gives −200, which is clamped
            // to 0. Negative annuities are clamped in the same way.
            if (firstAmortization < 0)
            {
                firstAmortization = 0;
            }
            if (firstAnnuity < 0)
            {
                firstAnnuity = 0;
            }
            return (firstAmortization, firstAnnuity);
        }

        /// <summary>
        /// Recalculates and sets number of payments for <paramref name="transaction"/>
        /// </summary>
        /// <param name="transaction"></param>
        public override void CalcNumberOfPayments(TTrn transaction)
        {
            // The method overwrites the payment counts on the transaction itself. For
            // carry-forward and early-redemption versions it also changes setup or end-date
            // values.
            if (transaction == null)
            {
                throw new ArgumentNullException(nameof(transaction));
            }
            // The rolling-date calendar comes from the branch of the amortization bank account.
            // When no amortization account is set, a null branch id is passed through the
            // null-conditional operator.
            var calendar = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(transaction.Accounts.BankAccounts.Amortization?.GetAccount().Branch.Id, null);
            var periods = TrnCalculationHelper.GetPeriodsDates(
                transaction.Properties.StartDate,
                transaction.Properties.EndDate,
                transaction.Interests.MaturityDates.FirstDate,
                transaction.Interests.MaturityDates.Periodicity,
                transaction.Interests.MaturityDates.Prepaid,
                transaction.Interests.MaturityDates.EndOfMonth,
                transaction.Setup.Deferment,
                calendar);
            (DateTime, DateTime) initialsPeriod = (transaction.Properties.StartDate, transaction.Properties.StartDate);
            // By default the initials period is the degenerate (start, start) pair. It is replaced
            // only when the transaction has initial payments.
            IList<(DateTime, DateTime)> amortizationsPeriods;
            if (!transaction.IsWithoutInitials())
            {
                // The latest initial payment date and its deferred counterpart mark the end of the
                // initials phase for the amortization period calculation. Payments must be
                // non-empty here, because Last throws on an empty sequence.
                var beforeInitialsDate = transaction.Setup.Payments.OrderBy(x => x.PayDate).Last().PayDate;
                var afterInitialsDate=TrnCalculationHelper.ApplyDeferment(calendar, beforeInitialsDate, transaction.Setup.Deferment, transaction.Properties.StartDate);
                initialsPeriod = (beforeInitialsDate, afterInitialsDate);
            }
            amortizationsPeriods = TrnCalculationHelper.GetPeriodsDates(
                transaction.Properties.StartDate,
                transaction.Properties.EndDate,
                transaction.Amortizations.MaturityDates.FirstDate,
                transaction.Amortizations.MaturityDates.Periodicity,
                transaction.Amortizations.MaturityDates.Prepaid,
                transaction.Amortizations.MaturityDates.EndOfMonth,
                transaction.Setup.Deferment,
                calendar,
                initialsPeriod);
            // The counts are simply the lengths of the generated interest and amortization period
            // lists.
            transaction.Interests.MaturityDates.NumberOfPayments = periods.Count;
            transaction.Amortizations.MaturityDates.NumberOfPayments = amortizationsPeriods.Count;
            
            // For a carry-forward version, the carry-forward payment is the part of the current
            // amount not covered by the previous version's last amortization. For example, 30000
            // against a last amortization of 25000 gives 5000.
            if (BaseTransactionDIValidator.IsCarryForward(transaction))
            {
                var lastAmortization = GetLastAmortization(transaction.PrevVersion);
                transaction.Setup.CarryForwardPayment = transaction.Properties.TrnAmount - lastAmortization;
            }
            if (BaseTransactionDIValidator.IsEarlyRedemption(transaction))
            {
                // A zero-amount early redemption collapses the term to a single day by setting the
                // end date equal to the start date.
                if (transaction.Properties.TrnAmount == 0)
                {
                    transaction.Properties.EndDate = transaction.Properties.StartDate;
                }
            }
        }

        /// <summary>
        /// Computes the earliest and latest dates on which a new version may start, and clamps
        /// defaultDate into that range. minValidDate carries the validation message that explains
        /// whichever bound won.
        /// </summary>
        internal static DateTime GetValidApplicationDate(TTrn prevTrn, DateTime defaultDate, out (DateTime, string) minValidDate, out DateTime maxValidDate)
        {
            if (prevTrn == null)
            {
                throw new ArgumentNullException(nameof(prevTrn));
            }
            // The lower bound starts at the day after the previous start date. It is raised to the
            // day after the last initial payment when that date is later.
            minValidDate = (prevTrn.Properties.StartDate.AddDays(1), SR.TransactionWasEntirelyRedeemed);
            var lastPaymentDate = prevTrn.IsWithoutInitials()
        ? prevTrn.Properties.StartDate.AddDays(1)
                : prevTrn.Setup.Payments.OrderBy(x => x.PayDate).Last().PayDate.AddDays(1);
            minValidDate = minValidDate.Item1 > lastPaymentDate ? minValidDate : (lastPaymentDate, SR.TransactionWasEntirelyRedeemed);
            var cashFlows = prevTrn.CashFlows;
            // If any cash flow is already actual, the new version must start after the latest
            // actual value date. The message then switches to the one about the last maturity
            // being actual.
            if (cashFlows.Any(x => x.Status == CashFlowStatus.Actual))
            {
                var lastMaturitySettledDate = cashFlows.ToList().OrderBy(x => x.ValueDate)
                    .Last(x => x.Status == CashFlowStatus.Actual).ValueDate.AddDays(1);
                minValidDate = minValidDate.Item1 > lastMaturitySettledDate
                    ? minValidDate
        : (lastMaturitySettledDate, SR.ErrorRenegotiationLastMaturityIsActual);
            }
            // The upper bound is the latest theoretical date among schedule items that still
            // amortize. This requires at least one such item, because Max throws on an empty
            // sequence.
            maxValidDate = prevTrn.Schedule.Where(x => x.Amortization > 0).Max(x => x.TheorDate);
            // When amortization is paid in arrears, the last amortization date itself is excluded,
            // so the bound moves back one day. When amortization is prepaid, that date stays
            // valid.
            if (!prevTrn.Amortizations.MaturityDates.Prepaid)
            {
                maxValidDate = maxValidDate.AddDays(-1);
            }
            // An empty window means nothing is left to renegotiate. The exception carries the
            // message of whichever lower-bound rule applied.
            if (minValidDate.Item1 > maxValidDate)
            {
                throw new ValidationException(minValidDate.Item2);
            }
            // The default date is clamped into [min, max]. For example, a default of Jan 5 with
            // min Jan 10 gives Jan 10, and a default past max gives max.
            var result = defaultDate > minValidDate.Item1 ? defaultDate : minValidDate.Item1;
            if (result > maxValidDate)
            {
                result = maxValidDate;
            }
            return result;
        }


        /// <summary>
        /// Calculates transaction amount which used for change currency/participants action
        /// </summary>
        /// <param name="applicationDate"></param>
        /// <param name="scheduleItems"></param>
        /// <param name="prepaidAmortization"></param>
        /// <returns></returns>
        protected decimal CalculateTrnAmount(DateTime applicationDate, ISet<TSchedule> scheduleItems, bool prepaidAmortization = false)
        {
            // Returns the principal outstanding at the first maturity after the application date,
            // or on or after it when amortization is prepaid. First throws if no schedule item
            // qualifies.
            return scheduleItems.OrderBy(x => x.MaturityDate).First(x =>
                prepaidAmortization ? x.MaturityDate >= applicationDate : x.MaturityDate > applicationDate).Principal;
        }

        /// <summary>
        /// Returns first payment date
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="maxDate"></param>
        /// <returns></returns>
        protected DateTime GetValidFirstPaymentDate(DateTime startDate, DateTime maxDate)
        {
            // Returns maxDate only when the start date plus one month reaches or passes it. For
            // example, a start on Mar 15 with an end on Apr 10 gives Apr 10, while an end on Jun
            // 30 gives default(DateTime).
            return startDate.AddMonths(1) >= maxDate ? maxDate : default;
        }

        /// <summary>
        /// Prepares a clone of the previous version for a change-on-date renegotiation that starts
        /// from today, carrying over the previous interest terms as regulated interests.
        /// </summary>
        protected override void InitForChangeOnDate(TTrn prevTrn, TTrn clonedTrn)
        {
            if (prevTrn == null)
            {
                throw new ArgumentNullException(nameof(prevTrn));
            }
            if (clonedTrn == null)
            {
                throw new ArgumentNullException(nameof(clonedTrn));
            }

            var cashFlows = prevTrn.CashFlows;
            // A transaction with no cash flows passes this check. Only one whose cash flows are
            // all actual, which means fully settled, is rejected.
            if (cashFlows.Count > 0)
            {
                if (cashFlows.All(x => x.Status == CashFlowStatus.Actual))
                {
                    throw new ValidationException("Transaction is not available for Change on Date action.");
                }
            }

            clonedTrn.RenegotiationType = RenegotiationType.ChangeOnDate;
            // PrevVersion must be assigned before InitTransactionWithRegulatedInterests, because
            // that method reads the previous version's schedule, accounts and dates through it.
            clonedTrn.PrevVersion = prevTrn;
            clonedTrn.Properties.StartDate = DateTime.UtcNow;
            // The previous interest rates are mapped into the regulated interest rates, and the
            // calculation basis and mode are copied next to them, so accrual up to the change date
            // follows the old terms.
            IocContainer.Get<IMapperHelper>().GlobalMapper.Map(prevTrn.Interests.Rates, clonedTrn.RegulatedInterests.Rates);
            clonedTrn.RegulatedInterests.CalcBasis = prevTrn.Interests.MaturityDates.CalcBasis;
            clonedTrn.RegulatedInterests.CalculationMode = prevTrn.Interests.CalculationMode;
            // This call can move StartDate to a valid application date. TrnDate is therefore read
            // from StartDate only after it returns.
            InitTransactionWithRegulatedInterests(clonedTrn);
            var startDate = clonedTrn.Properties.StartDate;
            clonedTrn.Properties.TrnDate = startDate;
            // Resetting FictitiousLength and the first dates leaves the new schedule parameters to
            // be entered again. The first dates are pre-filled only when the remaining term is
            // shorter than a month.
            clonedTrn.Amortizations.FictitiousLength = 0;
            clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(startDate, prevTrn.Properties.EndDate);
            clonedTrn.Amortizations.MaturityDates.FirstDate = GetValidFirstPaymentDate(startDate, prevTrn.Properties.EndDate);
            // ToList takes a snapshot so that items can be removed from the live collection while
            // iterating over it. Each item's CashFlow link is cleared before removal, so no old
            // cash flow stays attached.
            clonedTrn.Fees.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Fees.Remove(x);
            });
            clonedTrn.Penalties.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Penalties.Remove(x);
            });
        }

        /// <summary>
        /// Prepares a clone for early redemption. It follows the change-on-date steps and, in
        /// addition, sets the redemption currency and fills the redemption and penalty accounts.
        /// </summary>
        protected override void InitForEarlyRedemption(TTrn originalTrn, TTrn clonedTrn)
        {
            if (originalTrn == null)
            {
                throw new ArgumentNullException(nameof(originalTrn));
            }
            if (clonedTrn == null)
            {
                throw new ArgumentNullException(nameof(clonedTrn));
            }

            var cashFlows = originalTrn.CashFlows;
            if (cashFlows.Count > 0)
            {
                if (cashFlows.All(x => x.Status == CashFlowStatus.Actual))
                {
                    throw new ValidationException("Transaction is not available for Early Redemption action.");
                }
            }

            clonedTrn.PrevVersion = originalTrn;
            clonedTrn.RenegotiationType = RenegotiationType.EarlyRedemption;
            clonedTrn.Properties.StartDate = DateTime.UtcNow;
            IocContainer.Get<IMapperHelper>().GlobalMapper.Map(originalTrn.Interests.Rates, clonedTrn.RegulatedInterests.Rates);
            clonedTrn.RegulatedInterests.CalcBasis = originalTrn.Interests.MaturityDates.CalcBasis;
            clonedTrn.RegulatedInterests.CalculationMode = originalTrn.Interests.CalculationMode;
            InitTransactionWithRegulatedInterests(clonedTrn);
            var startDate = clonedTrn.Properties.StartDate;
            clonedTrn.Properties.TrnDate = startDate;
            // Redemption is booked in the original transaction currency.
            clonedTrn.Setup.RedemptionCcy = originalTrn.Properties.TrnCcy;
            clonedTrn.Amortizations.FictitiousLength = 0;
            clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(startDate, originalTrn.Properties.EndDate);
            clonedTrn.Amortizations.MaturityDates.FirstDate = GetValidFirstPaymentDate(startDate, originalTrn.Properties.EndDate);
            // Each redemption and penalty account, whether bank, company interco or counterparty
            // interco, falls back to the matching amortization account when the original has none
            // set. This keeps the redemption and penalty flows from lacking an account.
            clonedTrn.Accounts.BankAccounts.Redemption = originalTrn.Accounts.BankAccounts.Redemption ?? originalTrn.Accounts.BankAccounts.Amortization;
            clonedTrn.Accounts.BankAccounts.Penalty = originalTrn.Accounts.BankAccounts.Penalty ?? originalTrn.Accounts.BankAccounts.Amortization;
            clonedTrn.Accounts.IntercoAccountsCmp.Redemption = originalTrn.Accounts.IntercoAccountsCmp.Redemption ?? originalTrn.Accounts.IntercoAccountsCmp.Amortization;
            clonedTrn.Accounts.IntercoAccountsCmp.Penalty = originalTrn.Accounts.IntercoAccountsCmp.Penalty ?? originalTrn.Accounts.IntercoAccountsCmp.Amortization;
            clonedTrn.Accounts.IntercoAccountsCntrp.Redemption = originalTrn.Accounts.IntercoAccountsCntrp.Redemption ?? originalTrn.Accounts.IntercoAccountsCntrp.Amortization;
            clonedTrn.Accounts.IntercoAccountsCntrp.Penalty = originalTrn.Accounts.IntercoAccountsCntrp.Penalty ?? originalTrn.Accounts.IntercoAccountsCntrp.Amortization;

            clonedTrn.Fees.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Fees.Remove(x);
            });
            clonedTrn.Penalties.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Penalties.Remove(x);
            });
        }
        /// <summary>
        /// Prepares a clone that rolls the last unsettled amortization forward into a new
        /// one-period transaction.
        /// </summary>
        protected override void InitForCarryForward(TTrn originalTrn, TTrn clonedTrn)
        {
            if (originalTrn == null)
            {
                throw new ArgumentNullException(nameof(originalTrn));
            }
            if (clonedTrn == null)
            {
                throw new ArgumentNullException(nameof(clonedTrn));
            }

            var cashFlows = originalTrn.CashFlows;
            if (cashFlows.Count > 0)
            {
                if (cashFlows.All(x => x.Status == CashFlowStatus.Actual))
                {
                    throw new ValidationException("Transaction is not available for Carry Forward action. It's already Settled.");
                }
            }


            // The last schedule item with a positive amortization defines the carried amount and
            // date. Last throws if the schedule has no amortizing item.
            var lastAmortizationSchedule = originalTrn.Schedule.OrderBy(x => x.MaturityDate)
                .Last(x => x.Amortization > 0);
            var lastAmortizationFlow = GetTransactionFlow(lastAmortizationSchedule, ScheduleFlowType.Amortization);
            // If the last amortization has already been settled as an actual cash flow, there is
            // nothing left to carry forward.
            if (lastAmortizationFlow?.Status == CashFlowStatus.Actual)
            {
                throw new ValidationException("Amortization maturity is actual, Carry Forward action is not possible.");
            }
            var lastAmortization = lastAmortizationSchedule.Amortization;
            var lastAmortizationDate = lastAmortizationSchedule.MaturityDate;

            clonedTrn.RenegotiationType = RenegotiationType.CarryForward;
            clonedTrn.PrevVersion = originalTrn;
            clonedTrn.Properties.StartDate = lastAmortizationDate;
            clonedTrn.Properties.TrnDate = lastAmortizationDate;
            // The new term spans exactly one amortization period from the carried date. For
            // example, 25000 due on Dec 31 with a 3-month periodicity gives a version from Dec 31
            // to Mar 31 with a TrnAmount of 25000.
            clonedTrn.Properties.EndDate = lastAmortizationDate.AddMonths(originalTrn.Amortizations.MaturityDates.Periodicity.GetMonthsInPeriod());
            clonedTrn.Properties.TrnAmount = lastAmortization;
            // The carry-forward payment is reset here. CalcNumberOfPayments later derives it from
            // the amount and the previous version's last amortization.
            clonedTrn.Setup.CarryForwardPayment = 0;
            clonedTrn.Amortizations.FictitiousLength = 0;
            clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(lastAmortizationDate, clonedTrn.Properties.EndDate);
            clonedTrn.Amortizations.MaturityDates.FirstDate = GetValidFirstPaymentDate(lastAmortizationDate, clonedTrn.Properties.EndDate);

            var finLine = clonedTrn.FinancialLine;
            // The financial line is dropped when the new start date falls outside its validity
            // window. When the clone has no financial line, both lifted comparisons are false and
            // nothing changes.
            if (lastAmortizationDate < finLine?.FinancialLine.ValidityFrom || finLine?.FinancialLine.ValidityTo < lastAmortizationDate)
                clonedTrn.FinancialLine = null;

            clonedTrn.Fees.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Fees.Remove(x);
            });
            clonedTrn.Penalties.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Penalties.Remove(x);
            });
        }

        /// <summary>
        /// Prepares a clone for a participant change. Unlike the other renegotiations, it keeps the
        /// existing schedule parameters and re-derives them from the previous schedule.
        /// </summary>
        protected override void InitForChangeParticipants(TTrn prevTrn, TTrn clonedTrn)
        {
            if (prevTrn == null)
            {
                throw new ArgumentNullException(nameof(prevTrn));
            }
            if (clonedTrn == null)
            {
                throw new ArgumentNullException(nameof(clonedTrn));
            }

            var cashFlows = prevTrn.CashFlows;
            if (cashFlows.Count > 0)
            {
                if (cashFlows.All(x => x.Status == CashFlowStatus.Actual))
                {
                    throw new ValidationException("Transaction is not available for Change Participants action. It's already Settled.");
                }
            }

            clonedTrn.RenegotiationType = RenegotiationType.ChangeParticipants;
            clonedTrn.PrevVersion = prevTrn;
            clonedTrn.Properties.StartDate = DateTime.UtcNow;
            IocContainer.Get<IMapperHelper>().GlobalMapper.Map(prevTrn.Interests.Rates, clonedTrn.RegulatedInterests.Rates);
            // RecalcForChangeParticipants clamps the start date and sets the amount and first
            // dates. TrnDate is copied from the final StartDate afterwards.
            RecalcForChangeParticipants(clonedTrn);
            clonedTrn.Properties.TrnDate = clonedTrn.Properties.StartDate;
            clonedTrn.Fees.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Fees.Remove(x);
            });
            clonedTrn.Penalties.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Penalties.Remove(x);
            });
        }
        /// <summary>
        /// Prepares a clone for a currency change. The outstanding principal in the old currency is
        /// captured in Setup.PrevCcyAmount by InitTransactionWithRegulatedInterests.
        /// </summary>
        protected override void InitForChangeCurrency(TTrn prevTrn, TTrn clonedTrn)
        {
            if (prevTrn == null)
            {
                throw new ArgumentNullException(nameof(prevTrn));
            }
            if (clonedTrn == null)
            {
                throw new ArgumentNullException(nameof(clonedTrn));
            }

            var cashFlows = prevTrn.CashFlows;
            if (cashFlows.Count > 0)
            {
                if (cashFlows.All(x => x.Status == CashFlowStatus.Actual))
                {
                    throw new ValidationException("Transaction is not available for Change Currency action.");
                }
            }

            clonedTrn.PrevVersion = prevTrn;
            clonedTrn.RenegotiationType = RenegotiationType.ChangeCurrency;
            clonedTrn.Properties.StartDate = DateTime.UtcNow;
            IocContainer.Get<IMapperHelper>().GlobalMapper.Map(prevTrn.Interests.Rates, clonedTrn.RegulatedInterests.Rates);
            clonedTrn.RegulatedInterests.CalcBasis = prevTrn.Interests.MaturityDates.CalcBasis;
            clonedTrn.RegulatedInterests.CalculationMode = prevTrn.Interests.CalculationMode;
            InitTransactionWithRegulatedInterests(clonedTrn);
            var startDate = clonedTrn.Properties.StartDate;
            clonedTrn.Properties.TrnDate = startDate;
            clonedTrn.Amortizations.FictitiousLength = 0;
            clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(startDate, prevTrn.Properties.EndDate);
            clonedTrn.Amortizations.MaturityDates.FirstDate = GetValidFirstPaymentDate(startDate, prevTrn.Properties.EndDate);
            clonedTrn.Fees.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Fees.Remove(x);
            });
            clonedTrn.Penalties.ToList().ForEach(x =>
            {
                x.CashFlow = null;
                clonedTrn.Penalties.Remove(x);
            });
        }
        /// <summary>
        /// Recalculates transaction according to new participants
        /// </summary>
        /// <param name="nextVersion"></param>
        public override void RecalcForChangeParticipants(TTrn nextVersion)
        {
            // The next version must already have PrevVersion set, because every value below is
            // derived from the previous version's schedule.
            if (nextVersion == null)
            {
                throw new ArgumentNullException(nameof(nextVersion));
            }
            var prevVersion = nextVersion.PrevVersion;
            // The out bounds are discarded here, because only the clamped start date is needed. An
            // invalid window still throws inside GetValidApplicationDate.
            nextVersion.Properties.StartDate = GetValidApplicationDate(prevVersion, nextVersion.Properties.StartDate, out _, out _);
            var applicationTheorDate = nextVersion.Properties.StartDate;
            var scheduleItems = prevVersion.Schedule.OrderBy(x => x.MaturityDate).ToList();
            // The first item that still carries amortization or interest is the first one after
            // the application date, or on it when that leg is prepaid. Theoretical dates are
            // compared here, while CalculateTrnAmount compares maturity dates.
            var firstAmortization = scheduleItems.First(x =>
                prevVersion.Amortizations.MaturityDates.Prepaid
                    ? x.TheorDate >= applicationTheorDate
                    : x.TheorDate > applicationTheorDate);
            var firstInterest = scheduleItems.First(x =>
                prevVersion.Interests.MaturityDates.Prepaid
                    ? x.TheorDate >= applicationTheorDate
                    : x.TheorDate > applicationTheorDate);
            // The new amount is the principal outstanding at the first remaining amortization
            // item, so participants take over only what is still owed.
            nextVersion.Properties.TrnAmount = firstAmortization.Principal;
            nextVersion.Amortizations.MaturityDates.FirstDate = firstAmortization.TheorDate;
            // The remaining amortization count includes only items with positive amortization from
            // the first remaining date on. FictitiousLength is set to the same count, so the
            // annuity is spread over the real remaining payments.
            nextVersion.Amortizations.MaturityDates.NumberOfPayments = scheduleItems.Count(x => x.Amortization > 0 && x.TheorDate >= firstAmortization.TheorDate);
            nextVersion.Amortizations.FictitiousLength = nextVersion.Amortizations.MaturityDates.NumberOfPayments;
            nextVersion.Interests.MaturityDates.FirstDate = firstInterest.TheorDate;
            // Interest payments count items with non-zero interest, so negative interest amounts
            // are included too.
            nextVersion.Interests.MaturityDates.NumberOfPayments = scheduleItems.Count(x => x.Interest != 0 && x.TheorDate >= firstInterest.TheorDate);
        }
        /// <summary>
        /// Init transaction with regulated interests
        /// </summary>
        public override void InitTransactionWithRegulatedInterests(TTrn nextVersion, bool? isAmount = null, BaseCalendar calendar = null)
        {
            if (nextVersion == null)
            {
                throw new ArgumentNullException(nameof(nextVersion));
            }
            var prevVersion = nextVersion.PrevVersion;
            // When no calendar is supplied, it comes from the branch of the interest bank account,
            // taken from the new version or else from the previous one. The account is unproxied
            // so that its Branch can be read from the concrete Account.
            if (calendar == null)
            {
                //interests rateCalcCalendar has higher priority
                var interestAccount = nextVersion.Accounts.BankAccounts.Interest ?? prevVersion.Accounts.BankAccounts.Interest;
                var account = IocContainer.Get<ISessionHelper>().Unproxy(interestAccount?.Master) as Account;
                calendar = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(
                    account?.Branch, (Bank)null);
            }
            // The bounds are kept, because the loop below checks the deferred application date
            // against them, not only the raw date.
            var applicationDate = GetValidApplicationDate(prevVersion, nextVersion.Properties.StartDate,
                out (DateTime, string) minValidDate, out var maxValidDate);
            DateTime deferredApplicationDate;
            // The loop steps the application date back one day at a time until its deferred date
            // no longer passes maxValidDate. For example, if the 30th defers beyond max, the 29th
            // is tried next. The loop stops once the date falls below the lower bound.
            do
            {
                deferredApplicationDate = TrnCalculationHelper.ApplyDeferment(calendar, applicationDate,
                    nextVersion.Setup.Deferment, prevVersion.Properties.StartDate);
                if (deferredApplicationDate > maxValidDate)
                {
                    // When min equals max there is no earlier day to try, so the loop fails at
                    // once with the bound's message.
                    if (minValidDate.Item1 == maxValidDate)
                    {
                        throw new ValidationException(minValidDate.Item2);
                    }
                    applicationDate = applicationDate.AddDays(-1);
                    // In a do-while loop, continue jumps to the while condition, so the loop ends
                    // as soon as the decremented date drops below minValidDate.
                    continue;
                    
                }

                break;
            } while (applicationDate >= minValidDate.Item1);

            // Reaching this point below the lower bound means no day in the window defers into
            // range.
            if (applicationDate < minValidDate.Item1)
            {
                throw new ValidationException(minValidDate.Item2);
            }
            nextVersion.Properties.StartDate = applicationDate;
            // The amount is looked up at the deferred date, using the previous version's prepaid
            // flag for amortization.
            var prepaid = prevVersion.Amortizations.MaturityDates.Prepaid;
            if (nextVersion.IsEarlyRedemption())
            {
                // For early redemption the outstanding principal becomes the redemption amount and
                // the new version carries no principal. A zero TrnAmount is what later makes
                // CalcNumberOfPayments collapse the end date.
                nextVersion.Setup.RedemptionAmount = CalculateTrnAmount(deferredApplicationDate, prevVersion.Schedule,prepaid);
                nextVersion.Properties.TrnAmount = 0;
            }
            else if (nextVersion.IsChangeCurrency())
            {
                nextVersion.Setup.PrevCcyAmount =
                    CalculateTrnAmount(deferredApplicationDate, prevVersion.Schedule,prepaid);
                // For a currency change the amount in the old currency is always kept. It is
                // copied to TrnAmount only when the currency has not actually changed, and
                // otherwise TrnAmount is left for conversion elsewhere.
                if (nextVersion.Properties.TrnCcy == prevVersion.Properties.TrnCcy)
                {
                    nextVersion.Properties.TrnAmount = nextVersion.Setup.PrevCcyAmount;
                }
            }
            else
            {
                nextVersion.Properties.TrnAmount =
                    CalculateTrnAmount(deferredApplicationDate, prevVersion.Schedule, prepaid);
            }
            // Regulated interests are initialized only after the start date and amount are final,
            // with the same calendar used above.
            InitRegulatedInterests(nextVersion, isAmount, calendar);
        }

        /// <inheritdoc />
        protected override IList<ScheduleFlowMeta> GetScheduleFlowsMeta(TTrn entity, TSchedule pay)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            if (pay == null)
            {
                throw new ArgumentNullException(nameof(pay));
            }
            // Each schedule item yields up to five groups of flows (initial, amortization,
            // interest, fee, tax). Each group has an optional bank flow and optional company and
            // counterparty interco flows.
            var flows = new List<ScheduleFlowMeta>();

            // Netting applies only to non-regulated interest on an item that also moves principal.
            // The interest is then folded into the principal flows, and no separate interest flow
            // is produced.
            var netFlows = entity.Setup.NetFlows && pay.Interest != 0 && !pay.IsRegulatedInterest &&
                           (pay.Initial > 0 || pay.Amortization > 0);
            ScheduleFlowType type;
            if (pay.Initial > 0)
            {
                // With netting, interest is subtracted from the initial amount. For example, an
                // initial of 100000 with interest of 2000 gives one initial flow of 98000.
                var amount = netFlows ? pay.Initial - pay.Interest : pay.Initial;
                type = ScheduleFlowType.Initial;

                if (entity.Setup.BankAccounts)
                {
                    var bankFlow = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Initial,
                        amount,
                        entity.GeneralInfo.Type.BankFlows.Initial,
                        entity.Setup.BankQPs.Initial,
                        entity.Properties.TrnCcy,
                        pay.PaymentDate, type);
                    flows.Add(bankFlow);
                }

                if (entity.Setup.IntercoAccounts)
                {
                    // The interco flows mirror the bank flow. When the bank initial flow is a
                    // credit, the company side gets the credit interco flow and the counterparty
                    // side the debit one; otherwise the two are swapped.
                    var flow = entity.GeneralInfo.Type.BankFlows.Initial.Flw.FlowSubcategory.Direction == TrxDirection.Credit
                        ? (entity.GeneralInfo.Type.IntercoFlows.InitialCredit,
                            entity.GeneralInfo.Type.IntercoFlows.InitialDebit)
                        : (entity.GeneralInfo.Type.IntercoFlows.InitialDebit,
                            entity.GeneralInfo.Type.IntercoFlows.InitialCredit);

                    var cmpAccount = entity.Accounts.IntercoAccountsCmp.Initial;
                    var cntrpAccount = entity.Accounts.IntercoAccountsCntrp.Initial;
                    // Without an interco chart, IntercoFlowsType decides whether the company side,
                    // the counterparty side or both get a flow. With a chart, the chart lookup
                    // builds both sides.
                    if (!entity.Setup.IntercoChart)
                    {
                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Company)
                        {
                            var cmpIntercoFlow = GetScheduleFlowMeta(cmpAccount,
                                amount,
                                flow.Item1,
                                entity.Setup.IntercoCmpQPs.Initial,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cmpIntercoFlow);
                        }

                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                        {
                            var cntrpIntercoFlow = GetScheduleFlowMeta(cntrpAccount,
                                amount,
                                flow.Item2,
                                entity.Setup.IntercoCntrpQPs.Initial,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cntrpIntercoFlow);
                        }
                    }
                    else
                    {
                        var intercoFlows = GetIntercoFlowsDataFromChart(amount,
                            entity.Properties.TrnCcy, entity.Participants.Company.Id, entity.Participants.Counterparty.Id,
                            cmpAccount, cntrpAccount,
                            entity.Setup.IntercoCmpQPs.Initial, entity.Setup.IntercoCntrpQPs.Initial,
                            pay.PaymentDate, flow, type);
                        flows.AddRange(intercoFlows);
                    }
                }
            }

            if (pay.Amortization > 0)
            {
                // With netting, interest is added to the amortization amount. For example, 10000
                // of amortization with 300 of interest gives one flow of 10300.
                var amount = netFlows ? pay.Amortization + pay.Interest : pay.Amortization;
                // Early-redemption items use the redemption account, quotation place and flow type
                // in place of the amortization ones. InitForEarlyRedemption fills those accounts
                // from the amortization accounts when they are missing.
                var account = pay.IsEarlyRedemption
                    ? entity.Accounts.BankAccounts.Redemption
                    : entity.Accounts.BankAccounts.Amortization;
                var quotationPlace = pay.IsEarlyRedemption
                    ? entity.Setup.BankQPs.Redemption
                    : entity.Setup.BankQPs.Amortization;
                var bankFlow = pay.IsEarlyRedemption
                    ? entity.GeneralInfo.Type.BankFlows.Redemption
                    : entity.GeneralInfo.Type.BankFlows.Amortization;

                type = ScheduleFlowType.Amortization;
                if (entity.Setup.BankAccounts)
                {
                    var amortizationFlow = GetScheduleFlowMeta(account,
                        amount,
                        bankFlow,
                        quotationPlace,
                        entity.Properties.TrnCcy,
                        pay.PaymentDate, type);
                    flows.Add(amortizationFlow);
                }

                if (entity.Setup.IntercoAccounts)
                {
                    // The interco pair follows the direction of the chosen bank flow, so
                    // redemption and amortization can mirror different directions.
                    var creditFlowIsCredit = bankFlow.Flw.FlowSubcategory.Direction == TrxDirection.Credit;
                    var creditIntercoFlow = pay.IsEarlyRedemption
                        ? entity.GeneralInfo.Type.IntercoFlows.RedemptionCredit
                        : entity.GeneralInfo.Type.IntercoFlows.AmortizationCredit;
                    var debitIntercoFlow = pay.IsEarlyRedemption
                        ? entity.GeneralInfo.Type.IntercoFlows.RedemptionDebit
                        : entity.GeneralInfo.Type.IntercoFlows.AmortizationDebit;
                    var flow = creditFlowIsCredit
                        ? (creditIntercoFlow, debitIntercoFlow)
                        : (debitIntercoFlow, creditIntercoFlow);

                    var cmpAccount = pay.IsEarlyRedemption
                        ? entity.Accounts.IntercoAccountsCmp.Redemption
                        : entity.Accounts.IntercoAccountsCmp.Amortization;
                    var cntrpAccount = pay.IsEarlyRedemption
                        ? entity.Accounts.IntercoAccountsCntrp.Redemption
                        : entity.Accounts.IntercoAccountsCntrp.Amortization;
                    var cmpQP = pay.IsEarlyRedemption
                        ? entity.Setup.IntercoCmpQPs.Redemption
                        : entity.Setup.IntercoCmpQPs.Amortization;
                    var cntrpQP = pay.IsEarlyRedemption
                        ? entity.Setup.IntercoCntrpQPs.Redemption
                        : entity.Setup.IntercoCntrpQPs.Amortization;

                    if (!entity.Setup.IntercoChart)
                    {
                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Company)
                        {
                            var cmpIntercoFlow = GetScheduleFlowMeta(cmpAccount,
                                amount,
                                flow.Item1,
                                cmpQP,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cmpIntercoFlow);
                        }

                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                        {
                            var cntrpIntercoFlow = GetScheduleFlowMeta(cntrpAccount,
                                amount,
                                flow.Item2,
                                cntrpQP,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cntrpIntercoFlow);
                        }
                    }
                    else
                    {
                        var intercoFlows = GetIntercoFlowsDataFromChart(amount,
                            entity.Properties.TrnCcy, entity.Participants.Company.Id, entity.Participants.Counterparty.Id,
                            cmpAccount, cntrpAccount, cmpQP, cntrpQP,
                            pay.PaymentDate, flow, type);
                        flows.AddRange(intercoFlows);
                    }
                }
            }

            //interest
            if (!netFlows && pay.Interest != 0)
            {
                // The sign of the interest chooses the flow type, and the flow carries the
                // absolute value.
                var amount = Math.Abs(pay.Interest);
                // A debit interest flow is used for positive interest under financing, or for
                // negative interest otherwise. For example, with IsFinancing false and an interest
                // of −50, a debit flow of 50 results.
                var isForward = (IsFinancing() && pay.Interest > 0) || (!IsFinancing() && pay.Interest < 0);
                var bankFlow = isForward
                    ? entity.GeneralInfo.Type.BankFlows.InterestsDebit
                    : entity.GeneralInfo.Type.BankFlows.InterestsCredit;

                type = ScheduleFlowType.Interest;
                if (entity.Setup.BankAccounts)
                {
                    var amortizationFlow = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Interest,
                        amount,
                        bankFlow,
                        entity.Setup.BankQPs.Interest,
                        entity.Properties.TrnCcy,
                        pay.PaymentDate, type);
                    flows.Add(amortizationFlow);
                }

                if (entity.Setup.IntercoAccounts)
                {
                    // The interest interco pair mirrors the direction of whichever bank interest
                    // flow was chosen above.
                    var flow = bankFlow.Flw.FlowSubcategory.Direction == TrxDirection.Credit
                        ? (entity.GeneralInfo.Type.IntercoFlows.InterestsCredit,
                            entity.GeneralInfo.Type.IntercoFlows.InterestsDebit)
                        : (entity.GeneralInfo.Type.IntercoFlows.InterestsDebit,
                            entity.GeneralInfo.Type.IntercoFlows.InterestsCredit);

                    var cmpAccount = entity.Accounts.IntercoAccountsCmp.Interest;
                    var cntrpAccount = entity.Accounts.IntercoAccountsCntrp.Interest;

                    if (!entity.Setup.IntercoChart)
                    {
                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Company)
                        {
                            var cmpIntercoFlow = GetScheduleFlowMeta(cmpAccount,
                                amount,
                                flow.Item1,
                                entity.Setup.IntercoCmpQPs.Interest,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cmpIntercoFlow);
                        }

                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                        {
                            var cntrpIntercoFlow = GetScheduleFlowMeta(cntrpAccount,
                                amount,
                                flow.Item2,
                                entity.Setup.IntercoCntrpQPs.Interest,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cntrpIntercoFlow);
                        }
                    }
                    else
                    {
                        var intercoFlows = GetIntercoFlowsDataFromChart(amount,
                            entity.Properties.TrnCcy, entity.Participants.Company.Id, entity.Participants.Counterparty.Id,
                            cmpAccount, cntrpAccount,
                            entity.Setup.IntercoCmpQPs.Interest, entity.Setup.IntercoCntrpQPs.Interest,
                            pay.PaymentDate, flow, type);
                        flows.AddRange(intercoFlows);
                    }
                }
            }

            //fee
            if (pay.Fees > 0)
            {
                // Only positive fee totals produce flows.
                var amount = Math.Abs(pay.Fees);

                type = ScheduleFlowType.Fee;
                if (entity.Setup.BankAccounts)
                {
                    var feesFlow = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Fee,
                        amount,
                        entity.GeneralInfo.Type.BankFlows.Fee,
                        entity.Setup.BankQPs.Fee,
                        entity.Properties.TrnCcy,
                        pay.PaymentDate, type);
                    flows.Add(feesFlow);
                }

                if (entity.Setup.IntercoAccounts)
                {
                    // Unlike the principal and interest groups, the fee interco pair is fixed:
                    // credit for the company side and debit for the counterparty side, whatever
                    // the bank flow's direction.
                    var flow = (entity.GeneralInfo.Type.IntercoFlows.FeeCredit, entity.GeneralInfo.Type.IntercoFlows.FeeDebit);

                    var cmpAccount = entity.Accounts.IntercoAccountsCmp.Fee;
                    var cntrpAccount = entity.Accounts.IntercoAccountsCntrp.Fee;

                    if (!entity.Setup.IntercoChart)
                    {
                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Company)
                        {
                            var cmpIntercoFlow = GetScheduleFlowMeta(cmpAccount,
                                amount,
                                flow.Item1,
                                entity.Setup.IntercoCmpQPs.Fee,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cmpIntercoFlow);
                        }

                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                        {
                            var cntrpIntercoFlow = GetScheduleFlowMeta(cntrpAccount,
                                amount,
                                flow.Item2,
                                entity.Setup.IntercoCntrpQPs.Fee,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cntrpIntercoFlow);
                        }
                    }
                    else
                    {
                        var intercoFlows = GetIntercoFlowsDataFromChart(amount,
                            entity.Properties.TrnCcy, entity.Participants.Company.Id, entity.Participants.Counterparty.Id,
                            cmpAccount, cntrpAccount,
                            entity.Setup.IntercoCmpQPs.Fee, entity.Setup.IntercoCntrpQPs.Fee,
                            pay.PaymentDate, flow, type);
                        flows.AddRange(intercoFlows);
                    }
                }
            }

            //taxes
            if (pay.Taxes > 0)
            {
                var amount = Math.Abs(pay.Taxes);

                type = ScheduleFlowType.Tax;
                if (entity.Setup.BankAccounts)
                {
                    var taxesFlow = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Tax,
                        amount,
                        entity.GeneralInfo.Type.BankFlows.Tax,
                        entity.Setup.BankQPs.Tax,
                        entity.Properties.TrnCcy,
                        pay.PaymentDate, type);
                    flows.Add(taxesFlow);
                }

                if (entity.Setup.IntercoAccounts)
                {
                    // Taxes use the same fixed credit/debit split as fees. The non-chart branch
                    // passes TaxCredit and TaxDebit directly, which are the same values the tuple
                    // holds.
                    var flow = (entity.GeneralInfo.Type.IntercoFlows.TaxCredit, entity.GeneralInfo.Type.IntercoFlows.TaxDebit);

                    var cmpAccount = entity.Accounts.IntercoAccountsCmp.Tax;
                    var cntrpAccount = entity.Accounts.IntercoAccountsCntrp.Tax;

                    if (!entity.Setup.IntercoChart)
                    {
                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Company)
                        {
                            var cmpIntercoFlow = GetScheduleFlowMeta(cmpAccount,
                                amount,
                                entity.GeneralInfo.Type.IntercoFlows.TaxCredit,
                                entity.Setup.IntercoCmpQPs.Tax,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cmpIntercoFlow);
                        }

                        if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                            entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                        {
                            var cntrpIntercoFlow = GetScheduleFlowMeta(cntrpAccount,
                                amount,
                                entity.GeneralInfo.Type.IntercoFlows.TaxDebit,
                                entity.Setup.IntercoCntrpQPs.Tax,
                                entity.Properties.TrnCcy,
                                pay.PaymentDate, type, true);
                            flows.Add(cntrpIntercoFlow);
                        }
                    }
                    else
                    {
                        var intercoFlows = GetIntercoFlowsDataFromChart(amount,
                            entity.Properties.TrnCcy, entity.Participants.Company.Id, entity.Participants.Counterparty.Id,
                            cmpAccount, cntrpAccount,
                            entity.Setup.IntercoCmpQPs.Tax, entity.Setup.IntercoCntrpQPs.Tax,
                            pay.PaymentDate, flow, type);
                        flows.AddRange(intercoFlows);
                    }
                }
            }
            return flows;
        }



        /// <inheritdoc />
        protected override IList<OtherFlowMeta> GetPenaltyFlowsMeta(PenaltyBase<TTrn> penalty, TTrn trn)
        {
            if (penalty == null)
            {
                throw new ArgumentNullException(nameof(penalty));
            }
            if (trn == null)
            {
                throw new ArgumentNullException(nameof(trn));
            }

            // The penalty amount stays 0 for any calculation basis not listed in the switch.
            var amount = 0m;
            var flows = new List<OtherFlowMeta>();

            //calc amount
            switch (penalty.CalcBasis)
            {
                case RedemptionCalculationBasis.Amount:
                    amount = penalty.Amount;
                    break;
                case RedemptionCalculationBasis.PercentOfInitialPrincipal:
                    // The percentage basis uses the previous version's full transaction amount.
                    // For example, 2% of 500000 gives 10000.
                    amount = trn.PrevVersion.Properties.TrnAmount * penalty.Amount / 100;
                    break;
                case RedemptionCalculationBasis.PercentOfRedemption:
                    // This basis uses the redemption amount that
                    // InitTransactionWithRegulatedInterests set for early redemption. For example,
                    // 1% of 200000 gives 2000.
                    amount = trn.Setup.RedemptionAmount * penalty.Amount / 100;
                    break;
            }

            if (trn.Setup.BankAccounts)
            {
                flows.Add(GetPenaltyFlowMeta(penalty, trn.Accounts.BankAccounts.Penalty,
                    trn.GeneralInfo.Type.BankFlows.Penalty,
                    trn.Setup.BankQPs.Penalty, trn.Properties.TrnCcy, amount));
            }

            if (trn.Setup.IntercoAccounts)
            {
                // Penalty interco flows use a fixed credit/debit split, as fees do.
                var flow = (trn.GeneralInfo.Type.IntercoFlows.PenaltyCredit, trn.GeneralInfo.Type.IntercoFlows.PenaltyDebit);

                var cmpAccount = trn.Accounts.IntercoAccountsCmp.Penalty;
                var cntrpAccount = trn.Accounts.IntercoAccountsCntrp.Penalty;

                if (!trn.Setup.IntercoChart)
                {
                    if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                        trn.Setup.IntercoFlowsType == IntercoFlowsType.Company)
                    {
                        flows.Add(GetPenaltyFlowMeta(penalty, cmpAccount,
                            flow.Item1,
                            trn.Setup.IntercoCmpQPs.Penalty, trn.Properties.TrnCcy, amount));
                    }

                    if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Both ||
                        trn.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
                    {
                        flows.Add(GetPenaltyFlowMeta(penalty, cntrpAccount,
                            flow.Item2,
                            trn.Setup.IntercoCntrpQPs.Penalty, trn.Properties.TrnCcy, amount));
                    }
                }
                else
                {
                    // Chart-based penalty flows are built with the Fee flow type. Each result is
                    // then wrapped as OtherFlowMeta with the transaction currency and the penalty
                    // payment date.
                    var intercoFlows = GetIntercoFlowsDataFromChart(amount,
                        trn.Properties.TrnCcy, trn.Participants.Company.Id, trn.Participants.Counterparty.Id,
                        cmpAccount, cntrpAccount,
                        trn.Setup.IntercoCmpQPs.Penalty, trn.Setup.IntercoCntrpQPs.Penalty,
                        penalty.PaymentDate, flow, ScheduleFlowType.Fee);

                    var otherFlows = intercoFlows.Select(x => new OtherFlowMeta(x)
                        { Currency = trn.Properties.TrnCcy, PaymentDate = penalty.PaymentDate });
                    flows.AddRange(otherFlows);
                }
            }
            return flows;
        }

        /// <summary>
        /// Recalculates last schedule item if it's regulated and tranaction was cancelled or renegotiated
        /// </summary>
        /// <param name="prevTrn">Previous transaction version</param>
        /// <param name="pay">Last schedule item</param>
        /// <param name="renegotiationType">Type of renegotiation</param>
        /// <param name="toAdd"></param>
        /// <param name="toUpdate"></param>
        protected override void RecalcLastScheduleBeforeRenegotiation(TTrn prevTrn, TSchedule pay,
            RenegotiationType renegotiationType,
            ref IList<CashFlow> toAdd, ref IList<long> toUpdate)
        {
            if (prevTrn == null)
            {
                throw new ArgumentNullException(nameof(prevTrn));
            }
            // A missing last schedule item is not an error; no cash flows are changed.
            if (pay == null)
            {
                return;
            }

            // The original amounts are saved so that they can be restored after syncing. The
            // schedule item itself therefore comes out of this method unchanged, and only its cash
            // flows reflect the reset.
            var amortization = pay.Amortization;
            var interests = pay.Interest;
            var fees = pay.Fees;
            var taxes = pay.Taxes;

            // The return value is ignored. Only the two out flags decide what is zeroed for the
            // cash flow sync.
            DoesScheduleNeedModification(pay, renegotiationType, out var resetInterests, out var resetAmortization);
            if (resetInterests)
            {
                pay.Interest = 0;
            }
            if (resetAmortization)
            {
                pay.Amortization = 0;
            }
            // Fees and taxes are recalculated from the possibly zeroed interest and amortization.
            // Tax entries flagged false count as fees and those flagged true as taxes, so a reset
            // amortization also drops any fee or tax charged on it.
            pay.Fees = DITransactionRepositoryHlp.CalcTermTransactionTaxes(prevTrn.Properties.TrnAmount, pay.Principal,
                pay.Interest,
                pay.Amortization, prevTrn.Taxes.Where(x => !x.Tax).ToList(), pay.Ccy.DecimalsNumber, pay.IsInterest, pay.Amortization != 0);
            pay.Taxes = DITransactionRepositoryHlp.CalcTermTransactionTaxes(prevTrn.Properties.TrnAmount, pay.Principal,
                pay.Interest,
                pay.Amortization, prevTrn.Taxes.Where(x => x.Tax).ToList(), pay.Ccy.DecimalsNumber, pay.IsInterest, pay.Amortization != 0);
            // Cash flows are synced while the temporary values are in place. New flows are
            // appended to toAdd and changed flow ids to toUpdate.
            SyncCashFlowsFromSchedule(prevTrn, new[] { pay }, ref toAdd, ref toUpdate);
            pay.Amortization = amortization;
            pay.Interest = interests;
            pay.Fees = fees;
            pay.Taxes = taxes;
        }

        /// <summary>
        /// Specifies should schedule item be updated during renegotiation
        /// </summary>
        /// <param name="scheduleItem"></param>
        /// <param name="renegotiationType">Type of renegotiation</param>
        /// <param name="resetInterests">Specifies should interests be reset to 0 (can be postponed for settlement) </param>
        /// <param name="resetAmortization">Specifies should amortization be reset to 0 (can be postponed for settlement)</param>
        /// <returns></returns>
        public override bool DoesScheduleNeedModification(TSchedule scheduleItem, RenegotiationType renegotiationType, out bool resetInterests, out bool resetAmortization)
        {
            if (scheduleItem == null)
            {
                throw new ArgumentNullException(nameof(scheduleItem));
            }
            // The schedule item's own transaction stands for the previous version whose settings
            // decide the reset.
            var prevVersion = scheduleItem.Transaction;
            // Prepaid interest for a period that a renegotiation cuts short is reset under
            // change-on-date, early redemption, carry-forward and change-currency. A participant
            // change never resets it.
            resetInterests = prevVersion.Interests.MaturityDates.Prepaid &&
                             (renegotiationType == RenegotiationType.ChangeOnDate ||
                              renegotiationType == RenegotiationType.EarlyRedemption ||
                              renegotiationType == RenegotiationType.CarryForward ||
                              renegotiationType == RenegotiationType.ChangeCurrency);
            var interestIsActual = GetTransactionFlow(scheduleItem, ScheduleFlowType.Interest)?.Status ==
                                   CashFlowStatus.Actual;
            // Capitalized or global interest that has no actual interest flow also counts for a
            // reset, but only under carry-forward.
            var interestIsSettled = (prevVersion.Interests.IsCapitalized || prevVersion.Interests.IsGlobal) &&
                                    !interestIsActual;
            resetInterests = resetInterests || (renegotiationType == RenegotiationType.CarryForward && interestIsSettled);

            // Carry-forward always resets the amortization, because that amount moves into the new
            // version. The other renegotiations reset it only when amortization is prepaid, and a
            // participant change never does.
            resetAmortization = renegotiationType == RenegotiationType.CarryForward ||
                                (prevVersion.Amortizations.MaturityDates.Prepaid &&
                                 (renegotiationType == RenegotiationType.ChangeOnDate ||
                                  renegotiationType == RenegotiationType.EarlyRedemption ||
                                  renegotiationType == RenegotiationType.ChangeCurrency));
            return resetInterests || resetAmortization;
        }
    }
}
