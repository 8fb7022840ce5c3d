/*
 * Rebuilds the payment schedule of a short-term transaction and reads outstanding principal from
 * it. RecalculateSchedule decides which version supplies the setup: normally the transaction
 * itself, but for a change of participants the previous version's setup fills the current
 * version's rows. DoRecalculateSchedule turns the dates into (theoretical date, deferred date)
 * pairs and puts special rows for regulated interest, early redemption or carry-forward at the
 * front. It then walks the periods, reusing or creating rows, and fills principal, interest,
 * amortization, fees, taxes and maturity amount. Rows past the last computed one are removed, and
 * new rows are appended to the result transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
	/// <summary>
	/// Shared schedule logic for short-term transaction repositories; the generic arguments bind
	/// the transaction, schedule row, tax, fee and penalty types to one another.
	/// </summary>
	public abstract class ShortTermTransactionRepository<TTrn, TSchedule, TTax, TFee, TPenalty>
		: TermTransactionRepository<TTrn, TSchedule, ShortTermTransactionSetup, TTax, TFee, TPenalty>,
			IShortTermTransactionRepository<TTrn, TSchedule, TTax, TFee, TPenalty>
		where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
		where TSchedule : BaseShortTermSchedule<TSchedule, TTrn>, new()
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
	{
		protected ShortTermTransactionRepository(Lazy<IInterestRateRepository> interestRateRepo,
			Lazy<IDITransactionBaseBL<TTrn, TSchedule>> dITrnBL)
			: base(interestRateRepo, dITrnBL)
		{
		}

		/// <summary>
		/// Throws on a null entity and does nothing unless the entity has no next version. A
		/// change-participants transaction is computed from its previous version's setup, with the
		/// rows written into the entity itself.
		/// </summary>
		public override void RecalculateSchedule(TTrn entity, bool recalcAll, UpdateInterestRatesFilter ratesFilter = null)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			// All changes are being made in the last transaction version.
			if (GetNextVersion(entity) != null)
			{
				return;
			}

			// Check whether it's change participant transaction
			if (BaseTransactionDIValidator.IsChangeParticipants(entity))
			{
				// Recalculating previous version
				DoRecalculateSchedule(entity.PrevVersion, recalcAll, ratesFilter, entity);
			}
			else
			{
				DoRecalculateSchedule(entity, recalcAll, ratesFilter);
			}
		}

		/// <summary>
		/// entity supplies the setup, dates and rates; resultsEntity receives the rows and defaults
		/// to entity. When they differ, prevSchedules and schedules come from different
		/// transactions.
		/// </summary>
		private void DoRecalculateSchedule(TTrn entity, bool recalcAll, UpdateInterestRatesFilter ratesFilter, TTrn resultsEntity = null)
		{
			// The rolling calendar comes from the branch of the interest bank account; a null
			// branch id is passed when there is no interest account.
			var rollingCalendar = IocContainer
				.Get<IBranchCalendarRepository>()
				.GetMappedCalendarForRollingDate(entity.Accounts.BankAccounts.Interest?.GetAccount().Branch.Id, null);

			if (resultsEntity == null)
			{
				resultsEntity = entity;
			}

			// A value can match only one RenegotiationType, so at most one of these flags is true.
			var isInitialEntity = entity.RenegotiationType == RenegotiationType.None;
			var isChangeOnDateOperation = entity.RenegotiationType == RenegotiationType.ChangeOnDate;
			var isEarlyRedemptionOperation = entity.RenegotiationType == RenegotiationType.EarlyRedemption;
			var isCarryForwardOperation = entity.RenegotiationType == RenegotiationType.CarryForward;
			var isChangeCurrencyOperation = entity.RenegotiationType == RenegotiationType.ChangeCurrency;

			// A BondCredit gets no initial charge row at the start date, and a Discount gets no
			// amortization row at the end date.
			var needCharge = !(entity is Financing.BondCredit);
			var needAmortize = !(entity is Financing.Discount);
			var isChangeParticipantTransaction = !ReferenceEquals(entity, resultsEntity)
				&& BaseTransactionDIValidator.IsChangeParticipants(resultsEntity);

			if (isChangeParticipantTransaction)
			{
				DITrnBL.RecalcForChangeParticipants(resultsEntity);
			}

			// All rows of this run share one global version, one above the previous version's
			// first row; for example, 3 becomes 4. A transaction without a previous version gets
			// 1.
			var globalVersion = (resultsEntity.PrevVersion?.Schedule
					.First()
					.GlobalVersion ?? 0) + 1;

			var changeParticipantsStartDate = resultsEntity.Interests.MaturityDates.FirstDate;

			// Every date below is a pair: Item1 is the theoretical date and Item2 is the date
			// after the payment deferment is applied.
			var bCompTheorDate = BaseTransactionDIValidator.IsInitialTransaction(entity)
				? TrnCalculationHelper.ApplyDeferment(
					rollingCalendar,
					entity.Properties.StartDate,
					entity.Setup.Deferment,
					entity.Properties.StartDate)
				: TrnCalculationHelper.ApplyDeferment(rollingCalendar, entity.Properties.StartDate, entity.Setup.Deferment);
			var startDate = (entity.Properties.StartDate, bCompTheorDate);

			var endDate = (entity.Properties.EndDate,
				TrnCalculationHelper.ApplyDeferment(rollingCalendar, entity.Properties.EndDate, entity.Setup.Deferment));

			// Interest runs between deferred dates only when the setup asks for it and a deferment
			// is configured.
			var adjustInterests = entity.Setup.AdjustInterests && entity.Setup.Deferment != TrnPaymentDeferment.None;
			var prevAdjustInterests = entity.PrevVersion?.Setup.AdjustInterests ?? false;

			var isChangeParticipantsSchedule = isChangeOnDateOperation
			                                   || isEarlyRedemptionOperation
			                                   || isChangeCurrencyOperation;

			var hasPrevInterests = entity.PrevVersion?.Schedule.Any(x =>
				(x.Interest != 0 || x.TheoreticalInterest != 0) && !x.IsRegulatedInterest
				&& x.MaturityDate.Date == startDate.Item2.Date);

			var hasPrevSchedule = isChangeParticipantsSchedule && hasPrevInterests == false;
			if (isChangeParticipantsSchedule)
			{
				DITrnBL.InitRegulatedInterests(entity, null, rollingCalendar);
				// For these operations the value set just above is always replaced: a regulated
				// interest row is added only if InitRegulatedInterests leaves some days to cover.
				hasPrevSchedule = entity.RegulatedInterests.NumberOfDays != 0;
			}

			var hasRedemption = isEarlyRedemptionOperation
			                    && entity.Setup.RedemptionAmount > 0;

			var prepaid = entity.Interests.MaturityDates.Prepaid;
			var periodsDates = TrnCalculationHelper.GetPeriodsDates(entity.Properties.StartDate, entity.Properties.EndDate,
				entity.Interests.MaturityDates.FirstDate, entity.Interests.MaturityDates.Periodicity,
				prepaid, entity.Interests.MaturityDates.EndOfMonth, entity.Setup.Deferment, rollingCalendar);

			// Union drops exact duplicate pairs, so an end date that matches the last regular
			// period yields a single row. The list is then ordered by theoretical date.
			var isInterestTrn = isInitialEntity && needCharge;
			var startDiapason = new List<ValueTuple<DateTime, DateTime>>();
			if (isInterestTrn)
			{
				startDiapason.Add(startDate);
			}

			var endDiapason = new List<ValueTuple<DateTime, DateTime>>();
			if (needAmortize)
			{
				endDiapason.Add(endDate);
			}

			var periods = periodsDates.Union(startDiapason).Union(endDiapason).OrderBy(x => x.Item1).ToList();

			var regInterestIndex = -1;

			if (hasPrevSchedule)
			{
				// The inserted rows all carry the start-date pair; their roles come from the
				// stored indices. With regulated interest and a redemption, row 0 is regulated and
				// row 1 is the redemption.
				periods.Insert(0, startDate);
				regInterestIndex = 0;
			}

			var hasEarlyRedemption = false;
			var earlyRedemptionIndex = -1;
			if (hasRedemption)
			{
				periods.Insert(0, startDate);
				earlyRedemptionIndex = regInterestIndex + 1;
				// A zero remaining amount means the whole principal is redeemed, and the loop
				// stops after the redemption row.
				hasEarlyRedemption = entity.Properties.TrnAmount == decimal.Zero;
			}

			var carryForwardIndex = -1;
			if (isCarryForwardOperation && entity.Setup.CarryForwardPayment != decimal.Zero)
			{
				periods.Insert(0, startDate);
				carryForwardIndex = 0;
			}

			var calculatedSchedules = new List<TSchedule>();
			var prevSchedules = entity.Schedule.OrderBy(x => x.TheorDate).ToList();
			var schedules = resultsEntity.Schedule.OrderBy(x => x.TheorDate).ToList();

			// Only for a carry-forward whose previous version capitalized or globalized interest.
			// The interest of its last row with nonzero interest, by maturity, is carried over
			// unless that row's interest flow is already Actual.
			var hasCollectedInterest = BaseTransactionDIValidator.IsCarryForward(entity) && (entity.PrevVersion.Interests.IsCapitalized || entity.PrevVersion.Interests.IsGlobal);
			decimal collectedInterest = default;
			if (hasCollectedInterest)
			{
				var collectedInterestScheduleInfo = entity.PrevVersion.Schedule
					.OrderBy(x => x.MaturityDate)
					.LastOrDefault(x => x.Interest != 0);

				var collectedInterestFlow = DITrnBL.GetTransactionFlow(collectedInterestScheduleInfo, ScheduleFlowType.Interest);

				if (collectedInterestFlow != null && collectedInterestFlow.Status != CashFlowStatus.Actual)
				{
					collectedInterest = collectedInterestScheduleInfo.Interest;
				}
			}

			// The redeemed or paid-down amount is added back because its own row amortizes it. For
			// example, an amount of 800 with a redemption of 200 gives a basis of 1000, and 800
			// remains after the redemption row.
			var amortizationBasis = entity.Properties.TrnAmount;
			if (isEarlyRedemptionOperation)
			{
				amortizationBasis += entity.Setup.RedemptionAmount;
			}
			else if (isCarryForwardOperation && entity.Setup.CarryForwardPayment < 0)
			{
				amortizationBasis += -entity.Setup.CarryForwardPayment;
			}

			int i = 0, index = 0, regularIntIndex = 0;
			// Rows up to the last one holding an Actual cash flow are kept as they are;
			// recomputation starts after it, or at 0 if there is none.
			var lastCancelledIndex = schedules.FindLastIndex(x =>
				x.CashFlows.Any(flow => flow.Status == CashFlowStatus.Actual));
			var fromIndex = lastCancelledIndex + 1;

			// A partial recalculation keeps the stored theoretical dates of regular rows. Each
			// such period, and its match in periodsDates, is replaced by the stored date and its
			// deferred date. The first row after the custom rows keeps the computed date; for
			// example, one regulated row gives perIdx 2.
			if (!recalcAll)
			{
				var perIdx = schedules.Count(IsCustomSchedule) + 1;
				if (lastCancelledIndex >= perIdx)
				{
					perIdx = lastCancelledIndex + 1;
				}

				while (perIdx < periods.Count)
				{
					var sh = schedules.ElementAtOrDefault(perIdx);
					// A period without its row yet (a new deal's schedule) has no stored date to keep.
					if (sh != null && !IsCustomSchedule(sh))
					{
						if (sh.TheorDate != periods[perIdx].Item1)
						{
							var findIndex = periodsDates.FindIndex(x =>
								x.Item1 == periods[perIdx].Item1 && x.Item2 == periods[perIdx].Item2);
							var newPeriod = (sh.TheorDate,
								TrnCalculationHelper.ApplyDeferment(rollingCalendar, sh.TheorDate, entity.Setup.Deferment));
							periods[perIdx] = newPeriod;
							if (findIndex >= 0)
							{
								periodsDates[findIndex] = newPeriod;
							}
						}
					}

					perIdx++;
				}
			}

			// FindIndex gives -1 when no previous row falls on or after the change date.
			if (isChangeParticipantTransaction)
			{
				// Try to find changed schedule
				index = prevSchedules.FindIndex(x => x.TheorDate >= changeParticipantsStartDate);
			}

			index += fromIndex;
			i += fromIndex;
			var firstIntDate = periodsDates.Select(x => x.Item1).FirstOrDefault();

			// regularIntIndex is the position in periodsDates of the first computed row. For
			// example, with periods [start, p1, p2, p3], lastIndex is 1, so index 2 maps to p2 at
			// position 1.
			var lastIndex = periods.FindLastIndex(x => x.Item1 == firstIntDate);
			if (periodsDates.Count > 0
				&& index > lastIndex)
			{
				regularIntIndex = index - lastIndex;
			}

			// Starting mid-schedule, the basis continues from the previous row's principal less
			// its amortization.
			if (index > 0)
			{
				var prevCalcSchedule = prevSchedules.ElementAtOrDefault(index - 1);
				amortizationBasis = prevCalcSchedule.Principal - prevCalcSchedule.Amortization;
			}

			var hasNotSavedRegLutAWP = false;
			// This holds the zero-coupon interest accrued so far, starting with the kept rows. It
			// can also take the interest the previous zero-coupon version accrued up to the start
			// date, with each version's adjust flag choosing which date is compared.
			decimal regularIntAWP = prevSchedules.Take(fromIndex).Sum(x => x.TheoreticalInterest);
			if (!hasCollectedInterest
			    && !BaseTransactionDIValidator.IsInitialTransaction(entity)
			    && !BaseTransactionDIValidator.IsCarryForward(entity)
			    && BaseTransactionDIValidator.IsZeroCoupon((TTrn)entity.PrevVersion))
			{
				hasNotSavedRegLutAWP = true;
				regularIntAWP += ((TTrn)entity.PrevVersion)
					.Schedule.Where(x => (prevAdjustInterests ? x.MaturityDate : x.TheorDate)
					                     <= (adjustInterests ? startDate.Item2 : startDate.Item1))
					.Sum(x => x.TheoreticalInterest);
			}

			while (index < periods.Count)
			{
				var pay = default(TSchedule);
				if (isChangeParticipantTransaction)
				{
					// For a change of participants, rows are read through their own counter i, so
					// they are written in place starting at fromIndex.
					pay = schedules.ElementAtOrDefault(i++);
				}
				else
				{
					pay = schedules.ElementAtOrDefault(index);
				}

				if (pay == null)
				{
					// New rows are added only after the loop, so the Skip over the schedules
					// snapshot below still matches the stored rows.
					pay = new TSchedule();
					calculatedSchedules.Add(pay);
				}

				// Every flag is set again from the index, so a reused row loses stale roles.
				pay.IsRegulatedInterest = index == regInterestIndex;
				pay.IsEarlyRedemption = index == earlyRedemptionIndex;
				pay.IsCarryForward = index == carryForwardIndex;
				pay.GlobalVersion = globalVersion;

				pay.TheorDate = periods[index].Item1;
				pay.MaturityDate = periods[index].Item2;
				pay.Ccy = entity.Properties.TrnCcy;
				pay.PaymentDate = recalcAll ? pay.MaturityDate : pay.PaymentDate;
				pay.Principal = amortizationBasis;
				pay.AWP = pay.Principal;
				if (BaseTransactionDIValidator.IsZeroCoupon(entity))
				{
					// For a zero coupon, the accrued interest adds to the base, so interest
					// compounds.
					pay.AWP += regularIntAWP;
				}

				var isInterestPeriod = !pay.IsEarlyRedemption && !pay.IsCarryForward
				                       && periodsDates.Any(x =>
					                       x.Item1 == pay.TheorDate && x.Item2 == pay.MaturityDate);
				if (isInterestPeriod
				    && !pay.IsRegulatedInterest)
				{
					var isFirstIntPeriod = regularIntIndex == 0;
					var isLastIntPeriod = regularIntIndex == periodsDates.Count - 1;

					// In arrears a row earns from the previous date, or the start on the first
					// row, up to its own date. Prepaid, it earns from its own date to the next
					// date, or the end date on the last row.
					var previousPeriod = prepaid
						? periodsDates[regularIntIndex]
						: (regularIntIndex > 0 ? periodsDates[regularIntIndex - 1]: startDate);
					var nextPeriod = prepaid
						? (regularIntIndex < periodsDates.Count - 1 ? periodsDates[regularIntIndex + 1] : endDate)
						: periodsDates[regularIntIndex];

					var startPeriod = previousPeriod.Item1;
					var maturityPeriod = nextPeriod.Item1;
					if (adjustInterests)
					{
						startPeriod = previousPeriod.Item2;
						maturityPeriod = nextPeriod.Item2;
					}

					var startBCComp = startPeriod;
					var maturityBCComp = maturityPeriod;

					if (isFirstIntPeriod
						&& hasCollectedInterest
						&& entity.PrevVersion.Interests.IsCapitalized)
					{
						pay.AWP += collectedInterest;
					}

					var calcRates = entity.Interests.Rates;
					if (regularIntIndex == 0 && entity.Interests.BrokenAtBeginning)
					{
						calcRates = entity.Interests.BrokenBeginningRates;
					}
					else if (regularIntIndex == periodsDates.Count - 1 && entity.Interests.BrokenAtEnd)
					{
						calcRates = entity.Interests.BrokenEndRates;
					}

					// A full recalculation fetches every rate and clears manual edits. A partial
					// one refreshes only variable rates whose maturity passes the filter and that
					// were not edited by hand.
					if (recalcAll)
					{
						pay.InterestRate = DITrnBL.GetInterestRate(calcRates, startBCComp, maturityBCComp, prepaid);
						pay.IsManuallyChanged = false;
					}
					else if (calcRates.RateType == RateType.Variable
					         && ratesFilter?.IsValidDate(pay.MaturityDate) == true
					         && !pay.IsManuallyChanged)
					{
						pay.InterestRate = DITrnBL.GetInterestRate(calcRates, startBCComp, maturityBCComp, prepaid);
					}

					// The rate is a percentage, so 2.5 becomes 0.025. The result is rounded to the
					// currency's decimals, away from zero.
					var interest = decimal.Round(DITrnBL.CalcInterest(startBCComp, maturityBCComp, pay.AWP,
						entity.Interests.CalculationMode, entity.Interests.MaturityDates.CalcBasis,
						entity.Interests.MaturityDates.Prepaid, pay.InterestRate / 100, calcRates.Predetermined,
						out var days), pay.Ccy.DecimalsNumber, MidpointRounding.AwayFromZero);
					if (isFirstIntPeriod && hasCollectedInterest)
					{
						interest += collectedInterest;
					}

					// A zero coupon books each period's interest as theoretical and pays the
					// running total on the last period. For example, 10, 11 and 12 give a last-row
					// interest of 33.
					if (BaseTransactionDIValidator.IsZeroCoupon(entity))
					{
						regularIntAWP += interest;
						pay.TheoreticalInterest = isLastIntPeriod ? decimal.Zero : interest;
						pay.Interest = isLastIntPeriod ? regularIntAWP : decimal.Zero;
					}
					else
					{
						pay.Interest = interest;
						pay.TheoreticalInterest = decimal.Zero;
					}

					pay.DaysNumber = days;
					regularIntIndex += 1;
				}
				else if (pay.IsRegulatedInterest)
				{
					var interestRates = entity.RegulatedInterests.Rates;
					// The sign is +1 for a financing debit or a non-financing credit, and -1
					// otherwise.
					var driction = ((DITrnBL.IsFinancing() && entity.RegulatedInterests.IsDebit)
					                || (!DITrnBL.IsFinancing() && !entity.RegulatedInterests.IsDebit))
						? 1
						: -1;

					pay.AWP = entity.RegulatedInterests.CalculatedAWP;
					pay.IsInterest = true;
					pay.IsManuallyChanged = false;
					// Because && binds tighter than ||, a full recalculation always takes the
					// calculated rate.
					pay.InterestRate = recalcAll
					                   || interestRates.RateType == RateType.Variable
					                   && ratesFilter?.IsValidDate(pay.MaturityDate) == true
						? entity.RegulatedInterests.CalculatedRate
						: pay.InterestRate;

					var interest = decimal.Round(driction * entity.RegulatedInterests.Amount,
						pay.Ccy.DecimalsNumber, MidpointRounding.AwayFromZero);

					if (BaseTransactionDIValidator.IsZeroCoupon(entity) && !hasEarlyRedemption)
					{
						regularIntAWP += interest;
						pay.TheoreticalInterest = interest;
						pay.Interest = decimal.Zero;
					}
					else
					{
						pay.Interest = interest;
						pay.TheoreticalInterest = decimal.Zero;
					}

					pay.DaysNumber = entity.RegulatedInterests.NumberOfDays;
				}
				else
				{
					// Initial, end, redemption and carry-forward rows carry no interest.
					pay.IsManuallyChanged = false;
					pay.InterestRate = 0;
					pay.Interest = 0;
					pay.AWP = 0;
					pay.TheoreticalInterest = 0;
					pay.DaysNumber = 0;
				}

				// Because | binds tighter than &&, the test reads: not zero coupon, or a full
				// redemption. In that case the first row pays out the previous version's accrued
				// zero-coupon interest.
				if (hasNotSavedRegLutAWP && index == 0
				    && !BaseTransactionDIValidator.IsZeroCoupon(entity) | hasEarlyRedemption)
				{
					pay.Interest += regularIntAWP;
				}

				pay.IsInterest = isInterestPeriod || pay.Interest != 0;

				// The initial amount is charged only on the first row of an initial transaction. A
				// positive carry-forward payment is booked as an inflow instead.
				if ((isInitialEntity && index == 0) && needCharge)
				{
					pay.Initial = entity.Properties.TrnAmount;
				}
				else if (pay.IsCarryForward && entity.Setup.CarryForwardPayment > 0)
				{
					pay.Initial = entity.Setup.CarryForwardPayment;
				}
				else
				{
					pay.Initial = decimal.Zero;
				}

				if (pay.IsEarlyRedemption)
				{
					pay.Amortization = entity.Setup.RedemptionAmount;
				}
				else if (pay.IsCarryForward && entity.Setup.CarryForwardPayment < 0)
				{
					pay.Amortization = -1 * entity.Setup.CarryForwardPayment;
				}
				else
				{
					var lastPayPeriodIndex = periods.Count - 1;
					if (needAmortize)
					{
						// On a partial recalculation the stored amortization stays, unless it
						// exceeds the basis. The last period always takes the whole remaining
						// basis; for example, a stored 1200 against a basis of 1000 becomes 1000.
						if (recalcAll)
						{
							pay.Amortization = 0;
						}

						if (pay.Amortization > amortizationBasis || index == lastPayPeriodIndex)
						{
							pay.Amortization = amortizationBasis;
						}
					}
				}

				// && binds tighter than ||, so fees and taxes are recalculated when there is no
				// filter, or when the maturity passes the filter and the filter asks for it. Fees
				// are the entries without the Tax flag.
				if (ratesFilter == null || ratesFilter.IsValidDate(pay.MaturityDate) && ratesFilter.RecalcFeesAndTaxes)
				{
					var hasAmortization = pay.Amortization != 0;
					pay.Fees = DITransactionRepositoryHlp.CalcTermTransactionTaxes(entity.Properties.TrnAmount,
						pay.Principal, pay.Interest, pay.Amortization, entity.Taxes.Where(x => !x.Tax).ToList(),
						pay.Ccy.DecimalsNumber, isInterestPeriod, hasAmortization);
					pay.Taxes = DITransactionRepositoryHlp.CalcTermTransactionTaxes(entity.Properties.TrnAmount,
						pay.Principal, pay.Interest, pay.Amortization, entity.Taxes.Where(x => x.Tax).ToList(),
						pay.Ccy.DecimalsNumber, isInterestPeriod, hasAmortization);
				}

				pay.MaturityAmount = pay.Amortization + pay.Interest;

				// For example, amortization 100, interest 5, fees 1 and taxes 0.5 give 106.5 for
				// financing and 103.5 otherwise.
				if (DITrnBL.IsFinancing())
				{
					pay.MaturityAmount += pay.Fees + pay.Taxes;
				}
				else
				{
					pay.MaturityAmount -= pay.Fees + pay.Taxes;
				}

				if (pay.IsEarlyRedemption & hasEarlyRedemption)
				{
					// No amortization after redemption periods
					index++;
					break;
				}

				// The basis left after this row becomes the next row's principal.
				amortizationBasis = pay.Principal - pay.Amortization;
				index++;
			}

			// Stored rows beyond the last computed position have their transactions cleared and
			// are removed from the result transaction.
			var delStart = isChangeParticipantTransaction ? i : index;
			foreach (var item in schedules.Skip(delStart).ToList())
			{
				item.Transactions.Clear();
				resultsEntity.Schedule.Remove(item);
			}

			foreach (var item in calculatedSchedules)
			{
				resultsEntity.Schedule.Add(item);
			}
		}

		public override decimal GetOutstandingPrincipalOnDate(object entity, DateTime date)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			// The cast throws when the object is not this repository's transaction type. For
			// example, with maturities on 10 Jan and 10 Feb, 3 risk days and a date of 12 Jan, the
			// 10 Jan row is returned.
			var trn = (TTrn)entity;
			// Returns the principal of the first row whose maturity plus the risk days falls after
			// the date, or zero once every row is past, the rows taken in date order.
			return trn.Schedule.OrderBy(x => x.MaturityDate).FirstOrDefault(x => x.MaturityDate.AddDays(trn.Setup.RiskDays) > date)?.Principal ?? decimal.Zero;
		}

		/// <summary>
		/// Marks the rows placed before the regular periods; a partial recalculation does not
		/// rewrite their dates.
		/// </summary>
		internal static bool IsCustomSchedule(TSchedule item) =>
			item.IsRegulatedInterest || item.IsCarryForward || item.IsEarlyRedemption;
	}
}
