/*
 * Rebuilds the repayment schedule of a long-term term transaction (interest, amortization,
 * drawdowns, fees and taxes) and reports the outstanding principal on a date. RecalculateSchedule
 * decides which entity supplies the terms and which one receives the rows. DoRecalculateSchedule
 * merges the interest, amortization and drawdown dates into one ordered period list, may put
 * special rows at its head, and then walks the periods, reusing existing schedule rows or creating
 * new ones. Within each period, the local functions FillInterests and FillAmortizations share
 * running state: the remaining principal, the outstandings list, the accumulated interest, the
 * annuity and the period cursors. The order in which they run depends on the prepaid settings.
 * Rows up to the last one with an actual cash flow are kept as stored, and leftover rows are
 * removed at the end.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using RALRENEX.BL.Schedule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRENEX.BL.Data.Transactions.Term
{
    /// <summary>
    /// Term transaction BL
    /// </summary>
    public abstract class
        LongTermTransactionRepository<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment> :
        TermTransactionRepository<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty>,
        ILongTermTransactionRepository<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>, new()
        where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
    {
        /// <summary>
        /// Both dependencies are lazy and are passed to the base repository unchanged.
        /// </summary>
        protected LongTermTransactionRepository(
            Lazy<IInterestRateRepository> interestRateRepo,
            Lazy<IDITransactionBaseBL<TTrn, TSchedule>> dITrnBL)
            : base(interestRateRepo, dITrnBL)
        { }

        /// <summary>
        /// With recalcAll true, rates, amortizations and payment dates are computed again from
        /// scratch. With false, stored and manually edited values are kept, and only variable rates
        /// on dates accepted by ratesFilter are refreshed. A null filter refreshes no variable
        /// rates but does recalculate fees and taxes.
        /// </summary>
        public override void RecalculateSchedule(TTrn entity, bool recalcAll, UpdateInterestRatesFilter ratesFilter = null)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // Only the newest version of a transaction is recalculated; if a later version exists,
            // the call does nothing.
            if (GetNextVersion(entity) != null )
                return;// Because schedule persists in real tables

            // For a change of participants, the previous version supplies the terms while the rows
            // are written into the current entity, so its schedule continues the old one.
            if (entity.IsChangeParticipants())
            {
                DoRecalculateSchedule(entity.PrevVersion, recalcAll, ratesFilter, entity);
                return;
            }

            DoRecalculateSchedule(entity, recalcAll, ratesFilter);
        }

        private void DoRecalculateSchedule(TTrn entity, bool recalcAll, UpdateInterestRatesFilter ratesFilter,
            TTrn resultsEntity = null)
        {
            // The calendar used for deferring and rolling dates comes from the branch of the
            // amortization bank account. The null-conditional operator guards only a missing
            // Amortization account.
            BaseCalendar calendar =
                IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(entity.Accounts.BankAccounts.Amortization?.GetAccount().Branch.Id, null);

            // Without a separate target, the results are written back into the entity being
            // calculated.
            if (resultsEntity == null)
                resultsEntity = entity;

            var isConstNominal = entity.RenegotiationType == RenegotiationType.ChangeOnDate;
            var isEarlyRedemption = entity.RenegotiationType == RenegotiationType.EarlyRedemption;
            var isCarryForward = entity.RenegotiationType == RenegotiationType.CarryForward;
            var isChangeCurrency = entity.RenegotiationType == RenegotiationType.ChangeCurrency;
            // This is true only on the change-of-participants path, where the calculation entity
            // and the result entity are different objects.
            var isChangeParticipants = entity != resultsEntity && resultsEntity.IsChangeParticipants();

            if (isChangeParticipants)
                DITrnBL.RecalcForChangeParticipants(resultsEntity);

            // The earlier of the first interest date and the first amortization date of the result
            // entity. For example, if interest starts in month 3 and amortization in month 6,
            // month 3 is used. Old rows dated before it are taken from the calculation entity's
            // schedule.
            var changeParticipantsStartDate = resultsEntity.Interests.MaturityDates.FirstDate < resultsEntity.Amortizations.MaturityDates.FirstDate
                ? resultsEntity.Interests.MaturityDates.FirstDate
                : resultsEntity.Amortizations.MaturityDates.FirstDate;

            var isWithoutInitials = entity.IsWithoutInitials();
            // The version number is one higher than that of the previous version's first row, or 1
            // when there is no previous version. First() needs that schedule to be non-empty.
            var globalVersion = (resultsEntity.PrevVersion?.Schedule.First().GlobalVersion ?? 0) + 1;

            // Each period is a tuple of (theoretical date, maturity date after deferment). The
            // start tuple pairs the raw start with its deferred date.
            var deferredStartDate = TrnCalculationHelper.GetDeferredStartDate(
                calendar,
                entity.Properties.StartDate,
                entity.Setup.Deferment,
                entity.IsInitialTransaction());
            (DateTime startDate, DateTime maturityDate) startDate = (entity.Properties.StartDate, deferredStartDate);

            var endDate = (entity.Properties.EndDate,
                TrnCalculationHelper.ApplyDeferment(calendar, entity.Properties.EndDate, entity.Setup.Deferment));

            // When true, interest accrues between the deferred maturity dates instead of the
            // theoretical ones. This only happens when a deferment is configured. The previous
            // version's flag decides which date filters its accumulated interest below.
            var adjustInterests = entity.Setup.AdjustInterests && entity.Setup.Deferment != TrnPaymentDeferment.None;
            var prevAdjustInterests = entity.PrevVersion?.Setup.AdjustInterests ?? false;

            var hasRegulatedInterest = false;
            // A regulated-interest row is used only for change-on-date, early-redemption and
            // change-currency renegotiations, and only when its day count is non-zero.
            if (isConstNominal || isEarlyRedemption || isChangeCurrency)
            {
                DITrnBL.InitRegulatedInterests(entity, calendar: calendar);
                hasRegulatedInterest = entity.RegulatedInterests.NumberOfDays != 0;
            }

            bool prepaidInterests = entity.Interests.MaturityDates.Prepaid;
            var interestPeriods = TrnCalculationHelper.GetPeriodsDates(
                entity.Properties.StartDate,
                entity.Properties.EndDate,
                entity.Interests.MaturityDates.FirstDate,
                entity.Interests.MaturityDates.Periodicity,
                prepaidInterests,
                entity.Interests.MaturityDates.EndOfMonth,
                entity.Setup.Deferment,
                calendar);

            bool prepaidAmortizations = entity.Amortizations.MaturityDates.Prepaid;
            var amortizationPeriodsStart = (entity.Properties.StartDate, entity.Properties.StartDate);
            // With staged drawdowns, the amortization periods start from the last drawdown date
            // (raw and deferred) instead of the transaction start. OrderBy(...).Last() needs at
            // least one payment.
            if (!isWithoutInitials)
            {
                var lastPaymentDate = entity.Setup.Payments.OrderBy(x => x.PayDate).Last().PayDate;
                var lastPaymentDateDeferred = TrnCalculationHelper.ApplyDeferment(
                    calendar,
                    lastPaymentDate,
                    entity.Setup.Deferment,
                    entity.Properties.StartDate);
                amortizationPeriodsStart = (lastPaymentDate, lastPaymentDateDeferred);
            }
            var amortizationPeriods = TrnCalculationHelper.GetPeriodsDates(
                entity.Properties.StartDate,
                entity.Properties.EndDate,
                entity.Amortizations.MaturityDates.FirstDate,
                entity.Amortizations.MaturityDates.Periodicity,
                prepaidAmortizations,
                entity.Amortizations.MaturityDates.EndOfMonth,
                entity.Setup.Deferment,
                calendar,
                amortizationPeriodsStart);

            // The running amortization state is seeded here. The annuity starts at the first
            // annuity and the previous amortization at the first redemption, which is reused by
            // the first cycle and by constant amortization.
            var itemAnnuity = entity.Amortizations.FirstAnnuity;
            decimal prevInterest = 0;
            decimal prevAmortizationRate = 0,
                prevAmortization = entity.Amortizations.FirstRedemption;

            // Entries with Tax false become fees and entries with Tax true become taxes. The two
            // groups are computed separately into Fees and Taxes.
            List<TTax> nonTaxes = entity.Taxes.Where(x => !x.Tax).ToList(),
                taxes = entity.Taxes.Where(x => x.Tax).ToList();
            List<(DateTime theorDate, DateTime maturityDate, decimal principal)> outPeriods =
                new List<(DateTime, DateTime, decimal)>();
            if (!isWithoutInitials)
            {
                outPeriods = entity.Setup.Payments
                    .Select(x => (x.PayDate, TrnCalculationHelper.ApplyDeferment(
                        calendar,
                        x.PayDate,
                        entity.Setup.Deferment, entity.Properties.StartDate), x.Amount)).ToList();
            }

            // Union drops tuples whose theoretical and maturity dates are both equal, so a date
            // that is both an interest date and an amortization date gets a single row flagged as
            // both. For example, quarterly interest with half-yearly amortization yields four rows
            // a year, not six.
            var periods = interestPeriods
                .Union(amortizationPeriods)
                .Union(outPeriods.Select(x => (x.Item1, x.Item2))).OrderBy(x => x.Item1).ToList();

            var idxOfRegIntPeriod = -1;
            if (hasRegulatedInterest)
            {
                // Each special row is a copy of the start period placed at the front of the list.
                // Its recorded index is what flags the row inside the loop.
                periods.Insert(0, startDate);
                idxOfRegIntPeriod = 0;
            }

            var isTotalRedemption = false;
            var idxOfEarlyRedemptionPeriod = -1;
            if (isEarlyRedemption &&
                (entity.Setup as TermTransactionSetup).RedemptionAmount > decimal.Zero)
            {
                periods.Insert(0, startDate);
                idxOfEarlyRedemptionPeriod = idxOfRegIntPeriod + 1;
                // A zero remaining amount means the redemption repays everything, so the loop
                // stops right after this row.
                isTotalRedemption = entity.Properties.TrnAmount == decimal.Zero;
            }

            var idxOfCarryForwardPeriod = -1;
            if (isCarryForward && (entity.Setup as TermTransactionSetup).CarryForwardPayment != decimal.Zero)
            {
                periods.Insert(0, startDate);
                idxOfCarryForwardPeriod = 0;
            }

            List<(DateTime date, decimal principal)> outstandings;

            // Outstandings is a list of (date, signed principal change) entries that GetPeriodAWP
            // reads. It starts with the full amount or with each drawdown, and every amortization
            // appends a negative entry during the loop. The date side follows adjustInterests.
            if (isWithoutInitials)
                outstandings =
                    new List<(DateTime date, decimal)> { (adjustInterests ? startDate.maturityDate : startDate.startDate, entity.Properties.TrnAmount) };
            else
                outstandings =
                    outPeriods.ConvertAll(x => (adjustInterests ? x.Item2 : x.Item1, x.Item3));

            //assign new items for schedule
            var newItems = new List<TSchedule>();

            // Without a participant change, both lists are the same entity's schedule. Otherwise
            // the old rows come from the previous version and the current ones from the target.
            var oldRecords = entity.Schedule.OrderBy(x => x.TheorDate).ToList();
            var prevRecords = resultsEntity.Schedule.OrderBy(x => x.TheorDate).ToList();

            var totalAWP = 0M;
            var itemPrincipal = entity.Properties.TrnAmount;

            // On a carry forward from a capitalized or global interest version, the previous
            // version's last non-zero interest is carried into the first interest period. This
            // happens only if its interest cash flow exists and is not yet Actual.
            bool interestsCapitalization = entity.IsCarryForward() &&
                                           (entity.PrevVersion.Interests.IsCapitalized ||
                                            entity.PrevVersion.Interests.IsGlobal);
            decimal capitalizedInterests = 0;
            if (interestsCapitalization)
            {
                var acc = entity.PrevVersion.Schedule.OrderBy(x => x.MaturityDate).LastOrDefault(x => x.Interest != 0);
                var cashFlow = DITrnBL.GetTransactionFlow(acc, ScheduleFlowType.Interest);
                if (cashFlow != null && cashFlow.Status != CashFlowStatus.Actual)
                {
                    capitalizedInterests = acc.Interest;
                }
            }

            if (isEarlyRedemption)
            {
                // The balance is raised so that the early-redemption row starts from the
                // pre-redemption principal. For example, with a new amount of 600 and a redemption
                // of 400, the row shows principal 1000 and amortization 400, and the following
                // rows start at 600. A negative carry-forward payment is handled the same way.
                itemPrincipal += (entity.Setup as TermTransactionSetup).RedemptionAmount;
            }
            else if (isCarryForward && (entity.Setup as TermTransactionSetup).CarryForwardPayment < 0)
            {
                itemPrincipal += -(entity.Setup as TermTransactionSetup).CarryForwardPayment;
            }

            // periodIdx walks the merged periods, and readonlyIdx consumes target rows during a
            // participant change. intPerIdx and amrPerIdx advance only when an interest or
            // amortization period is actually handled.
            int periodIdx = 0, readonlyIdx = 0, intPerIdx = 0, amrPerIdx = 0;
            var lastComittedIdx = oldRecords.FindIndex(x => x.TheorDate >= changeParticipantsStartDate);
            // Rows up to the last one carrying an Actual cash flow are read-only. readonlyLength
            // is 0 when no row has been executed.
            var lastExecutedIdx = prevRecords.FindLastIndex(x => x.CashFlows.Any(cf => cf.Status == CashFlowStatus.Actual));
            var readonlyLength = lastExecutedIdx + 1;

            // Without a full recalculation, an existing regular row whose theoretical date differs
            // from the generated one keeps its own date. Its deferred tuple then replaces the
            // period in the merged, interest and amortization lists, so later lookups still match
            // it.
            if (!recalcAll)
            {
                // The search starts past the special rows and the first regular row, and past any
                // executed rows. For example, with one regulated row and nothing executed, it
                // starts at index 2.
                var perIdx = prevRecords.Count(IsAdditionalItem) + 1;
                if (lastExecutedIdx >= perIdx)
                    perIdx = lastExecutedIdx + 1;
                for (; perIdx < periods.Count; perIdx++)
                {
                    TSchedule pay = prevRecords.ElementAtOrDefault(perIdx);
                    if (pay != null && !IsAdditionalItem(pay) && 
                        pay.TheorDate != periods[perIdx].Item1) //как кстати оказалось, с точки зрения графика это и есть признак ручного редактирования
                    {
                        var ratesIdx = interestPeriods.FindIndex(x =>
                            x.Item1 == periods[perIdx].Item1 && x.Item2 == periods[perIdx].Item2);
                        var amrIdx = amortizationPeriods.FindIndex(x =>
                            x.Item1 == periods[perIdx].Item1 && x.Item2 == periods[perIdx].Item2);
                        var newRate = (pay.TheorDate, TrnCalculationHelper.ApplyDeferment(
                            calendar, pay.TheorDate, entity.Setup.Deferment));
                        periods[perIdx] = newRate;
                        if (ratesIdx >= 0)
                        {
                            interestPeriods[ratesIdx] = newRate;
                        }

                        if (amrIdx >= 0)
                            amortizationPeriods[amrIdx] = newRate;
                    }
                }
            }

            bool accumulatedFromPrev = false;
            // Interest already accrued in read-only rows seeds the zero-coupon accumulation. Those
            // rows are later skipped when adding, so nothing is counted twice.
            var accumulatingInterests = oldRecords.Take(readonlyLength).Sum(x => x.TheoreticalInterest);
            // When the previous version was zero coupon, its theoretical interest up to this
            // version's start is added, each side using its own date choice. accumulatedFromPrev
            // makes the first row pay it out, unless the interest keeps accumulating.
            if (!interestsCapitalization &&
                !entity.IsInitialTransaction() &&
                !entity.IsCarryForward() &&
                entity.PrevVersion.IsZeroCoupon())
            {
                accumulatedFromPrev = true;
                accumulatingInterests += entity.PrevVersion.Schedule
                    .Where(x => (prevAdjustInterests ? x.MaturityDate : x.TheorDate) <=
                                (adjustInterests ? startDate.maturityDate : startDate.startDate))
                    .Sum(x => x.TheoreticalInterest);
            }

            while (periodIdx < periods.Count)
            {
                TSchedule pay;
                bool itemReadonly;
                if (isChangeParticipants)
                {
                    // Before the committed index, the rows come from the old schedule. After it,
                    // target rows are consumed in order. Read-only status extends readonlyLength
                    // rows past that index.
                    pay = periodIdx < lastComittedIdx
                        ? oldRecords.ElementAtOrDefault(periodIdx)
                        : prevRecords.ElementAtOrDefault(readonlyIdx++);
                    itemReadonly = periodIdx < lastComittedIdx + readonlyLength;
                }
                else
                {
                    pay = prevRecords.ElementAtOrDefault(periodIdx);
                    itemReadonly = periodIdx < readonlyLength;
                }
                
                if (pay == null)
                {
                    // Created rows are collected and attached to the target only after the loop.
                    pay = new TSchedule();
                    newItems.Add(pay);
                }

                // The flags are reset on every row, read-only ones included, so a reused row does
                // not keep a stale special flag.
                pay.IsRegulatedInterest = periodIdx == idxOfRegIntPeriod;
                pay.IsEarlyRedemption = periodIdx == idxOfEarlyRedemptionPeriod;
                pay.IsCarryForward = periodIdx == idxOfCarryForwardPeriod;
                decimal itemAWP = 0, itemInterestRate = 0, itemInterest = 0, itemTheorInterest = 0;
                int itemDaysNumber = 0;
                decimal itemAmortizationRate = 0, itemAmortization = 0, itemInitial = 0;
                bool? itemIsManuallyChanged = null;
                var periodTheorDate = periods[periodIdx].Item1;
                var periodMaturityDate = periods[periodIdx].Item2;
                // Early-redemption and carry-forward rows share the start tuple but never accrue
                // interest. Amortization is matched purely by period.
                bool isInterest = !pay.IsEarlyRedemption && !pay.IsCarryForward &&
                                  interestPeriods.Any(x => x.Item1 == periodTheorDate && x.Item2 == periodMaturityDate);
                bool isAmortization = amortizationPeriods.Any(x => x.Item1 == periodTheorDate && x.Item2 == periodMaturityDate);

                if (!itemReadonly)
                {
                    pay.TheorDate = periodTheorDate;
                    pay.MaturityDate = periodMaturityDate;
                    pay.Ccy = entity.Properties.TrnCcy;
                    // A partial recalculation keeps a stored payment date, which may have been
                    // edited by hand.
                    pay.PaymentDate = recalcAll ? pay.MaturityDate : pay.PaymentDate;
                    pay.GlobalVersion = globalVersion;
                }

                // Amortization runs first when interest is prepaid but amortization is not, or
                // when OPMinusAmort is set, so the interest window already sees this period's
                // repayment in outstandings. Otherwise interest runs first, so an annuity split
                // can use this period's interest.
                if (prepaidInterests && !prepaidAmortizations || entity.Interests.OPMinusAmort)
                {
                    FillAmortizations();
                    FillInterests();
                }
                else
                {
                    FillInterests();
                    FillAmortizations();
                }

                // The drawdown amount for this theoretical date becomes the row's Initial value,
                // replacing a carry-forward Initial only when a drawdown matches.
                if (outPeriods.Any(x => x.theorDate == periodTheorDate) && !isWithoutInitials)
                    itemInitial = outPeriods.Find(x => x.theorDate == periodTheorDate).principal;

                if (!itemReadonly)
                {
                    pay.IsInterest = isInterest || itemInterest != 0;
                    pay.AWP = itemAWP;
                    pay.InterestRate = itemInterestRate;
                    pay.IsManuallyChanged = itemIsManuallyChanged ?? pay.IsManuallyChanged;

                    pay.Interest = itemInterest;
                    pay.TheoreticalInterest = itemTheorInterest;
                    pay.DaysNumber = itemDaysNumber;
                    pay.Principal = itemPrincipal;

                    pay.AmortizationRate = itemAmortizationRate;
                    pay.Amortization = itemAmortization;
                    pay.Annuity = itemAnnuity;

                    pay.Initial = itemInitial;

                    // The && binds tighter than ||: fees and taxes are recomputed when there is no
                    // filter, or when the filter accepts the date and allows it. Otherwise the
                    // stored values stay.
                    if (ratesFilter == null || ratesFilter.IsValidDate(pay.MaturityDate) && ratesFilter.RecalcFeesAndTaxes)
                    {
                        pay.Fees =
                            DITransactionRepositoryHlp.CalcTermTransactionTaxes(entity.Properties.TrnAmount, pay.Principal,
                                pay.Interest, pay.Amortization,
                                nonTaxes, pay.Ccy.DecimalsNumber, isInterest, isAmortization);

                        // Почему то рассчитываем в 2 шага
                        pay.Taxes =
                            DITransactionRepositoryHlp.CalcTermTransactionTaxes(entity.Properties.TrnAmount, pay.Principal,
                                pay.Interest, pay.Amortization,
                                taxes, pay.Ccy.DecimalsNumber, isInterest, isAmortization);
                    }

                    // This is computed after fees and taxes, so it uses either the fresh values or
                    // the stored ones kept by the filter.
                    pay.MaturityAmount = pay.Amortization + pay.Interest;
                    if (DITrnBL.IsFinancing()) // 38863v3
                    {
                        // Для кредитов добавляем налоги к возвращаемой сумме.
                        pay.MaturityAmount += pay.Fees + pay.Taxes;
                    }
                    else
                    {
                        // Для займов вычитаем налоги
                        pay.MaturityAmount -= pay.Fees + pay.Taxes;
                    }
                }


                if (pay.IsEarlyRedemption && isTotalRedemption)
                {
                    // The index is advanced before breaking, so the redemption row is kept and
                    // every later target row is removed in the cleanup.
                    periodIdx++;
                    break;
                }

                // The next row starts from this row's principal minus its amortization.
                itemPrincipal = pay.Principal - pay.Amortization;
                prevInterest = pay.Interest;
                periodIdx++;

                void FillInterests()
                {
                    if (isInterest && !pay.IsRegulatedInterest)
                    {
                        bool isFirstIntCycle = intPerIdx == 0;
                        bool isLastIntCycle = intPerIdx == interestPeriods.Count - 1;
                        // In arrears, the window runs from the previous interest period (or the
                        // start) to the current one. When prepaid, it runs from the current period
                        // to the next one (or the end). For example, with arrears periods P1, P2,
                        // P3 and intPerIdx 1, the window is P1 to P2.
                        var intAccrPeriod = prepaidInterests
                            ? interestPeriods[intPerIdx]
                            : intPerIdx > 0 ? interestPeriods[intPerIdx - 1] : startDate;
                        var intNextPeriod = !prepaidInterests
                            ? interestPeriods[intPerIdx]
                            : intPerIdx < interestPeriods.Count - 1 ? interestPeriods[intPerIdx + 1] : endDate;
                        var fromPeriod = adjustInterests ? intAccrPeriod.Item2 : intAccrPeriod.Item1;
                        var toPeriod = adjustInterests ? intNextPeriod.Item2 : intNextPeriod.Item1;
                        // GetPeriodAWP derives the base from the outstandings entries inside the
                        // window and adds to totalAWP through ref.
                        itemAWP = TrnCalculationHelper.GetPeriodAWP(fromPeriod, toPeriod, outstandings,
                            entity.Interests.MaturityDates.CalcBasis, ref totalAWP);

                        // For zero coupon, the interest accumulated so far is added to the base,
                        // so interest compounds.
                        if (entity.IsZeroCoupon())
                            itemAWP += accumulatingInterests;

                        // The capitalized amount enters the base only when the previous interest
                        // was capitalized. It is added to the first interest amount below for the
                        // global case too.
                        if (isFirstIntCycle && interestsCapitalization &&
                            entity.PrevVersion.Interests.IsCapitalized)
                        {
                            itemAWP += capitalizedInterests;
                        }

                        if (TrnCalculationHelper.GetDaysBetween(fromPeriod, toPeriod, entity.Interests.MaturityDates.CalcBasis) ==
                            0)
                            itemAWP = 0;

                        var rates = entity.Interests.Rates;

                        // The first and last interest periods can use separate broken-period
                        // rates.
                        if (intPerIdx == 0 && entity.Interests.BrokenAtBeginning)
                        {
                            rates = entity.Interests.BrokenBeginningRates;
                        }
                        else if (intPerIdx == interestPeriods.Count - 1 && entity.Interests.BrokenAtEnd)
                        {
                            rates = entity.Interests.BrokenEndRates;
                        }

                        if (recalcAll)
                        {
                            itemInterestRate = DITrnBL.GetInterestRate(rates, fromPeriod, toPeriod);
                            itemIsManuallyChanged = false;
                        }
                        else
                        {
                            if (rates.RateType == RateType.Variable &&
                                (ratesFilter?.IsValidDate(pay.MaturityDate) ?? false) &&
                                !pay.IsManuallyChanged)
                            {
                                itemInterestRate = DITrnBL.GetInterestRate(rates, fromPeriod, toPeriod);
                            }
                            else
                            {
                                itemInterestRate = pay.InterestRate;
                            }
                        }

                        // The rate is stored as a percent, hence the division by 100. The result
                        // is rounded away from zero to the currency decimals; with two decimals,
                        // 12.345 becomes 12.35.
                        var calcInterest = decimal.Round(DITrnBL.CalcInterest(
                                fromPeriod, toPeriod,
                                itemAWP,
                                entity.Interests.CalculationMode,
                                entity.Interests.MaturityDates.CalcBasis,
                                entity.Interests.MaturityDates.Prepaid,
                                itemInterestRate / 100,
                                rates.Predetermined,
                                out itemDaysNumber),
                            entity.Properties.TrnCcy.DecimalsNumber,
                            MidpointRounding.AwayFromZero);

                        if (isFirstIntCycle && interestsCapitalization)
                        {
                            calcInterest += capitalizedInterests;
                        }

                        // For zero coupon, each period's interest is kept as theoretical interest,
                        // and the last period pays the whole accumulation. For example, with three
                        // periods of 10, 11 and 12, the theoretical values are 10, 11 and 0 and
                        // the paid values are 0, 0 and 33.
                        if (entity.IsZeroCoupon())
                        {
                            accumulatingInterests += itemReadonly ? 0 : calcInterest;
                            itemTheorInterest = isLastIntCycle ? 0M : calcInterest;
                            itemInterest = isLastIntCycle ? accumulatingInterests : 0;
                        }
                        else
                        {
                            itemInterest = calcInterest;
                            itemTheorInterest = 0;
                        }

                        intPerIdx++;
                    }
                    else if (pay.IsRegulatedInterest)
                    {
                        // The regulated values come from InitRegulatedInterests. The sign is +1
                        // when financing matches the debit flag (both true or both false) and -1
                        // otherwise.
                        var rates = entity.RegulatedInterests.Rates;

                        int debit = (DITrnBL.IsFinancing() && entity.RegulatedInterests.IsDebit) ||
                                    (!DITrnBL.IsFinancing() && !entity.RegulatedInterests.IsDebit)
                            ? 1
                            : -1;
                        itemIsManuallyChanged = false;
                        itemDaysNumber = entity.RegulatedInterests.NumberOfDays;
                        itemAWP = entity.RegulatedInterests.CalculatedAWP;
                        itemInterestRate =
                            (recalcAll || rates.RateType == RateType.Variable &&
                             (ratesFilter?.IsValidDate(pay.MaturityDate) ?? false))
                                ? entity.RegulatedInterests.CalculatedRate
                                : pay.InterestRate;
                        var calcInterest = decimal.Round(debit * entity.RegulatedInterests.Amount,
                            pay.Ccy.DecimalsNumber,
                            MidpointRounding.AwayFromZero);

                        //в случае, если проценты учитываются по наращенной сумме и выполняем расчет до окончательного гашения
                        if (entity.IsZeroCoupon() && !isTotalRedemption)
                        {
                            accumulatingInterests += itemReadonly ? 0 : calcInterest;
                            itemTheorInterest = calcInterest;
                            itemInterest = 0;
                        }
                        else
                        {
                            itemInterest = calcInterest;
                            itemTheorInterest = 0;
                        }
                    }

                    // Interest inherited from a zero-coupon previous version is paid out in the
                    // first row.
                    if (accumulatedFromPrev && periodIdx == 0 &&
                        (!entity.IsZeroCoupon() || isTotalRedemption))
                    {
                        itemInterest += accumulatingInterests;
                    }
                }

                void FillAmortizations()
                {
                    // An early-redemption row repays the redemption amount. A positive
                    // carry-forward payment is a new drawdown, while a negative one is a
                    // repayment.
                    if (pay.IsEarlyRedemption)
                        itemAmortization = (entity.Setup as TermTransactionSetup).RedemptionAmount;
                    else if (pay.IsCarryForward)
                    {
                        if ((entity.Setup as TermTransactionSetup).CarryForwardPayment > 0)
                            itemInitial = (entity.Setup as TermTransactionSetup).CarryForwardPayment;
                        else
                            itemAmortization = -1 * (entity.Setup as TermTransactionSetup).CarryForwardPayment;
                    }
                    else if (isAmortization && !pay.IsRegulatedInterest)
                    {
                        // The window uses deferred maturity dates only, and it picks its periods
                        // the same way the interest window does.
                        var amrAccrPeriod = prepaidAmortizations ? amortizationPeriods[amrPerIdx] : amrPerIdx > 0 ? amortizationPeriods[amrPerIdx - 1] : startDate;
                        var amrNextPeriod = !prepaidAmortizations ? amortizationPeriods[amrPerIdx] : amrPerIdx < amortizationPeriods.Count - 1 ? amortizationPeriods[amrPerIdx + 1] : endDate;

                        var (_, fromPeriod) = amrAccrPeriod;
                        var (_, toPeriod) = amrNextPeriod;
                        itemAmortizationRate =
                            DITrnBL.GetInterestRate(entity.Amortizations.Rates, fromPeriod, toPeriod);

                        // Условия наступления
                        bool isFirstLoanCycle = amrPerIdx == 0;
                        bool isLastLoanCycle = amrPerIdx == amortizationPeriods.Count - 1;

                        // Расчет основной суммы начисляемых выплат
                        if (!isLastLoanCycle)
                        {
                            if (isFirstLoanCycle || entity.Amortizations.CalculationMode ==
                                TermAmortizationsCalculationMode.ConstantAmortization)
                            {
                                // A full recalculation uses the previous amortization (the first
                                // redemption at the start); otherwise the stored amount stays.
                                itemAmortization = recalcAll ? prevAmortization : pay.Amortization;
                            }
                            else if (entity.Amortizations.CalculationMode ==
                                     TermAmortizationsCalculationMode.ConstantAnnuity ||
                                     entity.Amortizations.CalculationMode ==
                                     TermAmortizationsCalculationMode.ConstantAnnuityVarRate)
                            {
                                // This turns the annual percent into a per-period rate: for
                                // example, 12% paid monthly gives 0.01.
                                decimal itemAnnuityRate = itemAmortizationRate / 100 /
                                                          TrnCalculationHelper.GetPeriodsInYear(entity.Amortizations
                                                              .MaturityDates.Periodicity);

                                var isAmrRateChanged = itemAmortizationRate != prevAmortizationRate;
                                // When the rate changes after the first cycle, the annuity is
                                // recomputed from the remaining principal over FictitiousLength
                                // minus amrPerIdx periods. For example, 1000 at 0.01 over 10
                                // periods gives 10 / (1 - 1.01^-10), about 105.58.
                                if (isAmrRateChanged && amrPerIdx > 0)
                                {
                                    decimal periodInterest = itemPrincipal * itemAnnuityRate;
                                    double discountFactor = 1.0 - Math.Pow(1.0 + (double)itemAnnuityRate,
                                        -1 * (entity.Amortizations.FictitiousLength - amrPerIdx));
                                    itemAnnuity = itemAnnuityRate != 0 ? periodInterest / (decimal)discountFactor : 0;
                                }

                                // Для аннуетного графика необходимо, чтобы аннуитетный платеж
                                // не уменьшался за счет уменьшения заимствования
                                var itemInitialDebt = prepaidInterests && !prepaidAmortizations
                                    ? prevInterest
                                    : itemInterest;

                                // The amortization is either the annuity minus the interest part,
                                // or the previous amortization grown by the period rate with the
                                // annuity rebuilt from it. For example, 90 at 0.01 becomes 90.9.
                                if (entity.Amortizations.UseFirstAnnuity || isAmrRateChanged)
                                {
                                    itemAmortization = recalcAll ? (itemAnnuity - itemInitialDebt) : pay.Amortization;
                                }
                                else
                                {
                                    itemAmortization = recalcAll ? prevAmortization * (1 + itemAnnuityRate) : pay.Amortization;
                                    itemAnnuity = itemAmortization + itemInitialDebt;
                                }

                                // Округление итогового значения
                                itemAmortization = decimal.Round(
                                    itemAmortization, entity.Properties.TrnCcy.DecimalsNumber,
                                    MidpointRounding.AwayFromZero);
                            }
                        }

                        // Проверка значений на событие полного гашения
                        if (itemAmortization > itemPrincipal || isLastLoanCycle)
                        {
                            // Установить гашение всей основной суммы в любом из двух случаев:
                            // 1. Основная сумма в этом периоде заимствования меньше рассчитанного гашения;
                            // 2. Это последняя точка гашения;
                            itemAmortization = itemPrincipal;
                        }
                        else if (itemAmortization < 0)
                        {
                            // Гашение не может быть меньше нуля
                            itemAmortization = 0;
                        }

                        // Сохраняем для следующего сравнения
                        prevAmortization = itemAmortization;
                        prevAmortizationRate = itemAmortizationRate;

                        // When amortization is prepaid without OPMinusAmort, the principal
                        // reduction counts from the next interest date after the amortization
                        // date, or from the end. Otherwise it counts from the amortization date
                        // itself.
                        if (prepaidAmortizations && !entity.Interests.OPMinusAmort)
                        {
                            var amortDate = amortizationPeriods[amrPerIdx].Item1;

                            var nextPeriods = interestPeriods.Where(x =>
                                x.Item1 > amortDate).OrderBy(x => x.Item1).ToList();

                            var (date, maturityDate) = nextPeriods.Count > 0 ? nextPeriods[0] : endDate;

                            outstandings.Add((adjustInterests ? maturityDate : date, -itemAmortization));
                        }
                        else
                        {
                            outstandings.Add((adjustInterests ? amortizationPeriods[amrPerIdx].Item2 : amortizationPeriods[amrPerIdx].Item1, -itemAmortization));
                        }
                        amrPerIdx++;
                    }
                }
            }

            // Target rows past the last used index are detached after their Transactions are
            // cleared. The rows created in the loop are then attached.
            int skipIdx = isChangeParticipants ? readonlyIdx : periodIdx;
            foreach (TSchedule schedule in prevRecords.Skip(skipIdx).ToList())
            {
                schedule.Transactions.Clear();
                resultsEntity.Schedule.Remove(schedule);
            }
            foreach (TSchedule schedule in newItems)
            {
                resultsEntity.Schedule.Add(schedule);
            }
        }

        /// <summary>
        /// Regulated-interest, carry-forward and early-redemption rows sit at the head of the
        /// schedule and are not regular periods.
        /// </summary>
        private static bool IsAdditionalItem(TSchedule item)
        {
            return item.IsRegulatedInterest || item.IsCarryForward || item.IsEarlyRedemption;
        }

        public override decimal GetOutstandingPrincipalOnDate(object entity, DateTime date)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // The cast throws if the object is not this repository's transaction type.
            var trn = (TTrn) entity;

            if (!trn.IsWithoutInitials())
            {
                // Before the last drawdown date, the outstanding amount is the sum of drawdowns
                // made on or before the requested date.
                var lastPaymentDate = trn.Setup.Payments.OrderBy(x => x.PayDate).Last().PayDate;
                if (date < lastPaymentDate)
                {
                    return trn.Setup.Payments.Where(x => x.PayDate <= date)
                        .Sum(x => x.Amount);
                }
            }

            // Otherwise, the principal is that of the first row maturing strictly after the date,
            // or 0 once every row has matured.
            var ret = trn.Schedule.OrderBy(x => x.MaturityDate).FirstOrDefault(x => x.MaturityDate > date);

            return ret?.Principal ?? 0;
        }
    }
}
