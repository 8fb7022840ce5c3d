/*
 * Abstract base logic for term-based transactions, built on DITransactionBL. It hands each
 * renegotiation kind to a per-type init hook. After a renegotiation it rebuilds the cash flows of
 * the previous version, and it limits fee and penalty flows to the posting window. It also
 * computes the regulated interests for the interest period that a renegotiation breaks, and it
 * finds the cash flow that belongs to a schedule item. Most methods change entity.PrevVersion in
 * place, meaning its Schedule items and CashFlows collections, and they persist through
 * CashFlowRepository by deleting the removed flows before updating the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule;


namespace RALRENEX.BL.Data.Transactions {
    /// <summary>
    /// Business logic layer for DI transactions
    /// <remarks>Maintains all the business logic related to transactions which depend on term</remarks>    
    /// </summary>
    public abstract class TermTransactionBL<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty> : DITransactionBL<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty>
        where TTrn : BaseTermTransaction<TTrn, TSetup>, ITrnWithSchedule<TSchedule>, 
                        ITrnWithGlobalSchedule<TSchedule>, ITrnWithTaxes<TTrn, TTax>, 
                        ITrnWithFlatFees<TTrn, TFee>, ITrnWithPenalties<TTrn, TPenalty>, new()

        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSetup : TermTransactionSetup, new()

        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn> {
        #region Abstract methods

        /// <summary>
        /// Hooks that InitRenegotiation dispatches to; each gets the earlier version and the clone
        /// being prepared as the next version.
        /// </summary>
        protected abstract void InitForChangeOnDate(TTrn prevTrn, TTrn clonedTrn);
        protected abstract void InitForEarlyRedemption(TTrn originalTrn, TTrn clonedTrn);
        protected abstract void InitForCarryForward(TTrn originalTrn, TTrn clonedTrn);
        protected abstract void InitForChangeParticipants(TTrn prevTrn, TTrn clonedTrn);
        protected abstract void InitForChangeCurrency(TTrn prevTrn, TTrn clonedTrn);

        #endregion

        /// <summary>
        /// Lazy repositories and the enumerator are passed unchanged to the base class.
        /// </summary>
        protected TermTransactionBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo,
                                    Lazy<IRepository<Account2Cash, long>> acc2CashRepo,
                                    Lazy<IEntityEnumeratorBL> trnEnumBL)
            : base(cashFlowRepo, acc2CashRepo, trnEnumBL) { }

        #region Renegotiations

        /// <inheritdoc />
        public override void InitRenegotiation(TTrn originalTrn, TTrn clonedTrn, RenegotiationType renegotiationType) {
            // There is no default branch, so any other value, including None, leaves the clone as
            // it is.
            switch (renegotiationType) {
                case RenegotiationType.ChangeOnDate:
                    InitForChangeOnDate(originalTrn, clonedTrn);
                    break;
                case RenegotiationType.EarlyRedemption:
                    InitForEarlyRedemption(originalTrn, clonedTrn);
                    break;
                case RenegotiationType.CarryForward:
                    InitForCarryForward(originalTrn, clonedTrn);
                    break;
                case RenegotiationType.ChangeParticipants:
                    InitForChangeParticipants(originalTrn, clonedTrn);
                    break;
                case RenegotiationType.ChangeCurrency:
                    InitForChangeCurrency(originalTrn, clonedTrn);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the previous version's flows around the renegotiation date. Non-actual flows on
        /// items at or after the cut are dropped, missing flows on earlier items are generated, the
        /// item on the cut date is recalculated, and the result is saved.
        /// </summary>
        protected override void SyncCashFlowsOfPreviousTrns(TTrn entity) {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            // A version that is not a renegotiation has nothing to resync, and PrevVersion is
            // dereferenced without a check below.
            if (entity.RenegotiationType == RenegotiationType.None)
                return;

            // The calendar comes from the branch of the interest bank account; when there is no
            // interest account, a null branch id is passed.
            var renegocDate = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(
                entity.Accounts.BankAccounts.Interest?.GetAccount().Branch.Id, null);

            var calendar = renegocDate;
            // This date is the new version's start shifted by its deferment, and it is the cut
            // between the old and the new schedule.
            var maturityApplicationDate =
                TrnCalculationHelper.ApplyDeferment(calendar, entity.Properties.StartDate, entity.Setup.Deferment);

            var previousVersion = entity.PrevVersion;
            var schedules = previousVersion.Schedule;
            // When the type generates flows, the item maturing exactly on the cut date is cleared
            // here too. Otherwise only later items are cleared, and the cut-date item is handled
            // separately below.
            var matchingSchedules = previousVersion.GeneralInfo.Type.GenerateFlows
                ? schedules.Where(x => x.MaturityDate >= maturityApplicationDate && x.CashFlows.Count > 0)
                : schedules.Where(x => x.MaturityDate > maturityApplicationDate && x.CashFlows.Count > 0);

            var cfToDelete = new List<CashFlow>();
            
            foreach (var schedule in matchingSchedules) {
                // Actual flows are always kept; ToList snapshots the rest so removing them does
                // not break the enumeration.
                foreach (var cf in schedule.CashFlows.Where(x => x.Status != CashFlowStatus.Actual)
                                           .ToList()) {
                    // Each flow is detached from both the schedule item and the transaction-level
                    // list, and is later deleted from the repository.
                    schedule.CashFlows.Remove(cf);
                    previousVersion.CashFlows.Remove(cf);
                    cfToDelete.Add(cf);
                }
            }

            IList<CashFlow> cfToSave = new List<CashFlow>();
            IList<long> updatedOtherCf = new List<long>();

            // The query is deferred, so it is evaluated after the removals above. Items cleared
            // there mature on or after the cut, so they never qualify.
            var schedulesForSync = schedules
                .Where(x => x.MaturityDate < maturityApplicationDate && x.CashFlows.Count == 0);

            // For types without automatic flows, the previous version takes over the new version's
            // posting window, so the optional-posting filter uses the same bounds.
            if (!previousVersion.GeneralInfo.Type.GenerateFlows) {
                previousVersion.PostCashFlows = entity.PostCashFlows;
                previousVersion.PostMaturityFrom = entity.PostMaturityFrom;
                previousVersion.PostMaturityTo = entity.PostMaturityTo;

                schedulesForSync = GetSchedulesToSyncWhenOptionalPosting(previousVersion, schedulesForSync);
            }

            // Generated flows and ids of updated flows are collected through the ref lists rather
            // than written to the repository here.
            SyncCashFlowsFromSchedule(previousVersion, schedulesForSync, ref cfToSave, ref updatedOtherCf);

            // Changing participants leaves the item on the cut date untouched.
            if (entity.RenegotiationType != RenegotiationType.ChangeParticipants) {
                // This is null when no item matures exactly on the cut date.
                var lastScheduleBeforeRenegotiation = schedules
                    .LastOrDefault(x => x.MaturityDate == maturityApplicationDate);

                // remove manual position that was created by the user, but now when card is deleted holds no meaning
                // same is also performed in initial transaction creation
                if (!previousVersion.GeneralInfo.Type.GenerateFlows && lastScheduleBeforeRenegotiation != null) {
                    // An item with no flows whose date falls outside the posting window, or where
                    // posting is off, is nulled so the recalculation gets no item. Otherwise its
                    // non-actual flows are stripped so they can be rebuilt.
                    if (lastScheduleBeforeRenegotiation.CashFlows.Count == 0
                            && (!entity.PostCashFlows
                                || maturityApplicationDate < entity.PostMaturityFrom
                                || maturityApplicationDate > entity.PostMaturityTo)) {
                        lastScheduleBeforeRenegotiation = default;
                    } else {
                        foreach (var cashFlow in lastScheduleBeforeRenegotiation.CashFlows
                                                                                .Where(x => x.Status != CashFlowStatus.Actual)
                                                                                .ToList()) {
                            lastScheduleBeforeRenegotiation.CashFlows.Remove(cashFlow);
                            previousVersion.CashFlows.Remove(cashFlow);
                            cfToDelete.Add(cashFlow);
                        }
                    }
                }

                // The item passed here may be null, from the lookup or from the branch above.
                RecalcLastScheduleBeforeRenegotiation(previousVersion,
                                                      lastScheduleBeforeRenegotiation,
                                                      entity.RenegotiationType,
                                                      ref cfToSave,
                                                      ref updatedOtherCf);
            }
            
            // New flows are attached only now, so the earlier Remove calls never see them.
            foreach (var cf in cfToSave) {
                previousVersion.CashFlows.Add(cf);
            }

            // Deleting comes before updating, so the removed flows are not written back.
            CashFlowRepository.Delete(cfToDelete);
            CashFlowRepository.Update(previousVersion.CashFlows);

            // If the posting window begins before the previous version's start, it reaches into an
            // older version, so that version is resynced too. This recursion walks back one
            // version per call and stops at a version that is not a renegotiation.
            if (!previousVersion.GeneralInfo.Type.GenerateFlows &&
                entity.PostMaturityFrom < previousVersion.Properties.StartDate) {
                SyncCashFlowsOfPreviousTrns(previousVersion);
            }
        }

        /// <summary>
        /// Gathers fee and penalty cash flows into a new list, restricting them to the posting
        /// window for types that do not generate flows.
        /// </summary>
        protected override IList<CashFlow> SyncOtherCashFlows(TTrn entity, ref IList<long> toUpdate) {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            IList<CashFlow> result = new List<CashFlow>();

            IEnumerable<TFee> fees = entity.Fees;
            IEnumerable<TPenalty> penalties = entity.Penalties;

            if (!entity.GeneralInfo.Type.GenerateFlows) {
                var hasFlowsAlready = entity.CashFlows.Count > 0;

                // With posting off and no flows yet, both sequences are emptied, so the helpers
                // below receive nothing to sync.
                if (!entity.PostCashFlows && !hasFlowsAlready) {
                    fees = fees.Where(_ => false);
                    penalties = penalties.Where(_ => false);
                } else {
                    // Both bounds are inclusive: fees are tested on Date and penalties on
                    // PaymentDate. Example: with a window from 1 Mar to 31 Mar, a fee dated 31 Mar
                    // is kept and one dated 1 Apr is skipped.
                    fees = fees.Where(x => x.Date >= entity.PostMaturityFrom &&
                                           x.Date <= entity.PostMaturityTo);
                    penalties = penalties.Where(x => x.PaymentDate >= entity.PostMaturityFrom &&
                                                     x.PaymentDate <= entity.PostMaturityTo);
                }
            }

            // Both helpers append to the same result list and the same list of ids to update.
            SyncCashFlowsFromFlatFees(entity, fees, ref result, ref toUpdate);
            SyncCashFlowsFromPenalties(entity, penalties, ref result, ref toUpdate);

            return result;
        }

        /// <summary>
        /// The direction is true for financing with prepaid interests, or for a non-financing
        /// transaction with postpaid interests. Example: a postpaid deposit gives true, so IsDebit
        /// is false. PrevVersion must be set.
        /// </summary>
        protected void UpdateDirectionOfRegulatedInterests(TTrn entity) {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            //Regulated interests are always calculated for deposit of borrow two rules apply:
            //1. If it is borrow and account is Prepaid
            //2. If it is Deposit and account is Postpaid
            var direction = (IsFinancing() && entity.PrevVersion.Interests.MaturityDates.Prepaid) ||
                            (!IsFinancing() && !entity.PrevVersion.Interests.MaturityDates.Prepaid);
            entity.RegulatedInterests.Ccy = entity.Properties.TrnCcy;
            entity.RegulatedInterests.IsDebit = !direction;
        }

        /// <inheritdoc />
        public override void InitRegulatedInterests(TTrn nextVersion, bool? isAmount = default, BaseCalendar calendar = null) {
            // Computes the regulated interest for the broken interest period of the previous
            // version. It finds that period, averages the principal over the regulated part,
            // derives the amount or the rate, and writes everything into
            // nextVersion.RegulatedInterests.
            if (nextVersion == null) throw new ArgumentNullException(nameof(nextVersion));

            var prevVersion = nextVersion.PrevVersion;
            var regulatedInterests = nextVersion.RegulatedInterests;

            // The start date is shifted by deferment only when interests are adjusted and a
            // deferment is set; the calendar argument may be null.
            var applicationDate = nextVersion.Properties.StartDate;
            if (nextVersion.Setup.AdjustInterests && nextVersion.Setup.Deferment != TrnPaymentDeferment.None) {
                applicationDate = TrnCalculationHelper.ApplyDeferment(calendar, applicationDate, nextVersion.Setup.Deferment);
            }

            // This must run before the early return below, so the direction and currency are set
            // even when no interest is regulated.
            UpdateDirectionOfRegulatedInterests(nextVersion);

            // Items are ordered by maturity, which the LastOrDefault and Find calls below rely on.
            // Common items are non-regulated items that carry real or theoretical interest.
            var scheduleItems = prevVersion.Schedule.OrderBy(x => x.MaturityDate).ToList();
            var commonSchedules = scheduleItems.Where(x => !x.IsRegulatedInterest && (x.Interest != 0 || x.TheoreticalInterest != 0)).ToList();

            // With no interest items, or with one maturing on the application date, there is no
            // broken period. Only NumberOfDays is reset to 0, and every other field is left as it
            // was.
            if (commonSchedules.Count == 0 || commonSchedules.Any(x => x.MaturityDate.Date == applicationDate.Date)) {
                regulatedInterests.NumberOfDays = 0;
                return;
            }

            // The period start is the last interest item before the application date, else the
            // last drawdown before it, else the last regulated-interest item. Its MaturityDate is
            // used when interests are adjusted or the item is not an interest item, and TheorDate
            // otherwise. Without any such item, the deferred start of the previous version is
            // used.
            var shEndDate =
                commonSchedules.LastOrDefault(x => GetSchDate(x) < applicationDate)
             ?? scheduleItems.LastOrDefault(x => x.Initial > 0 && x.MaturityDate < applicationDate)
             ?? scheduleItems.LastOrDefault(x => x.IsRegulatedInterest && x.Interest != 0 && GetSchDate(x) < applicationDate);

            //Calculate period start date
            DateTime periodStartDate = shEndDate != null ? (prevVersion.Setup.AdjustInterests || !shEndDate.IsInterest ? shEndDate.MaturityDate : shEndDate.TheorDate)
                                     : TrnCalculationHelper.ApplyDeferment(calendar, prevVersion.Properties.StartDate, prevVersion.Setup.Deferment);

            //Calculate period end date
            var startEnd = commonSchedules.Find(x => GetSchDate(x) > periodStartDate);
            // The period end mirrors the start: the first interest item dated after the period
            // start, or else the deferred end of the previous version.
            DateTime periodEndDate = startEnd != null ? (prevVersion.Setup.AdjustInterests || !startEnd.IsInterest ? startEnd.MaturityDate : startEnd.TheorDate)
                                   : TrnCalculationHelper.ApplyDeferment(calendar, prevVersion.Properties.EndDate, prevVersion.Setup.Deferment);

            //If the transaction is Prepayable when count regulated interests normally
            //Prepayable means that we should count interests from the application date not from the last maturity date
            //if it's prepaid we count them from the application date (because that moment is considered as a maturity)
            var regulatedStartDate = prevVersion.Interests.MaturityDates.Prepaid ? applicationDate : periodStartDate;
            // Example: for a period from 1 Jan to 1 Apr with the application date on 15 Feb,
            // postpaid gives 1 Jan to 15 Feb, and prepaid gives 15 Feb to 1 Apr.
            var regulatedEndDate = prevVersion.Interests.MaturityDates.Prepaid ? periodEndDate : applicationDate;

            // Each branch below overwrites this through its out argument.
            var numberOfDays = regulatedInterests.NumberOfDays;

            var precision = prevVersion.Properties.TrnCcy.DecimalsNumber;
            decimal interestRate;
            decimal regulatedAmount;
            decimal prevCcyAmount;

            // Amounts are computed in the previous currency and multiplied by this rate; it is 1
            // when the currency is unchanged.
            var changeCcyRate = nextVersion.Properties.TrnCcy != prevVersion.Properties.TrnCcy ? nextVersion.RegulatedInterests.ChangeCcyRate : 1;

            // Principal movements are signed: drawdowns are positive and amortizations are
            // negative.
            var principalsBeforeDate = scheduleItems
                .Where(x => x.Initial > 0)
                .Select(x => (x.MaturityDate, x.Initial)).ToList();

            principalsBeforeDate.AddRange(scheduleItems
                .Where(x => x.Amortization > 0)
                .Select(x => (x.MaturityDate, -x.Amortization)).ToList());

            // Only movements strictly before the regulated start count. Example: 1000 drawn on 1
            // Jan and 200 amortized on 1 Mar give 1000 for a start on 15 Feb.
            var prevVersionNominalAmount = principalsBeforeDate.Where(x => x.Item1 < regulatedStartDate).Sum(x => x.Item2);

            // An initial bond credit uses its transaction amount in place of the schedule sum.
            if (prevVersion is BondCredit prevBondCredit && prevBondCredit.IsInitialTransaction()) {
                //Bad solution - we take principal amounts from schedule, but not from the last schedule item but from the first and adding it to the count
                //In case with bonds it's very logical to do so because we have multiple schedule items without initial and amortization
                prevVersionNominalAmount = prevVersion.Properties.TrnAmount;
            }

            // Renegotiated versions add their own transaction amount, plus the redemption amount
            // for early redemption, or minus the carried-forward payment for carry forward. An
            // initial transaction adds nothing here.
            if (prevVersion.IsEarlyRedemption()) {
                prevVersionNominalAmount += prevVersion.Properties.TrnAmount + prevVersion.Setup.RedemptionAmount ;
            } else if (prevVersion.IsCarryForward()) {
                prevVersionNominalAmount += prevVersion.Properties.TrnAmount - prevVersion.Setup.CarryForwardPayment;
            } else if (!prevVersion.IsInitialTransaction()) {
                prevVersionNominalAmount += prevVersion.Properties.TrnAmount;
            }

            // For zero coupon, theoretical interest dated up to the regulated start is added to
            // the nominal.
            if (prevVersion.Interests.CalculationMode == InterestsCalculationMode.ZeroCoupon) {
                prevVersionNominalAmount += scheduleItems.Where(x => GetSchDate(x) <= regulatedStartDate).Sum(x => x.TheoreticalInterest);
            }

            // The nominal is passed by ref to the average-weighted-principal helper.
            var prevWeightedAverage = TrnCalculationHelper.GetPeriodAWP(regulatedStartDate, regulatedEndDate, principalsBeforeDate, regulatedInterests.CalcBasis, ref prevVersionNominalAmount);

            // A fixed rate with isAmount set works either way: true derives the rate from the
            // entered amount, and false derives the amount from the entered rate. A null isAmount,
            // or a non-fixed rate, takes the rate from GetInterestRate.
            if (isAmount.HasValue && regulatedInterests.Rates.RateType == RateType.Fixed) {
                if (isAmount.Value) {
                    regulatedAmount = regulatedInterests.Amount;
                    // The entered amount is in the new currency, so it is converted back before
                    // deriving the rate, which is rounded to 6 decimals.
                    prevCcyAmount = regulatedInterests.Amount / changeCcyRate;
                    interestRate = Math.Round(
                            CalcInterestRateByInterestAmount(
                                regulatedStartDate, regulatedEndDate,
                                prevWeightedAverage,
                                regulatedInterests.CalcBasis,
                                prevVersion.Interests.MaturityDates.Prepaid,
                                prevVersion.Interests.Rates.Predetermined,
                                prevCcyAmount,
                                out numberOfDays), 6, MidpointRounding.AwayFromZero);
                    regulatedInterests.Rates.FixedRate = interestRate;
                } else {
                    interestRate = regulatedInterests.Rates.FixedRate;
                    // The rate is a percentage, hence the division by 100. The amount is rounded
                    // to the previous currency's decimals.
                    prevCcyAmount = Math.Round(
                            CalcInterest(regulatedStartDate, regulatedEndDate,
                                prevWeightedAverage,
                                regulatedInterests.CalculationMode,
                                regulatedInterests.CalcBasis,
                                prevVersion.Interests.MaturityDates.Prepaid,
                                interestRate / 100M,
                                prevVersion.Interests.Rates.Predetermined,
                                out numberOfDays)
                        , precision, MidpointRounding.AwayFromZero);
                    // The converted amount is not rounded again after multiplying.
                    regulatedAmount = prevCcyAmount * changeCcyRate;
                }
            } else {
                interestRate = GetInterestRate(regulatedInterests.Rates, regulatedStartDate, regulatedEndDate, prevVersion.Interests.MaturityDates.Prepaid);
                prevCcyAmount = Math.Round(
                    CalcInterest(regulatedStartDate, regulatedEndDate,
                        prevWeightedAverage,
                        regulatedInterests.CalculationMode,
                        regulatedInterests.CalcBasis,
                        prevVersion.Interests.MaturityDates.Prepaid,
                        interestRate / 100M,
                        prevVersion.Interests.Rates.Predetermined,
                        out numberOfDays)
                    , precision, MidpointRounding.AwayFromZero);
                regulatedAmount = prevCcyAmount * changeCcyRate;
            }

            // The stored AWP is converted into the new currency, while PrevCcyAmount keeps the
            // previous-currency value.
            regulatedInterests.ApplicationDate = applicationDate;
            regulatedInterests.StartDate = periodStartDate;
            regulatedInterests.EndDate = periodEndDate;
            regulatedInterests.NumberOfDays = numberOfDays;
            regulatedInterests.CalculatedRate = interestRate;
            regulatedInterests.CalculatedAWP = prevWeightedAverage * changeCcyRate;
            regulatedInterests.Amount = regulatedAmount;
            regulatedInterests.PrevCcyAmount = prevCcyAmount;
        }

        /// <inheritdoc />
        public override CashFlow GetTransactionFlow(TSchedule scheduleItem, ScheduleFlowType flowType) {
            // A null item yields null instead of throwing.
            if (scheduleItem == null)
                return null;

            var entity = scheduleItem.Transaction;

            // Bank accounts are used when the setup asks for them; otherwise the counterparty or
            // company interco accounts are used, depending on the flow type.
            CommonAccountsStructure accountsBasis = entity.Setup.BankAccounts
                ? 
                entity.Accounts.BankAccounts
                : (entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty ?
                entity.Accounts.IntercoAccountsCntrp
                : entity.Accounts.IntercoAccountsCmp);

            // Only interest and amortization flows are looked up; every other flow type returns
            // null.
            switch (flowType) {
                case ScheduleFlowType.Interest:  return GetInterestFlow(scheduleItem, accountsBasis);
                case ScheduleFlowType.Amortization: return GetAmortizationFlow(scheduleItem, accountsBasis);
            }

            return null;
        }

        /// <inheritdoc />
        public override void DeleteCashFlowsImpl(TTrn entity) {
            // Fee links to their cash flows are cleared before the base deletes the flows, so no
            // fee keeps a reference to a removed flow.
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            foreach (var flatFee in entity.Fees) {
                flatFee.CashFlow = null;
            }

            base.DeleteCashFlowsImpl(entity);
        }

        #endregion


        #region GetTransactionFlow - helpers

        private static CashFlow GetInterestFlow(TSchedule scheduleItem, CommonAccountsStructure accountsBasis) {
            // The interest flow is matched on an exact amount equal to the item's Interest and on
            // the interest account; the first match wins, or null is returned.
            return scheduleItem.CashFlows.FirstOrDefault(x => x.TrnAmount == scheduleItem.Interest && x.Account.Id == accountsBasis.Interest.Id);
        }

        private static CashFlow GetAmortizationFlow(TSchedule scheduleItem, CommonAccountsStructure accountsBasis) {
            var transaction = scheduleItem.Transaction;
            // Early-redemption items are matched on the redemption flow code and account instead
            // of the amortization ones.
            var amortFlowCode = scheduleItem.IsEarlyRedemption 
                ? transaction.GeneralInfo.Type.BankFlows.Redemption.Flw 
                : transaction.GeneralInfo.Type.BankFlows.Amortization.Flw;
            var amortAccount = scheduleItem.IsEarlyRedemption 
                ? accountsBasis.Redemption 
                : accountsBasis.Amortization;

            return scheduleItem.CashFlows.FirstOrDefault(x => x.FlowCode == amortFlowCode && x.Account.Id == amortAccount.Id);
        }

        #endregion
        /// <summary>
        /// This is the date interest periods are measured by: the adjusted maturity when interests
        /// are adjusted, and the theoretical date otherwise.
        /// </summary>
        internal static DateTime GetSchDate(TSchedule schedule) {
            return schedule.Transaction.Setup.AdjustInterests
                ? schedule.MaturityDate
                : schedule.TheorDate;
        }
    }
}
