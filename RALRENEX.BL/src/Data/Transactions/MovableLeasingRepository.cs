/*
 * Builds and rebuilds the payment schedule of a movable leasing transaction, and answers
 * outstanding-principal and rate-update queries for it. RecalculateSchedule works only on the
 * latest version. When participants change, it computes from the previous version and writes the
 * results into the new entity. DoRecalculateSchedule derives period dates from the interest
 * settings and the branch calendar, adds guaranty and residual items, then walks the date-sorted
 * items once. Two local functions compute interest and amortization per item and share running
 * state: outstanding-balance events, period counters, current principal, annuity and accumulated
 * interest. Items up to the last booked one keep their stored values, leftover old items are
 * removed, and new items are appended at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Schedule repository for movable leasing transactions, specialising the generic transaction
    /// repository with the leasing schedule, setup, tax, fee and penalty types.
    /// </summary>
    public class MovableLeasingRepository :
        DITransactionRepository<MovableLeasing, MovableLeasingSchedule, MovableLeasingSetup, MovableLeasingTax,
            MovableLeasingFee, MovableLeasingPenalty>
    {
        public MovableLeasingRepository(
            Lazy<IInterestRateRepository> interestRateRepo,
            Lazy<IDITransactionBaseBL<MovableLeasing, MovableLeasingSchedule>> dITrnBL)
            : base(interestRateRepo, dITrnBL)
        {
        }

        /// <summary>
        /// Throws on a null entity and does nothing when a newer version exists, so only the
        /// current version's schedule is ever rebuilt here.
        /// </summary>
        public override void RecalculateSchedule(MovableLeasing entity, bool recalcAll,
            UpdateInterestRatesFilter ratesFilter = null)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (GetNextVersion(entity) != null)
            {
                return;
            }

            // For a change of participants the terms come from the previous version, while the
            // rebuilt items are written into the new entity passed as the results target.
            if (BaseTransactionDIValidator.IsChangeParticipants(entity))
            {
                this.DoRecalculateSchedule(entity.PrevVersion, recalcAll, ratesFilter, entity);
            }
            else
            {
                this.DoRecalculateSchedule(entity, recalcAll, ratesFilter);
            }
        }

        /// <summary>
        /// The entity supplies dates, amounts and rate terms, and resultsEntity receives the
        /// schedule. When resultsEntity is omitted, both are the same object. recalcAll also
        /// refreshes rates, manual flags and payment dates; otherwise existing dates and rates are
        /// kept where allowed.
        /// </summary>
        private void DoRecalculateSchedule(MovableLeasing entity, bool recalcAll,
            UpdateInterestRatesFilter ratesFilter, MovableLeasing resultsEntity = null)
        {
            // The rolling-date calendar comes from the branch of the rent bank account; when that
            // account is unset, a null branch id is passed.
            var calendar = IocContainer.Get<IBranchCalendarRepository>()
                .GetMappedCalendarForRollingDate(entity.Flows.Rent.Bank.Acc?.GetAccount().Branch.Id, null);

            resultsEntity = resultsEntity ?? entity;
            var renegotiationByDate = entity.RenegotiationType == RenegotiationType.ChangeOnDate;
            var renegotiationChangeCurrency = entity.RenegotiationType == RenegotiationType.ChangeCurrency;
            // Participant-change mode needs a distinct results entity that is itself flagged as a
            // participant change, so an ordinary call never enters it.
            var changeParticipants = entity != resultsEntity &&
                                     BaseTransactionDIValidator.IsChangeParticipants(resultsEntity);

            if (changeParticipants)
            {
                this.DITrnBL.RecalcForChangeParticipants(resultsEntity);
            }

            // The results entity's first maturity date marks where reuse of the source items stops
            // in participant-change mode (see startRenegotiationIdx).
            var changeParticipantsStartDate = resultsEntity.Interests.MaturityDates.FirstDate;

            // Every item this run writes gets one version higher than the first item of the
            // previous version's schedule, or 1 when there is no previous version.
            var globalVersion = (resultsEntity.PrevVersion?.Schedule.First().GlobalVersion ?? 0) + 1;

            // Date tuples hold the theoretical date in Item1 and the deferment-shifted date in
            // Item2. The same shape is used for every period below.
            var startDate = (entity.Properties.StartDate,
                TrnCalculationHelper.GetDeferredStartDate(calendar, entity.Properties.StartDate,
                    entity.Setup.Deferment, BaseTransactionDIValidator.IsInitialTransaction(entity)));

            var endDate = (entity.Properties.EndDate,
                TrnCalculationHelper.ApplyDeferment(calendar, entity.Properties.EndDate, entity.Setup.Deferment));

            // Interest is measured on the deferred dates (Item2) only when adjustment is enabled
            // and a deferment is actually configured.
            var adjustInterests = entity.Setup.AdjustInterests && entity.Setup.Deferment != TrnPaymentDeferment.None;

            var prevAdjustInterests = entity.PrevVersion?.Setup.AdjustInterests ?? false;

            var hasRegulatedInterests = renegotiationByDate || renegotiationChangeCurrency;
            hasRegulatedInterests = hasRegulatedInterests && entity.PrevVersion?.Schedule
                .Any(x => (x.Interest != decimal.Zero || x.TheoreticalInterest != decimal.Zero) &&
                          !x.IsRegulatedInterest && x.MaturityDate.Date == startDate.Item2.Date) == false;

            // For date or currency renegotiation, the regulated interests are initialised first. A
            // leading regulated item is then created only if they cover a nonzero number of days.
            if (renegotiationByDate || renegotiationChangeCurrency)
            {
                this.DITrnBL.InitRegulatedInterests(entity, null, calendar);
                hasRegulatedInterests = entity.RegulatedInterests.NumberOfDays != 0;
            }

            var prepaidInterests = entity.Interests.MaturityDates.Prepaid;

            // interestPeriods is the list of regular payment dates. It is later matched by exact
            // tuple equality to decide whether an item carries interest and amortization, so any
            // date change must be applied to both lists.
            var interestPeriods = TrnCalculationHelper.GetPeriodsDates(entity.Properties.StartDate,
                entity.Properties.EndDate, entity.Interests.MaturityDates.FirstDate,
                entity.Interests.MaturityDates.Periodicity, prepaidInterests,
                entity.Interests.MaturityDates.EndOfMonth, entity.Setup.Deferment, calendar);

            var itemAnnuity = entity.Amortizations.FirstAnnuity;
            var prevAmortizationRate = 0M;
            var prevAmortization = entity.Amortizations.FirstRedemption;

            var periods = interestPeriods.OrderBy(x => x.Item1).ToList();

            var regulatedInterestIdx = -1;
            if (hasRegulatedInterests)
            {
                // The regulated item is placed first and dated at the start, so periodIdx 0 is the
                // only index flagged as regulated interest.
                periods.Insert(0, startDate);
                regulatedInterestIdx = 0;
            }

            // Balance events start with the full transaction amount at the (optionally deferred)
            // start date. CalculateAmortization appends each repayment as a negative amount, and
            // GetPeriodAWP reads these events for each interest period.
            var outstandings = new List<(DateTime Date, decimal Amount)>
                {(adjustInterests ? startDate.Item2 : startDate.Item1, entity.Properties.TrnAmount)};
            var newPays = new List<MovableLeasingSchedule>();

            // Existing items are sorted by theoretical date so that they can be matched to the new
            // dates by position.
            var entityPays = entity.Schedule.OrderBy(x => x.TheorDate).ToList();
            var resultsPays = resultsEntity.Schedule.OrderBy(x => x.TheorDate).ToList();

            var totalAWP = 0M;
            var itemPrincipal = entity.Properties.TrnAmount;

            bool IsRenegotiationItem(MovableLeasingSchedule item) =>
                item.IsRegulatedInterest || item.IsCarryForward || item.IsEarlyRedemption;

            // Interest is capitalised only for a carry-forward whose previous version had
            // capitalised or global interests.
            var interestsCapitalization = BaseTransactionDIValidator.IsCarryForward(entity) &&
                                          (entity.PrevVersion.Interests.IsCapitalized ||
                                           entity.PrevVersion.Interests.IsGlobal);
            var capitalizedInterests = 0M;
            if (interestsCapitalization)
            {
                // The last previous item with nonzero interest is carried into the new schedule
                // only while its interest cash flow is not yet booked as Actual.
                var lastScheduleItem = entity.PrevVersion.Schedule.OrderBy(x => x.MaturityDate)
                    .LastOrDefault(x => x.Interest != decimal.Zero);
                var cashFlow = this.DITrnBL.GetTransactionFlow(lastScheduleItem, ScheduleFlowType.Interest);

                if (cashFlow != null && cashFlow.Status != CashFlowStatus.Actual)
                {
                    capitalizedInterests = lastScheduleItem.Interest;
                }
            }

            var periodIdx = 0;
            var payIdx = 0;

            var intPerIdx = 0;
            var amrPerIdx = 0;

            // Index of the first source item on or after the new first maturity date, or -1 when
            // none exists, in which case no item counts as a reused renegotiation item.
            var startRenegotiationIdx = entityPays.FindIndex(x => x.TheorDate >= changeParticipantsStartDate);
            // lastBookedIdx is -1 when nothing is booked, so lastRenegotiationIdx is the count of
            // items up to and including the last booked one. For example, booked items at indexes
            // 0 to 3 give 4.
            var lastBookedIdx =
                resultsPays.FindLastIndex(x => x.CashFlows.Any(cf => cf.Status == CashFlowStatus.Actual));
            var lastRenegotiationIdx = lastBookedIdx + 1;

            // Without recalcAll, dates that were already stored on regular items are kept.
            // Starting after the renegotiation items, or after the last booked item if that is
            // later, each period whose matching common item has another theoretical date is
            // replaced by that date and its deferred counterpart. For example, 2 renegotiation
            // items and a last booked index of 4 give a start of 3, raised to 5.
            if (!recalcAll)
            {
                var perIdx = resultsEntity.Schedule.Count(IsRenegotiationItem) + 1;

                if (lastBookedIdx >= perIdx)
                {
                    perIdx = lastBookedIdx + 1;
                }

                var regularItems = resultsPays.Where(x => x.ItemType == ScheduleItemType.Common);
                while (perIdx < periods.Count)
                {
                    var scheduleItem = regularItems.ElementAtOrDefault(perIdx);
                    if (scheduleItem != null && scheduleItem.TheorDate != periods[perIdx].Item1)
                    {
                        var idx = interestPeriods.FindIndex(
                            x => x.Item1 == periods[perIdx].Item1 &&
                                 x.Item2 == periods[perIdx].Item2);
                        var period = (scheduleItem.TheorDate,
                            TrnCalculationHelper.ApplyDeferment(calendar, scheduleItem.TheorDate,
                                entity.Setup.Deferment));
                        periods[perIdx] = period;
                        // The same replacement goes into interestPeriods when the old tuple is
                        // found there, keeping the later tuple matching consistent.
                        if (idx >= 0)
                        {
                            interestPeriods[idx] = period;
                        }
                    }

                    perIdx++;
                }
            }


            var accumulatedFromPrev = false;
            // Theoretical interest of the items that stay fixed seeds the zero-coupon
            // accumulation. Those items are read-only below, so their interest is not added a
            // second time.
            var accumulatingInterests = entityPays.Take(lastRenegotiationIdx).Sum(x => x.TheoreticalInterest);

            // When the previous version was zero coupon, its theoretical interest up to the new
            // start also joins the accumulation, each side compared on its own theoretical or
            // deferred dates. The flag later pays it out on the first item of a non-zero-coupon
            // schedule.
            if (!interestsCapitalization && !BaseTransactionDIValidator.IsInitialTransaction(entity) &&
                BaseTransactionDIValidator.IsZeroCoupon(entity.PrevVersion))
            {
                accumulatedFromPrev = true;
                accumulatingInterests += entity.PrevVersion.Schedule
                    .Where(x =>
                        (prevAdjustInterests ? x.MaturityDate : x.TheorDate) <=
                        (adjustInterests ? startDate.Item2 : startDate.Item1)).Sum(x => x.TheoreticalInterest);
            }

            // Regular periods become typed items. Guaranty (payment and repayment) and residual
            // items use the same date for both tuple members because no deferment applies to them.
            var pays = periods.ConvertAll(x => (date: x.Item1, dateDef: x.Item2, type: ScheduleItemType.Common));

            var guarantyAmount = GetGuarantyAmount(entity.Setup.Guaranty, entity.Properties.TrnAmount);
            if (guarantyAmount > decimal.Zero)
            {
                pays.Add((entity.Setup.Guaranty.PaymentDate, entity.Setup.Guaranty.PaymentDate,
                    ScheduleItemType.Guaranty));
                pays.Add((entity.Setup.Guaranty.RepaymentDate, entity.Setup.Guaranty.RepaymentDate,
                    ScheduleItemType.Guaranty));
            }

            var residualAmount = GetGuarantyAmount(entity.Setup.Residual, entity.Properties.TrnAmount);
            if (residualAmount > decimal.Zero)
            {
                pays.Add((entity.Setup.Residual.PaymentDate, entity.Setup.Residual.PaymentDate,
                    ScheduleItemType.Residual));
            }

            // The merged list is re-sorted by theoretical date. OrderBy is stable, so items on
            // equal dates keep their insertion order.
            pays = pays.OrderBy(x => x.date).ToList();

            // One pass over all items. periodIdx indexes the merged list and, outside
            // participant-change mode, the existing items at the same position.
            while (periodIdx < pays.Count)
            {
                MovableLeasingSchedule pay = null;
                decimal itemAWP = 0, itemInterestRate = 0, itemTheorInterest = 0, itemInterest = 0,
                    itemAmortizationRate = 0, itemAmortization = 0, guarantyPayment = 0;
                bool? itemIsManuallyChanged = null;
                int itemDaysNumber = 0;
                bool readonlyItem;

                // Before startRenegotiationIdx, items are taken from the source entity. After it,
                // items are taken from the results entity in sequence through payIdx. The
                // read-only range extends past the start by the number of fixed items.
                if (changeParticipants)
                {
                    var renegotiationItem = periodIdx < startRenegotiationIdx;
                    pay = renegotiationItem
                        ? entityPays.ElementAtOrDefault(periodIdx)
                        : resultsPays.ElementAtOrDefault(payIdx++);
                    readonlyItem = periodIdx < startRenegotiationIdx + lastRenegotiationIdx;
                }
                else
                {
                    pay = resultsPays.ElementAtOrDefault(periodIdx);
                    readonlyItem = periodIdx <= lastBookedIdx;
                }

                // Missing items are created but only added to the schedule after the loop, so the
                // positional lists used for matching are not shifted mid-pass.
                if (pay == null)
                {
                    pay = new MovableLeasingSchedule();
                    newPays.Add(pay);
                }

                pay.IsRegulatedInterest = periodIdx == regulatedInterestIdx;

                var periodTheorDate = pays[periodIdx].date;
                var periodMaturityDate = pays[periodIdx].dateDef;
                // An item carries interest only if it is a common item, not an early redemption or
                // carry forward, and its exact date pair is a regular period. Amortization uses
                // the same date test without the flag exclusions.
                var isInterest = pays[periodIdx].type == ScheduleItemType.Common && !pay.IsEarlyRedemption &&
                                 !pay.IsCarryForward &&
                                 interestPeriods.Any(x =>
                                     x.Item1 == periodTheorDate && x.Item2 == periodMaturityDate);
                var isAmortization = pays[periodIdx].type == ScheduleItemType.Common && interestPeriods.Any(
                    x =>
                        x.Item1 == periodTheorDate &&
                        x.Item2 == periodMaturityDate);

                // Read-only items keep their dates, currency, version and type. With recalcAll,
                // the payment date is reset to the maturity date.
                if (!readonlyItem)
                {
                    pay.TheorDate = periodTheorDate;
                    pay.MaturityDate = periodMaturityDate;
                    pay.Ccy = entity.Properties.TrnCcy;
                    pay.PaymentDate = recalcAll ? pay.MaturityDate : pay.PaymentDate;
                    pay.GlobalVersion = globalVersion;
                    pay.ItemType = pays[periodIdx].type;
                }

                // With OPMinusAmort, amortization runs first. The repayment is then already in the
                // balance events before this item's interest is averaged, and the annuity split
                // still sees this item's interest as zero. In the other order, the annuity split
                // uses this item's computed interest.
                if (entity.Interests.OPMinusAmort)
                {
                    CalculateAmortization();
                    CalculateInterest();
                }
                else
                {
                    CalculateInterest();
                    CalculateAmortization();
                }

                // Both guaranty items pay the full guaranty amount, and the residual item repays
                // the residual amount as amortization.
                if (pays[periodIdx].type == ScheduleItemType.Guaranty)
                {
                    guarantyPayment = guarantyAmount;
                }

                if (pays[periodIdx].type == ScheduleItemType.Residual)
                {
                    itemAmortization = residualAmount;
                }

                // The local values are computed even for read-only items so that the counters,
                // balance events and annuity state keep advancing, but only editable items receive
                // them.
                if (!readonlyItem)
                {
                    pay.IsInterest = isInterest || itemInterest != decimal.Zero;
                    pay.AWP = itemAWP;
                    pay.InterestRate = itemInterestRate;
                    // The manual-change flag is overwritten only when the interest step decided it
                    // (recalcAll or regulated interest); otherwise the stored flag stays.
                    pay.IsManuallyChanged = itemIsManuallyChanged ?? pay.IsManuallyChanged;
                    pay.Interest = itemInterest;
                    pay.TheoreticalInterest = itemTheorInterest;
                    pay.DaysNumber = itemDaysNumber;
                    pay.Principal = itemPrincipal;
                    pay.CalcRate = itemAmortizationRate;
                    pay.Amortization = itemAmortization;
                    pay.GuarantyPayment = guarantyPayment;

                    // Fees and taxes are recomputed when no rate filter is given, or when the
                    // filter accepts the maturity date and asks for them; otherwise the stored
                    // amounts remain. Tax entries flagged false feed Fees, and those flagged true
                    // feed Taxes.
                    if (ratesFilter == null || (ratesFilter.IsValidDate(pay.MaturityDate) &&
                                                ratesFilter.RecalcFeesAndTaxes))
                    {
                        pay.Fees = DITransactionRepositoryHlp.CalcMovableLeasingTaxes(
                            entity.Properties.TrnAmount, pay.Principal,
                            pay.Interest, pay.Amortization, entity.Taxes
                                .Where(x => x.Tax == false)
                                .ToList(), pay.Ccy.DecimalsNumber,
                            pay.ItemType == ScheduleItemType.Residual);

                        pay.Taxes = DITransactionRepositoryHlp.CalcMovableLeasingTaxes(
                            entity.Properties.TrnAmount, pay.Principal,
                            pay.Interest, pay.Amortization, entity.Taxes
                                .Where(x => x.Tax)
                                .ToList(), pay.Ccy.DecimalsNumber,
                            pay.ItemType == ScheduleItemType.Residual);
                    }

                    // The maturity amount adds fees and taxes for financing transactions and
                    // subtracts them otherwise.
                    pay.MaturityAmount = pay.Amortization + pay.Interest;

                    if (this.DITrnBL.IsFinancing())
                    {
                        pay.MaturityAmount += pay.Fees + pay.Taxes;
                    }
                    else
                    {
                        pay.MaturityAmount -= pay.Fees + pay.Taxes;
                    }
                }

                // The next principal comes from the stored item values, so booked read-only
                // amounts drive the items that follow. For example, principal 1000 with
                // amortization 100 leaves 900.
                if (pays[periodIdx].type == ScheduleItemType.Common)
                {
                    itemPrincipal = pay.Principal - pay.Amortization;
                }

                // Computes this item's interest, rate, days and average weighted principal, using
                // intPerIdx as the position among interest periods.
                void CalculateInterest()
                {
                    if (isInterest && !pay.IsRegulatedInterest)
                    {
                        var isFirstPeriod = intPerIdx == 0;
                        var isLastPeriod = intPerIdx == interestPeriods.Count - 1;
                        // Prepaid interest covers the current period up to the next one (or the
                        // end date). Interest in arrears covers the previous period (or the start)
                        // up to the current one. For example, in arrears, index 0 covers start to
                        // P0, and index 1 covers P0 to P1.
                        var intPeriod = prepaidInterests
                            ? interestPeriods[intPerIdx]
                            : intPerIdx > 0
                                ? interestPeriods[intPerIdx - 1]
                                : startDate;
                        var intPeriodNext = !prepaidInterests
                            ? interestPeriods[intPerIdx]
                            : intPerIdx < interestPeriods.Count - 1
                                ? interestPeriods[intPerIdx + 1]
                                : endDate;

                        var start = adjustInterests ? intPeriod.Item2 : intPeriod.Item1;
                        var end = adjustInterests ? intPeriodNext.Item2 : intPeriodNext.Item1;
                        itemAWP = TrnCalculationHelper.GetPeriodAWP(start, end,
                            outstandings, entity.Interests.MaturityDates.CalcBasis, ref totalAWP);

                        // Zero-coupon interest compounds because the interest accumulated so far
                        // is added to the principal base.
                        if (BaseTransactionDIValidator.IsZeroCoupon(entity))
                        {
                            itemAWP += accumulatingInterests;
                        }

                        if (isFirstPeriod && interestsCapitalization &&
                            entity.PrevVersion.Interests.IsCapitalized)
                        {
                            itemAWP += capitalizedInterests;
                        }

                        // A period of zero days under the calculation basis has no principal base,
                        // which yields zero interest.
                        if (TrnCalculationHelper.GetDaysBetween(start, end,
                            entity.Interests.MaturityDates.CalcBasis) == 0)
                        {
                            itemAWP = decimal.Zero;
                        }

                        var rates = entity.Interests.Rates;

                        // Broken-period rates replace the regular rates on the first or last
                        // interest period when configured.
                        if (intPerIdx == 0 && entity.Interests.BrokenAtBeginning)
                        {
                            rates = entity.Interests.BrokenBeginningRates;
                        }
                        else if (intPerIdx == interestPeriods.Count - 1 && entity.Interests.BrokenAtEnd)
                        {
                            rates = entity.Interests.BrokenEndRates;
                        }

                        // recalcAll always fetches the rate and clears the manual flag. Otherwise,
                        // a new rate is fetched only for a variable rate whose maturity date the
                        // filter accepts and that was not manually changed; every other case keeps
                        // the stored rate.
                        if (recalcAll)
                        {
                            itemInterestRate = DITrnBL.GetInterestRate(rates, start, end);
                            itemIsManuallyChanged = false;
                        }
                        else
                        {
                            if (rates.RateType == RateType.Variable && ratesFilter?.IsValidDate(pay.MaturityDate) == true && pay.IsManuallyChanged == false)
                            {
                                itemInterestRate = DITrnBL.GetInterestRate(rates, start, end);
                            }
                            else
                            {
                                itemInterestRate = pay.InterestRate;
                            }
                        }

                        // The rate is a percentage and is divided by 100. The result is rounded to
                        // the currency's decimals, away from zero, so 12.345 becomes 12.35 with 2
                        // decimals.
                        var interest = decimal.Round(
                            DITrnBL.CalcInterest(start, end, itemAWP, entity.Interests.CalculationMode,
                                entity.Interests.MaturityDates.CalcBasis,
                                entity.Interests.MaturityDates.Prepaid, itemInterestRate / 100,
                                null, out itemDaysNumber), entity.Properties.TrnCcy.DecimalsNumber,
                            MidpointRounding.AwayFromZero);


                        // Uncollected interest from the previous version is added to the first
                        // interest item, on top of any principal-base increase made for
                        // capitalised (not global) interests.
                        if (isFirstPeriod && interestsCapitalization)
                        {
                            interest += capitalizedInterests;
                        }

                        // In zero coupon, each period's interest is only theoretical and
                        // accumulates. The last period pays the whole accumulated sum and shows no
                        // theoretical interest of its own.
                        if (BaseTransactionDIValidator.IsZeroCoupon(entity))
                        {
                            if (!readonlyItem)
                            {
                                accumulatingInterests += interest;
                            }

                            itemTheorInterest = isLastPeriod ? decimal.Zero : interest;
                            itemInterest = isLastPeriod ? accumulatingInterests : decimal.Zero;
                        }
                        else
                        {
                            itemInterest = interest;
                            itemTheorInterest = decimal.Zero;
                        }

                        // The interest period counter advances only on items that carried regular
                        // interest.
                        intPerIdx++;
                    }
                    else if (pay.IsRegulatedInterest)
                    {
                        var rates = entity.RegulatedInterests.Rates;
                        // The sign is +1 for a debit in financing or a non-debit outside
                        // financing, and -1 in the other two cases.
                        var sign = this.DITrnBL.IsFinancing() && entity.RegulatedInterests.IsDebit
                                   || !this.DITrnBL.IsFinancing() && entity.RegulatedInterests.IsDebit == false
                            ? 1
                            : -1;
                        itemIsManuallyChanged = false;
                        itemDaysNumber = entity.RegulatedInterests.NumberOfDays;
                        itemAWP = entity.RegulatedInterests.CalculatedAWP;
                        // This reads as recalcAll, or a variable rate with a filter-accepted date.
                        // Only then is the calculated regulated rate used; otherwise the stored
                        // rate stays.
                        itemInterestRate = recalcAll || rates.RateType == RateType.Variable &&
                                           ratesFilter?.IsValidDate(pay.MaturityDate) == true
                            ? entity.RegulatedInterests.CalculatedRate
                            : pay.InterestRate;

                        var regInterest = decimal.Round(sign * entity.RegulatedInterests.Amount,
                            pay.Ccy.DecimalsNumber, MidpointRounding.AwayFromZero);

                        // Zero-coupon regulated interest only accumulates and is not paid on this
                        // item.
                        if (BaseTransactionDIValidator.IsZeroCoupon(entity))
                        {
                            if (!readonlyItem)
                            {
                                accumulatingInterests += regInterest;
                            }

                            itemTheorInterest = regInterest;
                            itemInterest = decimal.Zero;
                        }
                        else
                        {
                            itemInterest = regInterest;
                            itemTheorInterest = decimal.Zero;
                        }
                    }

                    // Interest accumulated under a previous zero-coupon version is paid on the
                    // very first item once the schedule is no longer zero coupon.
                    if (accumulatedFromPrev && periodIdx == 0 &&
                        !BaseTransactionDIValidator.IsZeroCoupon(entity))
                    {
                        itemInterest += accumulatingInterests;
                    }
                }

                // Computes this item's repayment for common interest-period items and records it
                // as a negative balance event, using amrPerIdx as its own period counter.
                void CalculateAmortization()
                {
                    if (pays[periodIdx].type == ScheduleItemType.Common &&
                        isAmortization && !pay.IsRegulatedInterest)
                    {
                        var intPeriod = prepaidInterests
                            ? interestPeriods[amrPerIdx]
                            : amrPerIdx > 0
                                ? interestPeriods[amrPerIdx - 1]
                                : startDate;
                        var intPeriodNext = prepaidInterests
                            ? amrPerIdx < interestPeriods.Count - 1
                                ? interestPeriods[amrPerIdx + 1]
                                : endDate
                            : interestPeriods[amrPerIdx];

                        itemAmortizationRate = entity.Amortizations.CalcRate;

                        var isFirstPeriod = amrPerIdx == 0;
                        var isLastPeriod = amrPerIdx == interestPeriods.Count - 1;

                        // The first period repays FirstRedemption, and the last repays whatever
                        // remains. Constant-annuity modes compute the middle periods. Other modes
                        // leave the middle items at the zero they were initialised with.
                        if (!isLastPeriod)
                        {
                            if (isFirstPeriod)
                            {
                                itemAmortization = prevAmortization;
                            }
                            else if (entity.Amortizations.CalculationMode ==
                                     MovableLeasingAmortizationsCalcMode.ConstantAnnuity
                                     || entity.Amortizations.CalculationMode ==
                                     MovableLeasingAmortizationsCalcMode.ConstantAnnuityByLevel)
                            {
                                var periodsInYear =
                                    TrnCalculationHelper.GetPeriodsInYear(entity.Interests.MaturityDates
                                        .Periodicity);
                                // The periodic rate is the annual percentage divided by 100 and by
                                // the number of periods per year. For example, 12% monthly gives
                                // 0.01.
                                var period = itemAmortizationRate / 100 / periodsInYear;
                                var amortizationRateChanged = itemAmortizationRate != prevAmortizationRate;

                                // On a rate change, the annuity is recomputed over the remaining
                                // fictitious length: P·r / (1 − (1 + r)^−(n − k)). For P = 1000, r
                                // = 0.01 and n − k = 2, this gives 10 / 0.019704 ≈ 507.51.
                                if (amortizationRateChanged && amrPerIdx > 0)
                                {
                                    var total = itemPrincipal * period;
                                    var feq = 1.0 - Math.Pow(1 + (double) period,
                                                  -(entity.Amortizations.FictitiousLength - amrPerIdx));
                                    itemAnnuity = period != decimal.Zero ? total / (decimal) feq : decimal.Zero;
                                }

                                var interest = itemInterest;

                                // When the first annuity is reused or the rate has changed,
                                // amortization is the annuity minus interest. Otherwise the
                                // previous amortization grows by the periodic rate (100 becomes
                                // 101 at 1%) and the annuity follows.
                                if (entity.Amortizations.UseFirstAnnuity || amortizationRateChanged)
                                {
                                    itemAmortization = itemAnnuity - interest;
                                }
                                else
                                {
                                    itemAmortization =
                                        prevAmortization *
                                        (decimal.One + period);
                                    itemAnnuity = itemAmortization + interest;
                                }

                                itemAmortization = decimal.Round(itemAmortization,
                                    entity.Properties.TrnCcy.DecimalsNumber,
                                    MidpointRounding.AwayFromZero);
                            }

                        }

                        // Repayment is capped so that the residual amount stays outstanding, and
                        // the last period takes exactly the remainder. For example, principal 300
                        // and residual 100 cap it at 200. Negative values become zero.
                        var maxAmortization = itemPrincipal - residualAmount;

                        if (itemAmortization > maxAmortization || isLastPeriod)
                        {
                            itemAmortization = maxAmortization;
                        }
                        else if (itemAmortization < decimal.Zero)
                        {
                            itemAmortization = decimal.Zero;
                        }

                        prevAmortization = itemAmortization;
                        prevAmortizationRate = itemAmortizationRate;

                        // For prepaid interest in normal order, the repayment reduces the balance
                        // from the next period date (or the end date), so the period just paid is
                        // averaged on the full balance. Otherwise the reduction starts at this
                        // period's date.
                        if (prepaidInterests && !entity.Interests.OPMinusAmort)
                        {
                            var amortDate = interestPeriods[amrPerIdx].Item1;

                            var nextPeriods = interestPeriods.Where(x => x.Item1 > amortDate)
                                .OrderBy(x => x.Item1).ToList();

                            (DateTime maturityDate, DateTime targetDate) nextPeriod =
                                nextPeriods.Count > 0 ? nextPeriods[0] : endDate;

                            outstandings.Add((adjustInterests
                                ? nextPeriod.targetDate
                                : nextPeriod.maturityDate, -itemAmortization));
                        }
                        else
                        {
                            outstandings.Add((adjustInterests
                                ? interestPeriods[amrPerIdx].Item2
                                : interestPeriods[amrPerIdx].Item1, -itemAmortization));
                        }

                        amrPerIdx++;
                    }
                }

                periodIdx++;
            }

            // Existing items beyond those consumed in the pass are removed, with their
            // transactions cleared first. Participant-change mode counts the consumed items
            // through payIdx.
            var unusedPays = resultsPays.Skip(changeParticipants ? payIdx : periodIdx).ToList();
            foreach (var unusedPay in unusedPays)
            {
                unusedPay.Transactions.Clear();
                resultsEntity.Schedule.Remove(unusedPay);
            }

            foreach (var newPay in newPays)
            {
                resultsEntity.Schedule.Add(newPay);
            }
        }

        /// <summary>
        /// Returns the fixed amount or the percentage of the transaction amount; for example, 50000
        /// at 10 gives 5000. Throws when the payment is null.
        /// </summary>
        public static decimal GetGuarantyAmount(MovableLeasingBasePayment payment, decimal trnAmount)
        {
            if (payment == null)
            {
                throw new ArgumentNullException(nameof(payment));
            }

            return payment.CalcBasis == MovableLeasingCalcBasis.Amount
                ? payment.Amount
                : trnAmount * payment.PercentOfTrnAmount / 100;
        }


        /// <summary>
        /// Branch of the rent bank account, or null when the entity or the account is missing.
        /// </summary>
        protected override int? GetCalendarBranchId(MovableLeasing entity)
        {
            return entity?.Flows.Rent.Bank.Acc?.GetAccount().Branch.Id;
        }

        /// <summary>
        /// The principal of the first item maturing strictly after the date is the balance
        /// outstanding on that date. The result is zero when no item matures later.
        /// </summary>
        public override decimal GetOutstandingPrincipalOnDate(object entity, DateTime date)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            return ((MovableLeasing) entity).Schedule.OrderBy(x => x.MaturityDate).FirstOrDefault(x => x.MaturityDate > date)?.Principal ??
                   decimal.Zero;
        }

        /// <summary>
        /// Only the current version qualifies. It must have some non-fixed rate, or a variable
        /// regulated rate covering days, or the update must be for currency rates. An empty index
        /// list then matches everything; otherwise one of the transaction's variable rate indexes
        /// must be listed.
        /// </summary>
        public override bool CheckUpdateRatesConditions(object entity, RateUpdateParams updateParams)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (updateParams == null)
            {
                throw new ArgumentNullException(nameof(updateParams));
            }

            var tr = (MovableLeasing) entity;
            if (GetNextVersion(tr) == null)
            {
                if (tr.Interests.Rates.RateType != RateType.Fixed ||
                    tr.Interests.BrokenBeginningRates.RateType != RateType.Fixed ||
                    tr.Interests.BrokenEndRates.RateType != RateType.Fixed ||
                    tr.RegulatedInterests.Rates.RateType != RateType.Fixed && tr.RegulatedInterests.NumberOfDays > 0 ||
                    updateParams.CurrencyRates)
                {
                    return updateParams.IndexRates.Count == 0 ||
                           updateParams.IndexRates.Contains(tr.Interests.Rates.VarRate) ||
                           updateParams.IndexRates.Contains(tr.Interests.BrokenBeginningRates.VarRate) ||
                           updateParams.IndexRates.Contains(tr.Interests.BrokenEndRates.VarRate) ||
                           updateParams.IndexRates.Contains(tr.RegulatedInterests.Rates.VarRate);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the interest terms of a leasing transaction and throws on null.
        /// </summary>
        public override TransactionInterests GetInterests(object entity)
        {
            if (entity != null)
            {
                return ((MovableLeasing) entity).Interests;
            }

            throw new ArgumentNullException(nameof(entity));
        }

        /// <inheritdoc />
        protected override void ClearUnusedAccounts(MovableLeasing entity)
        {
        }
    }
}
