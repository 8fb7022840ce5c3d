/*
 * Implements the business logic of movable leasing deals on top of the generic transaction base.
 * It marks every deal as financing and syncs fee and penalty cash flows. It computes the first
 * instalment and the regular annuity from the rate, the guaranty and the fictitious length, and
 * prepares renegotiated versions. Renegotiation relies on GetValidApplicationDate to bound the new
 * start date and on DoesScheduleNeedModification to decide what to recompute from the interest
 * flow's status. GetScheduleFlowsMeta turns a schedule item into rent, fee, tax and guaranty flow
 * descriptions, and GetTransactionFlow finds a stored flow again for a schedule item.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.RecEngine;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL.Localization;
using ValidationException = MiroLin.BL.ValidationException;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Specialises the generic transaction base for MovableLeasing, with its own schedule, setup,
    /// tax, fee and penalty types.
    /// </summary>
    public class MovableLeasingBL : DITransactionBL<MovableLeasing, MovableLeasingSchedule, MovableLeasingSetup, MovableLeasingTax, MovableLeasingFee, MovableLeasingPenalty>, IMovableLeasingBL<MovableLeasing, MovableLeasingSchedule>
    {
        /// <summary>
        /// All repositories arrive lazily and go straight to the base; this class keeps no state of
        /// its own.
        /// </summary>
        public MovableLeasingBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo, Lazy<IRepository<Account2Cash, long>> acc2CashRepo,
                                Lazy<IEntityEnumeratorBL> trnEnumBL) : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }

        #region BaseTransactionBL impl

        /// <summary>
        /// Returns true for every movable leasing deal, whatever its setup.
        /// </summary>
        public override bool IsFinancing()
        {
            return true;
        }

        /// <summary>
        /// Supplies the movable leasing statement origin when the base asks for the origin of the
        /// cash flows.
        /// </summary>
        protected override IOriginInstance GetCashFlowOrigin()
        {
            return StatementOriginDI.MovableLeasing;
        }

        /// <summary>
        /// Clears each fee's link to its cash flow before the base deletes the deal's flows, so no
        /// fee is left pointing at a removed flow; a null entity throws before anything changes.
        /// </summary>
        public override void DeleteCashFlowsImpl(MovableLeasing entity)
        {
            if (entity == null) { throw new ArgumentNullException(nameof(entity)); }
            foreach (MovableLeasingFee fee in entity.Fees)
            {
                fee.CashFlow = null;
            }
            base.DeleteCashFlowsImpl(entity);
        }

        /// <summary>
        /// Collects the fee and penalty cash flows that should exist for the deal and returns them,
        /// while the sync helpers fill toUpdate. If the deal type generates flows, every fee and
        /// penalty is synced. Otherwise nothing is synced when the deal neither posts flows nor has
        /// any, and in the remaining case only items inside the post-maturity window take part.
        /// </summary>
        protected override IList<CashFlow> SyncOtherCashFlows(MovableLeasing entity, ref IList<long> toUpdate)
        {
            if (entity == null) { throw new ArgumentNullException(nameof(entity)); }
            IList<CashFlow> allFlows = new List<CashFlow>();
            IEnumerable<MovableLeasingFee> fees = entity.Fees;
            IEnumerable<MovableLeasingPenalty> penalties = entity.Penalties;
            if (!entity.GeneralInfo.Type.GenerateFlows)
            {
                bool flowsExist = entity.CashFlows.Count > 0;
                if (!entity.PostCashFlows && !flowsExist)
                {
                    // pokud nemají existovat, maximálně smazat
                    fees = fees.Where(_ => false);
                    penalties = penalties.Where(_ => false);
                }
                else
                {
                    // Fees are matched on Date and penalties on PaymentDate; both window ends are
                    // inclusive, so an item dated exactly PostMaturityTo still counts.
                    fees = fees.Where(x => x.Date >= entity.PostMaturityFrom && x.Date <= entity.PostMaturityTo);
                    penalties = penalties.Where(x => x.PaymentDate >= entity.PostMaturityFrom && x.PaymentDate <= entity.PostMaturityTo);
                }
            }
            // Fees are synced before penalties, and both append to the same allFlows list, which
            // is the method's result.
            SyncCashFlowsFromFlatFees(entity, fees, ref allFlows, ref toUpdate);
            SyncCashFlowsFromPenalties(entity, penalties, ref allFlows, ref toUpdate);
            return allFlows;
        }

        // vypočítává anuitu a první splátku při prepaid
        public (decimal, decimal) GetFirstRedemptionAndAnnuity(MovableLeasing trn, bool? isRedemption, BaseCalendar calendar)
        {
            // Returns a pair. The first element is the regular annuity less the interest of the
            // first maturity period, scaled by d0/d1 when the first amortization is adjusted. The
            // second element is the regular annuity. Both are clamped at zero.
            if (trn == null) { throw new ArgumentNullException(nameof(trn)); }
            // nejdřív si definujeme datumové intervaly
            DateTime a1 = TrnCalculationHelper.GetDeferredStartDate(calendar, trn.Properties.StartDate, trn.Setup.Deferment, BaseTransactionDIValidator.IsInitialTransaction(trn)); // začátek prvního maturitního období, tGn-1
            var period0 = (tGn0: trn.Properties.StartDate, tGn1: a1); // nulté období vždy od data vzniku do začátku prvního A4 období
            var periodLast = (tGn0: trn.Properties.EndDate, tGn1: TrnCalculationHelper.ApplyDeferment(calendar, trn.Properties.EndDate, trn.Setup.Deferment)); // poslední období vždy od konce A6 období
            DateTime a3 = trn.Interests.MaturityDates.FirstDate; // první maturitní datum, T1
            DateTime amrPeriodEndTheorDate = a3; // teoretické datum konce prvního maturitního období, T1
            // With EndOfMonth set, the first maturity end moves to the last day of its month
            // before the deferment is applied, so the pair (a3, amrPeriodEndDef) can match the
            // theoretical and deferred dates of one period list entry.
            DateTime amrPeriodEndDef = (trn.Interests.MaturityDates.EndOfMonth) ? TrnCalculationHelper.ToLastDayOfMonth(amrPeriodEndTheorDate) : amrPeriodEndTheorDate;
            amrPeriodEndDef = TrnCalculationHelper.ApplyDeferment(calendar, amrPeriodEndDef, trn.Setup.Deferment); // konec prvního maturitního období (defermované)

            decimal calcRate = trn.Amortizations.CalcRate;
            // A zero rate returns (0, 0) at once; this also keeps the annuity formula below from
            // dividing by zero, since 1 − (1 + 0)^−n is 0.
            if (calcRate == 0)
            {
                return (0.00M, 0.00M);
            }
            // The period list uses the deal's start, end, first maturity, periodicity, prepaid,
            // end-of-month and deferment settings; in each entry Item1 is the theoretical date and
            // Item2 the deferred one.
            List<(DateTime, DateTime)> pmrPeriods = TrnCalculationHelper.GetPeriodsDates(trn.Properties.StartDate, trn.Properties.EndDate, trn.Interests.MaturityDates.FirstDate, trn.Interests.MaturityDates.Periodicity, trn.Interests.MaturityDates.Prepaid, trn.Interests.MaturityDates.EndOfMonth, trn.Setup.Deferment, calendar).ToList();
            decimal addInterest;
            { // první úrok za první maturitní období - usek = T0 - T1
                addInterest = 0.00M;
                // Only a period whose theoretical date equals the first maturity date and whose
                // deferred date equals amrPeriodEndDef is used; with no match addInterest stays 0
                // and the full regular annuity goes into the first element.
                int index = pmrPeriods.FindIndex(x => x.Item1 == a3 && x.Item2 == amrPeriodEndDef); // ano, nekontroluju atribut EndOfMonth protože výkonnostně je to totéž, jako kdybych kotroloval 4 možné kombinace dat

                if (index != -1)
                {
                    (DateTime tI, DateTime tIaup) cpi = pmrPeriods[index];
                    (DateTime tn0, DateTime tn1) = (index == 0) ? period0 : pmrPeriods[index - 1]; // předchozí období, ev. je-li první, tak 0

                    // AdjustInterests selects deferred dates for both ends of the interest span,
                    // and theoretical ones otherwise; for the first period the start comes from
                    // period0, that is a1 or the raw start date.
                    DateTime fromPrevMaturity = (trn.Setup.AdjustInterests) ? tn1 : tn0; // počátek úročení
                    DateTime toCurrentMaturity = (trn.Setup.AdjustInterests) ? cpi.tIaup : cpi.tI; // konec úročení

                    // When the first amortization is adjusted, the span ends one full period after
                    // the start date instead; that end goes to month end when EndOfMonth is set
                    // and is deferred only when AdjustInterests is on.
                    if (trn.Amortizations.AdjustFirstAmortization)
                    {
                        toCurrentMaturity = period0.tGn0.AddMonths(TrnCalculationHelper.GetMonthsInPeriod(trn.Interests.MaturityDates.Periodicity));
                        if (trn.Interests.MaturityDates.EndOfMonth)
                        {
                            toCurrentMaturity = TrnCalculationHelper.ToLastDayOfMonth(toCurrentMaturity);
                        }

                        if (trn.Setup.AdjustInterests)
                        {
                            toCurrentMaturity = TrnCalculationHelper.ApplyDeferment(calendar, toCurrentMaturity, trn.Setup.Deferment);
                        }
                    }

                    int monthsInPeriod = TrnCalculationHelper.GetMonthsInPeriod(trn.Interests.MaturityDates.Periodicity);
                    // The first period counts as broken when the first maturity date is not
                    // exactly one period after the start. For example, if GetMonthsInPeriod
                    // returns 1, a start on the 15th with a first date on the 15th of the next
                    // month is regular, and one on the 28th is broken.
                    bool isBroken = trn.Interests.MaturityDates.FirstDate != period0.tGn0.AddMonths(monthsInPeriod);
                    TrnRates rates = trn.Interests.Rates;
                    // Broken-beginning rates apply only to a broken first period; broken-end rates
                    // apply to the last period and are checked only when the first rule did not
                    // apply.
                    if (index == 0 && trn.Interests.BrokenAtBeginning && isBroken) { rates = trn.Interests.BrokenBeginningRates; } // pokud první období a bude nastavena zlomená sazba na začátku
                    else if (index == pmrPeriods.Count - 1 && trn.Interests.BrokenAtEnd) { rates = trn.Interests.BrokenEndRates; } // nebo pokud poslední a na konci
                    // The rate is divided by 100, so a value of 5 becomes 0.05 before CalcInterest
                    // uses it.
                    decimal interestRate = GetInterestRate(rates, fromPrevMaturity, toCurrentMaturity) / 100.00M;

                    // Interest is computed on the full TrnAmount for the chosen span, calculation
                    // mode, calc basis and prepaid flag; its extra out value is discarded.
                    addInterest = CalcInterest(fromPrevMaturity, toCurrentMaturity, trn.Properties.TrnAmount, trn.Interests.CalculationMode, trn.Interests.MaturityDates.CalcBasis, trn.Interests.MaturityDates.Prepaid, interestRate, null, out _);
                }
            }

            int d0 = 0, d1 = 0;
            // d0 and d1 stay 0 and are read only when the first amortization is adjusted. In that
            // case d0 counts days from a1 to the deferred first maturity end, and d1 counts days
            // from a1 to one deferred full period after the start.
            if (trn.Amortizations.AdjustFirstAmortization)
            {
                DateTime nextDate = period0.tGn0.AddMonths(TrnCalculationHelper.GetMonthsInPeriod(trn.Interests.MaturityDates.Periodicity));
                if (trn.Interests.MaturityDates.EndOfMonth)
                {
                    nextDate = TrnCalculationHelper.ToLastDayOfMonth(nextDate);
                }
                nextDate = TrnCalculationHelper.ApplyDeferment(calendar, nextDate, trn.Setup.Deferment);

                d0 = TrnCalculationHelper.GetDaysBetween(a1, amrPeriodEndDef, trn.Interests.MaturityDates.CalcBasis);
                d1 = TrnCalculationHelper.GetDaysBetween(a1, nextDate, trn.Interests.MaturityDates.CalcBasis);
            }

            // m is the rate per period: for calcRate 12, with GetPeriodsInYear returning 12, it is
            // 0.01.
            decimal m = calcRate / 100.00M / TrnCalculationHelper.GetPeriodsInYear(trn.Interests.MaturityDates.Periodicity);
            decimal fictitiousGuarantyAmount = MovableLeasingRepository.GetGuarantyAmount(trn.Setup.Residual, trn.Properties.TrnAmount);
            // The guaranty is discounted over FictitiousLength periods unless
            // Residual.NotDiscounted is set; with a guaranty of 10000, m 0.01 and 12 periods, pv
            // is 10000 / 1.01^12 ≈ 8874.49.
            double pv = (double)fictitiousGuarantyAmount / Math.Pow(1 + (double)m, trn.Amortizations.FictitiousLength);
            decimal guarantyAmount = trn.Setup.Residual.NotDiscounted ? fictitiousGuarantyAmount : (decimal)pv;
            decimal nominator = (trn.Properties.TrnAmount - guarantyAmount) * m;
            double denominator = 1.00D - Math.Pow(1.00D + (double)m, -trn.Amortizations.FictitiousLength);
            // Annuity on the amount net of the guaranty, (P − G)·m / (1 − (1 + m)^−n); with P
            // 100000, G 0, m 0.01 and n 12 this gives 1000 / 0.112551 ≈ 8884.88.
            decimal regularAnnuity = nominator / (decimal)denominator;
            decimal annuity = regularAnnuity - addInterest;
            if (trn.Amortizations.AdjustFirstAmortization)
            {
                // Prorates the first element by day counts, so with d0 20 and d1 30 it keeps two
                // thirds of its value; a d1 of 0 makes the decimal division throw
                // DivideByZeroException.
                annuity *= (decimal)d0 / (decimal)d1;
            }

            // nemělo by se defakto nikdy dostat do tohoto stavu, avšak občas tomu tak je, a je to z hlediska periodicita/jistina/sazba
            if (annuity < 0m) { annuity = 0m; }
            if (regularAnnuity < 0m) { regularAnnuity = 0m; }
            return (annuity, regularAnnuity);
        }

        /// <summary>
        /// Every renegotiation type is accepted and none needs extra preparation of the cloned
        /// deal.
        /// </summary>
        // Not in the sources: the regulated interests of a renegotiated leasing (the term kinds have theirs in TermTransactionBL/LongTermTrnBL).
        public override void InitTransactionWithRegulatedInterests(MovableLeasing nextVersion, bool? isAmount = null, BaseCalendar calendar = null) =>
            throw new NotSupportedException("Regulated interests of a movable leasing are not available.");

        /// <summary>
        /// Both regulated-interest initializers throw NotSupportedException for any input, so no
        /// movable leasing renegotiation can go through them.
        /// </summary>
        public override void InitRegulatedInterests(MovableLeasing nextVersion, bool? isAmount = null, BaseCalendar calendar = null) =>
            throw new NotSupportedException("Regulated interests of a movable leasing are not available.");

        /// <summary>
        /// No case reads or writes either deal, and a value outside the listed cases also passes
        /// without error.
        /// </summary>
        public override void InitRenegotiation(MovableLeasing originalTrn, MovableLeasing clonedTrn, RenegotiationType renegotiationType)
        {
            switch (renegotiationType)
            {
                case RenegotiationType.ChangeOnDate:
                    break;
                case RenegotiationType.EarlyRedemption:
                    break;
                case RenegotiationType.CarryForward:
                    break;
                case RenegotiationType.ChangeParticipants:
                    break;
                case RenegotiationType.ChangeCurrency:
                    break;
            }
        }

        /// <summary>
        /// Finds the stored cash flow of a schedule item for the given flow type; a null item, any
        /// other flow type or no matching flow all give null.
        /// </summary>
        public override CashFlow GetTransactionFlow(MovableLeasingSchedule scheduleItem, ScheduleFlowType flowType)
        {
            if (scheduleItem == null)
            {
                return null;
            }
            MovableLeasing trn = scheduleItem.Transaction;
            // The account follows the setup. It is the rent bank account when BankAccounts is set.
            // Otherwise it is the interco company account for Company or Both, and the interco
            // counterparty account for any other interco type.
            long accountId = trn.Setup.BankAccounts
                             ? trn.Flows.Rent.Bank.Acc.Id
                             : (trn.Setup.IntercoFlowsType == BRADEREX.Cash.BL.Setup.Transaction.IntercoFlowsType.Company || trn.Setup.IntercoFlowsType == BRADEREX.Cash.BL.Setup.Transaction.IntercoFlowsType.Both)
                               ? trn.Flows.Rent.IntercoCmp.Acc.Id
                               : trn.Flows.Rent.IntercoCntrp.Acc.Id;
            switch (flowType)
            {
                case ScheduleFlowType.Amortization:
                    {
                        // Early-redemption items are looked up under the redemption flow code, and
                        // all others under the amortization code.
                        FlowCode amortFlowCode = (scheduleItem.IsEarlyRedemption) ? trn.GeneralInfo.Type.BankFlows.Redemption.Flw : trn.GeneralInfo.Type.BankFlows.Amortization.Flw;
                        return scheduleItem.CashFlows.FirstOrDefault(x => x.FlowCode == amortFlowCode && x.Account.Id == accountId);
                    }
                case ScheduleFlowType.Interest:
                    {
                        // The interest flow is found by amount instead of flow code: it is the
                        // first flow on the account whose TrnAmount equals the item's Interest.
                        return scheduleItem.CashFlows.FirstOrDefault(x => x.TrnAmount == scheduleItem.Interest && x.Account.Id == accountId);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        // renegotiationType použit jen k nastavení resetu na jednotlivé hodnoty pro další přepočet úroků
        public override bool DoesScheduleNeedModification(MovableLeasingSchedule scheduleItem, RenegotiationType renegotiationType, out bool resetInterests, out bool resetAmortization)
        {
            if (scheduleItem == null)
            {
                throw new ArgumentNullException(nameof(scheduleItem));
            }
            MovableLeasing trn = scheduleItem.Transaction;
            // Prepaid deals reset interests for ChangeOnDate, EarlyRedemption, CarryForward and
            // ChangeCurrency, but not for ChangeParticipants.
            resetInterests = (trn.Interests.MaturityDates.Prepaid && (renegotiationType == RenegotiationType.ChangeOnDate || renegotiationType == RenegotiationType.EarlyRedemption || renegotiationType == RenegotiationType.CarryForward || renegotiationType == RenegotiationType.ChangeCurrency));
            // pokud držím rezervaci, není nutné nic přepočítávat, nakolik se nic z datumu 0 vyčerpávajícího nemění
            CashFlow flow = GetTransactionFlow(scheduleItem, ScheduleFlowType.Interest);
            // Reserved means the interest flow already has Actual status; a missing flow counts as
            // not reserved because the null-conditional comparison is then false.
            bool isReserved = flow?.Status == CashFlowStatus.Actual;

            // pokud se jedná o amortizaci, úroky se kalkulují vždy bez ohledu na amortky
            bool resetInterestActual = (trn.Interests.IsCapitalized || trn.Interests.IsGlobal) && !isReserved;
            // For CarryForward, interests are also reset when they are capitalized or global and
            // not reserved. Since resetAmortization is always true for CarryForward, that type
            // always returns true, while the other types return true only through the prepaid
            // rule.
            resetInterests = resetInterests || ((renegotiationType == RenegotiationType.CarryForward) && resetInterestActual);
            resetAmortization = (renegotiationType == RenegotiationType.CarryForward);
            return (resetInterests || resetAmortization);
        }

        /// <summary>
        /// Rebuilds the next version's amount and dates from the previous version's schedule at the
        /// clamped application date. It needs a PrevVersion whose schedule holds an item on or
        /// after that date; otherwise First throws InvalidOperationException.
        /// </summary>
        public override void RecalcForChangeParticipants(MovableLeasing nextVersion)
        {
            if (nextVersion == null) { throw new ArgumentNullException(nameof(nextVersion)); }
            MovableLeasing prevVersion = nextVersion.PrevVersion;

            // aplikační datum vybrat od data splatnosti poslední splátky
            nextVersion.Properties.StartDate = GetValidApplicationDate(prevVersion, nextVersion.Properties.StartDate, out var minDate, out var maxDate);
            DateTime applicationTheorDate = nextVersion.Properties.StartDate;
            List<MovableLeasingSchedule> osList = prevVersion.Schedule.OrderBy(x => x.MaturityDate).ToList();
            // Prepaid deals take the first item on or after the application date, and others the
            // first item strictly after it; that item's Principal becomes the new TrnAmount.
            MovableLeasingSchedule firstInterest = osList.First(x => prevVersion.Interests.MaturityDates.Prepaid ? x.TheorDate >= applicationTheorDate : x.TheorDate > applicationTheorDate);
            nextVersion.Properties.TrnAmount = firstInterest.Principal;
            // FictitiousLength must be set before NumberOfPayments is overwritten below, so it
            // keeps the payment count the next version had on entry.
            nextVersion.Amortizations.FictitiousLength = nextVersion.Interests.MaturityDates.NumberOfPayments;

            nextVersion.Interests.MaturityDates.FirstDate = firstInterest.TheorDate;
            // Only items with nonzero Interest dated on or after the chosen first date are counted
            // as payments.
            nextVersion.Interests.MaturityDates.NumberOfPayments = osList.Count(x => x.Interest != 0 && x.TheorDate >= firstInterest.TheorDate);
        }

        /// <summary>
        /// Bounds the renegotiation date of a previous version and clamps defaultDate into that
        /// range. The minimum is the day after the start, or the day after the latest Actual flow
        /// when that is later, each with its own message; the maximum is the day before the end.
        /// For start day 0, end day 360 and a last Actual flow on day 70, the range is days 71 to
        /// 359, so a default of day 30 gives 71 and day 200 gives 200. An empty range throws
        /// ValidationException with the message of whichever minimum applied.
        /// </summary>
        internal static DateTime GetValidApplicationDate(MovableLeasing prevTrn, DateTime defaultDate,
                                                         out (DateTime date, string message) minValidDate, out DateTime maxValidDate)
        {
            if (prevTrn == null) { throw new ArgumentNullException(nameof(prevTrn)); }

            minValidDate = (prevTrn.Properties.StartDate.AddDays(+1), SR.TransactionWasEntirelyRedeemed);
            ISet<CashFlow> flows = prevTrn.CashFlows;
            // pokud již existuje doplňková splátka k poslední splátce, posunout minima až na její datum + 1
            if (flows.Any(x => x.Status == CashFlowStatus.Actual))
            {
                // Sorting by ValueDate and taking the last Actual flow gives the latest Actual
                // value date. The strict comparison keeps the start-based minimum only when it is
                // later, so a tie takes the reservation message.
                DateTime reservationFinalDate = flows.OrderBy(x => x.ValueDate).ToList().Last(x => x.Status == CashFlowStatus.Actual).ValueDate.AddDays(+1);
                minValidDate = minValidDate.date > reservationFinalDate ? minValidDate : (reservationFinalDate, SR.ErrorRenegotiationLastMaturityIsActual);
            }
            maxValidDate = prevTrn.Properties.EndDate.AddDays(-1);

            if (minValidDate.date > maxValidDate)
            {
                throw new ValidationException(minValidDate.message);
            }

            if (defaultDate > minValidDate.date)
            {
                return defaultDate > maxValidDate ? maxValidDate : defaultDate;
            }

            return minValidDate.date;
        }

        #endregion

        #region Repository methods

        /// <summary>
        /// Sets NumberOfPayments to the number of periods from start to end, using the calendar
        /// mapped for the payment bank account's branch; with no account the calendar is requested
        /// with a null branch id.
        /// </summary>
        public override void CalcNumberOfPayments(MovableLeasing transaction)
        {
            if (transaction == null) { throw new ArgumentNullException(nameof(transaction)); }

            IBranchCalendarRepository repo = IocContainer.Get<IBranchCalendarRepository>();
            Account2DI acc = transaction.Flows.Payment.Bank.Acc;
            var calendar = repo.GetMappedCalendarForRollingDate(acc?.GetAccount().Branch.Id, null);
            var pmrPeriods = TrnCalculationHelper.GetPeriodsDates(transaction.Properties.StartDate, transaction.Properties.EndDate, transaction.Interests.MaturityDates.FirstDate, transaction.Interests.MaturityDates.Periodicity, transaction.Interests.MaturityDates.Prepaid, transaction.Interests.MaturityDates.EndOfMonth, transaction.Setup.Deferment, calendar);
            transaction.Interests.MaturityDates.NumberOfPayments = pmrPeriods.Count;
        }

        /// <summary>
        /// Describes the cash flows one schedule item should produce, in the order rent, fee, tax
        /// and guaranty. Each is added only when Setup.BankAccounts is set, so without it the list
        /// is always empty.
        /// </summary>
        protected override IList<ScheduleFlowMeta> GetScheduleFlowsMeta(MovableLeasing entity, MovableLeasingSchedule pay)
        {
            if (entity == null) { throw new ArgumentNullException(nameof(entity)); }
            if (pay == null) { throw new ArgumentNullException(nameof(pay)); }

            List<ScheduleFlowMeta> flows = new List<ScheduleFlowMeta>();
            // Rent combines interest and amortization into one flow typed as Interest; it is
            // skipped when the sum is 0 or the item is the residual one.
            if ((pay.Interest + pay.Amortization) != 0.00M && pay.ItemType != ScheduleItemType.Residual)
            {
                BankFlowData rentBankFlows = entity.GeneralInfo.Type.BankFlows.Rent;
                ScheduleFlowType rentFlowType = ScheduleFlowType.Interest;
                decimal rentAmount = pay.Interest + pay.Amortization;

                if (entity.Setup.BankAccounts)
                {
                    ScheduleFlowMeta rentFlow = GetScheduleFlowMeta(entity.Flows.Rent.Bank.Acc, rentAmount, rentBankFlows, entity.Flows.Rent.Bank.QP, entity.Properties.TrnCcy, pay.PaymentDate, rentFlowType);
                    flows.Add(rentFlow);
                }
            }

            // Fees and taxes produce flows only when positive, so negative amounts are dropped
            // rather than posted as their absolute value.
            if (pay.Fees > 0)
            {
                decimal feeAmount = Math.Abs(pay.Fees);
                ScheduleFlowType feeFlowType = ScheduleFlowType.Fee;

                if (entity.Setup.BankAccounts)
                {
                    ScheduleFlowMeta feeFlow = GetScheduleFlowMeta(entity.Flows.Fee.Bank.Acc, feeAmount, entity.GeneralInfo.Type.BankFlows.Charges, entity.Flows.Fee.Bank.QP, entity.Properties.TrnCcy, pay.PaymentDate, feeFlowType);
                    flows.Add(feeFlow);
                }
            }

            if (pay.Taxes > 0)
            {
                decimal taxAmount = Math.Abs(pay.Taxes);
                ScheduleFlowType taxFlowType = ScheduleFlowType.Tax;

                if (entity.Setup.BankAccounts)
                {
                    ScheduleFlowMeta taxFlow = GetScheduleFlowMeta(entity.Flows.Tax.Bank.Acc, taxAmount, entity.GeneralInfo.Type.BankFlows.Taxes, entity.Flows.Tax.Bank.QP, entity.Properties.TrnCcy, pay.PaymentDate, taxFlowType);
                    flows.Add(taxFlow);
                }
            }

            // A guaranty amount of either sign produces a flow. The item on the guaranty payment
            // date uses the payment flow and guarantee-payment codes, any other item uses the
            // repayment ones, and both are typed as Amortization.
            if (pay.GuarantyPayment != 0)
            {
                bool isGuarantyPayment = (entity.Setup.Guaranty.PaymentDate == pay.TheorDate);
                decimal guarantyAmount = Math.Abs(pay.GuarantyPayment);
                TrnFlow guarantyTrnFlow = isGuarantyPayment ? entity.Flows.Payment : entity.Flows.Repayment;
                BankFlowData guarantyBankFlows = isGuarantyPayment ? entity.GeneralInfo.Type.BankFlows.GuaranteePayment : entity.GeneralInfo.Type.BankFlows.GuaranteeRepayment;
                ScheduleFlowType guarantyFlowType = ScheduleFlowType.Amortization;

                if (entity.Setup.BankAccounts)
                {
                    ScheduleFlowMeta guarantyFlow = GetScheduleFlowMeta(guarantyTrnFlow.Bank.Acc, guarantyAmount, guarantyBankFlows, guarantyTrnFlow.Bank.QP, entity.Properties.TrnCcy, pay.PaymentDate, guarantyFlowType);
                    flows.Add(guarantyFlow);
                }
            }
            return flows;
        }

        #endregion
    }
}
