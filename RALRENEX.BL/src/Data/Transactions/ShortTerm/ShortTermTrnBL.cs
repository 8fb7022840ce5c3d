/*
 * Short-term transaction logic that prepares a new version of a transaction for a renegotiation
 * action, validates the dates such a version may use, and turns schedule lines and penalties into
 * bank and intercompany cash-flow metadata. Each InitFor* method checks the previous version's
 * cash flows, sets PrevVersion and the renegotiation type on the cloned version, and copies or
 * recomputes dates, rates and accounts. It then detaches copied fees and penalties. The cloned
 * version's PrevVersion must be set before InitTransactionWithRegulatedInterests or
 * RecalcForChangeParticipants runs, because both read it. Both clamp the start date through
 * GetValidApplicationDate and take the outstanding principal from CalculateTrnAmount.
 * RecalcLastScheduleBeforeRenegotiation uses DoesScheduleNeedModification to sync cash flows from
 * altered amounts of one schedule line, then puts the line's original amounts back.
 */
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL.Modularity;
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
	/// <summary>
	/// Base logic shared by short-term transaction types; the generic parameters tie the
	/// transaction, its schedule line, tax, flat fee and penalty types to one another, and the
	/// setup type is fixed to ShortTermTransactionSetup.
	/// </summary>
	public abstract class ShortTermTrnBL<TTrn, TSchedule, TTax, TFee, TPenalty> : TermTransactionBL<TTrn, TSchedule, ShortTermTransactionSetup, TTax, TFee, TPenalty> where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
	{
		#region Methodes

		/// <summary>
		/// Only forwards the cash-flow repository, the account-to-cash repository and the entity
		/// enumerator to the base class.
		/// </summary>
		protected ShortTermTrnBL(Lazy<IRepository<BRADEREX.Cash.BL.Data.CashFlow, long>> cashFlowRepo, Lazy<IRepository<BRADEREX.Cash.BL.Setup.Account2Cash, long>> acc2CashRepo, Lazy<BRADEREX.GeneralSetup.BL.IEntityEnumeratorBL> trnEnumBL) : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
		{
		}

		/// <summary>
		/// Counts the payment dates produced for the transaction's period, using the calendar
		/// mapped to the branch of the amortization bank account. For a carry forward it also
		/// derives the carry-forward payment, and for an early redemption with zero amount it
		/// shortens the period to a single day.
		/// </summary>
		public override void CalcNumberOfPayments(TTrn transaction)
		{
			if (transaction == null)
			{
				throw new ArgumentNullException(nameof(transaction));
			}
			IBranchCalendarRepository branchCalendarRepo = IocContainer.Get<IBranchCalendarRepository>();
			var account = transaction.Accounts.BankAccounts.Amortization;
			// When no amortization bank account is set, a null branch id is passed to the calendar
			// lookup.
			BaseCalendar calendar = branchCalendarRepo.GetMappedCalendarForRollingDate(account?.GetAccount().Branch.Id, null);
			DateTime startDate = transaction.Properties.StartDate;
			DateTime endDate = transaction.Properties.EndDate;
			DateTime firstPaymentDate = transaction.Interests.MaturityDates.FirstDate;
			TrnPeriodicity periodicity = transaction.Interests.MaturityDates.Periodicity;
			bool prepaid = transaction.Interests.MaturityDates.Prepaid;
			bool endOfMonth = transaction.Interests.MaturityDates.EndOfMonth;
			TrnPaymentDeferment deferment = transaction.Setup.Deferment;
			BaseCalendar baseCalendar = calendar;
			var dates = TrnCalculationHelper.GetPeriodsDates(startDate, endDate, firstPaymentDate, periodicity, prepaid, endOfMonth, deferment, baseCalendar);
			// The count is every date returned, so prepaid, end-of-month and deferment settings
			// affect it only through the helper's output.
			transaction.Interests.MaturityDates.NumberOfPayments = dates.Count;
			if (transaction.IsCarryForward())
			{
				// Carry-forward payment is the amount not covered by the previous version's last
				// amortization, e.g. amount 1000 and last amortization 400 give 600.
				decimal amortizationAmount = GetLastAmortization(transaction.PrevVersion);
				transaction.Setup.CarryForwardPayment = transaction.Properties.TrnAmount - amortizationAmount;
			}
			// An early redemption sets TrnAmount to 0 in InitTransactionWithRegulatedInterests,
			// which is the case that reaches this branch.
			if (transaction.IsEarlyRedemption() && transaction.Properties.TrnAmount == 0)
			{
				// End date equal to start date leaves no running period after the redemption.
				transaction.Properties.EndDate = transaction.Properties.StartDate;
			}
		}

		/// <summary>
		/// Clamps defaultDate into the window in which the previous version can be renegotiated and
		/// returns the lower bound with its error message and the upper bound. Example: start 1
		/// Jan, end 31 Jan, last actual flow on 10 Jan give a window of 11 Jan to 30 Jan. A default
		/// of 5 Jan returns 11 Jan, and a default of 3 Feb returns 30 Jan.
		/// </summary>
		internal static DateTime GetValidApplicationDate(TTrn prevTrn, DateTime defaultDate, out (DateTime MinDate, string ErrorMessage) minValidDate, out DateTime maxValidDate)
		{
			if (prevTrn == null)
			{
				throw new ArgumentNullException(nameof(prevTrn));
			}
			// The earliest date is the day after the start, paired with the message used when no
			// day is left.
			minValidDate = (prevTrn.Properties.StartDate.AddDays(1), SR.TransactionWasEntirelyRedeemed);

			var cashFlows = prevTrn.CashFlows;

			if (cashFlows.Any(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual))
			{
				// Sorting by value date before Last picks the latest value date among actual
				// flows; the bound is the day after it.
				DateTime actualMaturity = cashFlows
				.OrderBy(x => x.ValueDate)
				.ToList()
				.Last(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual).ValueDate.AddDays(1);

				// The later of the two bounds wins, and on a tie the actual-maturity message is
				// kept, so the thrown text names the rule that actually limits the date.
				minValidDate = minValidDate.MinDate > actualMaturity ? minValidDate : (actualMaturity, SR.ErrorRenegotiationLastMaturityIsActual);
			}

			// The latest date is the day before the end, so the renegotiated version always starts
			// before the previous one ends.
			maxValidDate = prevTrn.Properties.EndDate.AddDays(-1);
			if (minValidDate.MinDate > maxValidDate)
			{
				// Thrown when the window is empty, e.g. an end date on the day after the start
				// date.
				throw new ValidationException(minValidDate.ErrorMessage);
			}
			DateTime validDate = defaultDate > minValidDate.MinDate ? defaultDate : minValidDate.MinDate;
			if (validDate > maxValidDate)
			{
				validDate = maxValidDate;
			}
			return validDate;
		}

		/// <summary>
		/// Returns the principal of the first schedule line, by maturity, that falls after the
		/// application date, or on it when prepaidAmortization is true. Example: lines on 31 Jan
		/// (principal 1000) and 28 Feb (principal 800) with date 31 Jan give 800, or 1000 if
		/// prepaid. If no line qualifies, First throws InvalidOperationException.
		/// </summary>
		protected decimal CalculateTrnAmount(DateTime applicationDate, ISet<TSchedule> scheduleItems, bool prepaidAmortization = false)
		{
			return scheduleItems.OrderBy(x => x.MaturityDate).First(x => prepaidAmortization ? x.MaturityDate >= applicationDate : x.MaturityDate > applicationDate).Principal;
		}

		/// <summary>
		/// When less than a month remains before maxDate, the first payment is pinned to maxDate
		/// (start 20 Mar, max 10 Apr gives 10 Apr). Otherwise default(DateTime) is returned, e.g.
		/// for start 1 Mar and max 30 Jun.
		/// </summary>
		protected DateTime GetValidFirstPaymentDate(DateTime startDate, DateTime maxDate)
		{
			if (startDate.AddMonths(1) > maxDate)
			{
				return maxDate;
			}
			return default;
		}

		/// <summary>
		/// Prepares the cloned version for a change on date: it starts now, carries the previous
		/// rates, calculation basis and calculation mode as regulated interests, and gets a start
		/// date and amount adjusted by InitTransactionWithRegulatedInterests.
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

			// The count guard matters because All is true for an empty sequence, so a transaction
			// without cash flows would otherwise be rejected.
			if (cashFlows.Count > 0)
			{
				if (cashFlows.All(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual))
				{
					throw new ValidationException("Transaction is not available for Change on Date action.");
				}
			}

			// PrevVersion must be set before InitTransactionWithRegulatedInterests, which reads it
			// for the date window, the calendar fallback and the schedule.
			clonedTrn.PrevVersion = prevTrn;
			clonedTrn.RenegotiationType = RenegotiationType.ChangeOnDate;
			// This is only the proposed date; InitTransactionWithRegulatedInterests clamps it and
			// may move it back.
			clonedTrn.Properties.StartDate = DateTime.UtcNow;
			IocContainer.Get<IMapperHelper>().GlobalMapper.Map(prevTrn.Interests.Rates, clonedTrn.RegulatedInterests.Rates);
			clonedTrn.RegulatedInterests.CalcBasis = prevTrn.Interests.MaturityDates.CalcBasis;
			clonedTrn.RegulatedInterests.CalculationMode = prevTrn.Interests.CalculationMode;
			InitTransactionWithRegulatedInterests(clonedTrn);
			// Read after the call so TrnDate and the first payment date use the adjusted start
			// date.
			DateTime validDate = clonedTrn.Properties.StartDate;
			clonedTrn.Properties.TrnDate = validDate;
			clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(validDate, prevTrn.Properties.EndDate);

			// Параметры flows	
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
		/// Prepares the cloned version for an early redemption. It follows the same date and
		/// interest steps as change on date, then sets the redemption currency and fills the
		/// redemption and penalty accounts used later by GetScheduleFlowsMeta and
		/// GetPenaltyFlowsMeta.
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
				// Same guard as for the other actions: an empty flow list passes, and a fully
				// actual one is rejected.
				if (cashFlows.All(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual))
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
			// For this type, InitTransactionWithRegulatedInterests stores the outstanding
			// principal as RedemptionAmount and sets TrnAmount to 0.
			InitTransactionWithRegulatedInterests(clonedTrn);
			DateTime validDate = clonedTrn.Properties.StartDate;
			clonedTrn.Properties.TrnDate = validDate;

			// Redemption is made in the currency of the original transaction.
			clonedTrn.Setup.RedemptionCcy = originalTrn.Properties.TrnCcy;

			clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(validDate, originalTrn.Properties.EndDate);

			// Where the original has no redemption or penalty account, the amortization account of
			// the same group is used instead.
			clonedTrn.Accounts.BankAccounts.Redemption = originalTrn.Accounts.BankAccounts.Redemption ?? originalTrn.Accounts.BankAccounts.Amortization;
			clonedTrn.Accounts.BankAccounts.Penalty = originalTrn.Accounts.BankAccounts.Penalty ?? originalTrn.Accounts.BankAccounts.Amortization;

			// Интеркомпани счета
			clonedTrn.Accounts.IntercoAccountsCmp.Redemption = originalTrn.Accounts.IntercoAccountsCmp.Redemption ?? originalTrn.Accounts.IntercoAccountsCmp.Amortization;
			// Same fallback for each intercompany side, so early redemption and penalty flows
			// still have an account.
			clonedTrn.Accounts.IntercoAccountsCmp.Penalty = originalTrn.Accounts.IntercoAccountsCmp.Penalty ?? originalTrn.Accounts.IntercoAccountsCmp.Amortization;
			clonedTrn.Accounts.IntercoAccountsCntrp.Redemption = originalTrn.Accounts.IntercoAccountsCntrp.Redemption ?? originalTrn.Accounts.IntercoAccountsCntrp.Amortization;
			clonedTrn.Accounts.IntercoAccountsCntrp.Penalty = originalTrn.Accounts.IntercoAccountsCntrp.Penalty ?? originalTrn.Accounts.IntercoAccountsCntrp.Amortization;

			// Параметры flows	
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
		/// Prepares a carry forward: the new version starts at the last amortization maturity of
		/// the original, runs one period, and takes that amortization as its amount. Unlike the
		/// other actions it does not recalculate regulated interests.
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
				// Rejected once every cash flow of the original is actual.
				if (cashFlows.All(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual))
				{
					throw new ValidationException("Transaction is not available for Carry Forward action. It's already Settled.");
				}
			}

			// The last line by maturity with a positive amortization; Last throws
			// InvalidOperationException if the schedule has no such line.
			var maturity = originalTrn.Schedule.OrderBy(x => x.MaturityDate).Last(x => x.Amortization > 0);

			// A carry forward is only possible while that amortization has not been settled; a
			// missing flow does not block it.
			if (GetTransactionFlow(maturity, ScheduleFlowType.Amortization)?.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual)
			{
				throw new ValidationException("Amortization maturity is actual, Carry Forward action is not possible.");
			}

			decimal amortizationRealAmount = maturity.Amortization;
			DateTime amortizationMaturityDate = maturity.MaturityDate;

			// Новое Начало у CF = новое окончание RF-транши
			clonedTrn.RenegotiationType = RenegotiationType.CarryForward;
			clonedTrn.PrevVersion = originalTrn;
			// Start date and trade date both equal the amortization maturity, so the carried
			// amount continues from the day it falls due.
			clonedTrn.Properties.StartDate = amortizationMaturityDate;
			clonedTrn.Properties.TrnDate = amortizationMaturityDate;
			// End date is one period later. If GetMonthsInPeriod gives 3 for the periodicity, 31
			// Mar becomes 30 Jun, because AddMonths clamps to the month's last day.
			clonedTrn.Properties.EndDate = amortizationMaturityDate.AddMonths(TrnCalculationHelper.GetMonthsInPeriod(originalTrn.Interests.MaturityDates.Periodicity));
			clonedTrn.Properties.TrnAmount = amortizationRealAmount;
			// Reset here; CalcNumberOfPayments derives it again from the previous version's last
			// amortization.
			clonedTrn.Setup.CarryForwardPayment = 0m;
			clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(amortizationMaturityDate, clonedTrn.Properties.EndDate);
			var flLine = clonedTrn.FinancialLine;
			// The financial line is dropped when its validity window, bounds included, does not
			// contain the new start date; with no financial line both lifted comparisons are false
			// and nothing changes.
			if (flLine?.FinancialLine.ValidityFrom > amortizationMaturityDate || flLine?.FinancialLine.ValidityTo < amortizationMaturityDate)
			{
				clonedTrn.FinancialLine = null;
			}

			// Параметры flows	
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
		/// Prepares a change of participants: the amount and remaining schedule are carried over by
		/// RecalcForChangeParticipants instead of being recomputed through regulated interests.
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
				if (cashFlows.All(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual))
				{
					throw new ValidationException("Transaction is not available for Change Participants action. It's already Settled.");
				}
			}

			clonedTrn.RenegotiationType = RenegotiationType.ChangeParticipants;
			clonedTrn.PrevVersion = prevTrn;
			clonedTrn.Properties.StartDate = DateTime.UtcNow;
			IocContainer.Get<IMapperHelper>().GlobalMapper.Map(prevTrn.Interests.Rates, clonedTrn.RegulatedInterests.Rates);
			// Needs PrevVersion, set just above, and moves StartDate into the valid window before
			// TrnDate copies it.
			RecalcForChangeParticipants(clonedTrn);
			clonedTrn.Properties.TrnDate = clonedTrn.Properties.StartDate;

			// Параметры flows	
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
		/// Prepares a change of currency with the same date, rate and calculation steps as change
		/// on date. InitTransactionWithRegulatedInterests then stores the outstanding principal as
		/// PrevCcyAmount.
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
				if (cashFlows.All(x => x.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual))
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
			// TrnAmount is set by that call only when the currency is unchanged.
			InitTransactionWithRegulatedInterests(clonedTrn);
			DateTime validDate = clonedTrn.Properties.StartDate;
			clonedTrn.Properties.TrnDate = validDate;
			clonedTrn.Interests.MaturityDates.FirstDate = GetValidFirstPaymentDate(validDate, prevTrn.Properties.EndDate);

			// Snapshot before removal, and each fee is detached from its previous flow, as in the
			// other actions.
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
		/// Carries the previous version's amount forward and points the first payment at the first
		/// remaining schedule date. It counts the remaining lines with non-zero interest. Example:
		/// theoretical dates 31 Jan, 28 Feb, 31 Mar and a start date of 10 Feb give a first date of
		/// 28 Feb and at most two payments.
		/// </summary>
		public override void RecalcForChangeParticipants(TTrn nextVersion)
		{
			if (nextVersion == null)
			{
				throw new ArgumentNullException(nameof(nextVersion));
			}

			TTrn prevVersion = nextVersion.PrevVersion;
			// Only the clamped date is used; the window bounds are discarded.
			nextVersion.Properties.StartDate = GetValidApplicationDate(prevVersion, nextVersion.Properties.StartDate, out var _, out var _);
			DateTime applicationDate = nextVersion.Properties.StartDate;
			var firstSchedule = prevVersion.Schedule.OrderBy(x => x.TheorDate).ToList();
			// A line on the application date counts only for prepaid interest; if no line
			// qualifies, First throws InvalidOperationException.
			var firstInterest = firstSchedule.First(x => prevVersion.Interests.MaturityDates.Prepaid ? x.TheorDate >= applicationDate : x.TheorDate > applicationDate);

			nextVersion.Properties.TrnAmount = prevVersion.Properties.TrnAmount;
			nextVersion.Interests.MaturityDates.FirstDate = firstInterest.TheorDate;
			// Lines whose interest is zero are not counted as payments.
			nextVersion.Interests.MaturityDates.NumberOfPayments = firstSchedule.Where(x => x.Interest != 0 && x.TheorDate >= firstInterest.TheorDate).Count();
		}

		/// <summary>
		/// Clamps the start date, steps it back until the deferred date fits the window, then sets
		/// the amount fields for the action type from the outstanding principal. Finally it passes
		/// the calendar to InitRegulatedInterests.
		/// </summary>
		public override void InitTransactionWithRegulatedInterests(TTrn nextVersion, bool? isAmount = default, BaseCalendar calendar = default)
		{
			if (nextVersion is null)
			{
				throw new ArgumentNullException(nameof(nextVersion));
			}

			TTrn prevVersion = nextVersion.PrevVersion;

			// Without a calendar, it uses the one mapped to the branch of the interest bank
			// account's master, from this version or else the previous one.
			if (calendar == default)
			{
				var interestAccount = nextVersion.Accounts.BankAccounts.Interest ?? prevVersion.Accounts.BankAccounts.Interest;
				// If the unproxied master is not an Account, the cast gives null and the lookup
				// gets a null branch.
				var bank = IocContainer.Get<ISessionHelper>().Unproxy(interestAccount?.Master) as BRADEREX.GeneralSetup.BL.Account;
				calendar = IocContainer.Get<IBranchCalendarRepository>().GetMappedCalendarForRollingDate(bank?.Branch, null);
			}
			DateTime validDate = GetValidApplicationDate(prevVersion, nextVersion.Properties.StartDate, out var interval, out var maxValidDate);
			DateTime finalDate;
			// Example: with a window ending 30 Jan, if deferment moves 29 Jan to 1 Feb, the date
			// steps back to 28 Jan and is tried again. The loop ends once the deferred date fits
			// or the date drops below the lower bound.
			do
			{
				finalDate = TrnCalculationHelper.ApplyDeferment(calendar, validDate, nextVersion.Setup.Deferment, prevVersion.Properties.StartDate);
				if (finalDate > maxValidDate)
				{
					// When the window holds a single day there is no earlier day to try, so the
					// method fails at once.
					if (interval.MinDate == maxValidDate)
					{
						throw new ValidationException(interval.ErrorMessage);
					}
					validDate = validDate.AddDays(-1);
				}
				else
				{
					break;
				}
			} while (validDate >= interval.MinDate);

			// Reached when every candidate down to the lower bound still defers past the upper
			// bound.
			if (finalDate > maxValidDate)
			{
				throw new ValidationException(interval.ErrorMessage);
			}
			// StartDate keeps the undeferred date, while the amounts below use the deferred date.
			nextVersion.Properties.StartDate = validDate;
			if (nextVersion.IsEarlyRedemption())
			{
				// The principal outstanding at the deferred date becomes the redemption amount; a
				// zero TrnAmount later makes CalcNumberOfPayments shorten the period.
				nextVersion.Setup.RedemptionAmount = CalculateTrnAmount(finalDate, prevVersion.Schedule);
				nextVersion.Properties.TrnAmount = 0;
			}
			else if (nextVersion.IsChangeCurrency())
			{
				nextVersion.Setup.PrevCcyAmount = CalculateTrnAmount(finalDate, prevVersion.Schedule);
				// The amount is copied only when the currency stays the same; a different currency
				// leaves TrnAmount as it was.
				if (nextVersion.Properties.TrnCcy == prevVersion.Properties.TrnCcy)
				{
					nextVersion.Properties.TrnAmount = nextVersion.Setup.PrevCcyAmount;
				}
			}
			else
			{
				// Every other action, including change on date, restarts from the outstanding
				// principal.
				nextVersion.Properties.TrnAmount = CalculateTrnAmount(finalDate, prevVersion.Schedule);
			}
			InitRegulatedInterests(nextVersion, isAmount, calendar);
		}

		#region протектед

		/// <summary>
		/// Builds the flow metadata for one schedule line: an initial or an amortization flow
		/// (initial takes precedence), then interest, fees and taxes. Each is added for the bank
		/// account when enabled and for the intercompany accounts when enabled, either per side or
		/// from the chart.
		/// </summary>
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

			var metas = new List<ScheduleFlowMeta>();
			// Netting folds interest into the principal flow only when a principal flow exists and
			// the interest is not regulated. Example: initial 1000 and interest 50 give one
			// initial flow of 950, and amortization 1000 with interest 50 give 1050. The separate
			// interest flow is then skipped.
			bool areNetFlows = entity.Setup.NetFlows && pay.Interest != 0 && !pay.IsRegulatedInterest && (pay.Initial > 0 || pay.Amortization > 0);

			if (pay.Initial > 0)
			{
				var amount = areNetFlows ? pay.Initial - pay.Interest : pay.Initial;
				var flowType = ScheduleFlowType.Initial;

				// The bank flow is added even when the account is null; GetScheduleFlowMeta
				// receives it as is.
				if (entity.Setup.BankAccounts)
				{
					ScheduleFlowMeta bankInitial = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Initial, amount, entity.GeneralInfo.Type.BankFlows.Initial, entity.Setup.BankQPs.Initial, entity.Properties.TrnCcy, pay.PaymentDate, flowType);
					metas.Add(bankInitial);
				}

				// The bank flow's direction decides the pairing: with a credit bank flow the
				// company side gets the initial credit flow and the counterparty the debit flow,
				// otherwise they swap.
				if (entity.Setup.IntercoAccounts)
				{
					(IntercoFlowData credit, IntercoFlowData debit) = entity.GeneralInfo.Type.BankFlows.Initial.Flw.FlowSubcategory.Direction == BRADEREX.GeneralSetup.BL.TrxDirection.Credit
						? (entity.GeneralInfo.Type.IntercoFlows.InitialCredit, entity.GeneralInfo.Type.IntercoFlows.InitialDebit)
						: (entity.GeneralInfo.Type.IntercoFlows.InitialDebit, entity.GeneralInfo.Type.IntercoFlows.InitialCredit);
					var companyInitialAccount = entity.Accounts.IntercoAccountsCmp.Initial;
					var counterpartyInitialAccount = entity.Accounts.IntercoAccountsCntrp.Initial;

					// Without the chart, IntercoFlowsType selects company, counterparty or both
					// sides. With the chart, a single helper call returns the metadata for both
					// accounts.
					if (!entity.Setup.IntercoChart)
					{
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Company || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta companyInitial = GetScheduleFlowMeta(companyInitialAccount, amount, credit, entity.Setup.IntercoCmpQPs.Initial, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(companyInitial);
						}
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta counterpartyInitial = GetScheduleFlowMeta(counterpartyInitialAccount, amount, debit, entity.Setup.IntercoCntrpQPs.Initial, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(counterpartyInitial);
						}
					}
					else
					{
						IReadOnlyList<ScheduleFlowMeta> intercoMetaFromChart = GetIntercoFlowsDataFromChart(
						amount,
						entity.Properties.TrnCcy,
						entity.Participants.Company.Id,
						entity.Participants.Counterparty.Id,
						companyInitialAccount,
						counterpartyInitialAccount,
						entity.Setup.IntercoCmpQPs.Initial,
						entity.Setup.IntercoCntrpQPs.Initial,
						pay.PaymentDate,
						(credit, debit),
						flowType
						);
						metas.AddRange(intercoMetaFromChart);
					}
				}
			}
			else if (pay.Amortization > 0)
			{
				// Amortization repays principal, so netted interest is added to it rather than
				// subtracted.
				var amount = areNetFlows ? pay.Amortization + pay.Interest : pay.Amortization;
				// Early-redemption lines use the redemption account, quotation place and flow
				// type, which InitForEarlyRedemption falls back to the amortization ones when
				// unset.
				Account2DI account = pay.IsEarlyRedemption ? entity.Accounts.BankAccounts.Redemption : entity.Accounts.BankAccounts.Amortization;
				BRADEREX.GeneralSetup.BL.QuotationPlace quotationPlace = pay.IsEarlyRedemption ? entity.Setup.BankQPs.Redemption : entity.Setup.BankQPs.Amortization;
				BankFlowData bankFlowValue = pay.IsEarlyRedemption ? entity.GeneralInfo.Type.BankFlows.Redemption : entity.GeneralInfo.Type.BankFlows.Amortization;
				var flowType = ScheduleFlowType.Amortization;

				if (entity.Setup.BankAccounts)
				{
					ScheduleFlowMeta bankMeta = GetScheduleFlowMeta(account, amount, bankFlowValue, quotationPlace, entity.Properties.TrnCcy, pay.PaymentDate, flowType);
					metas.Add(bankMeta);
				}

				if (entity.Setup.IntercoAccounts)
				{
					// Same direction rule as for the initial flow, applied to the redemption or
					// amortization flow pair.
					var isCredit = bankFlowValue.Flw.FlowSubcategory.Direction == BRADEREX.GeneralSetup.BL.TrxDirection.Credit;
					var credit = pay.IsEarlyRedemption ? entity.GeneralInfo.Type.IntercoFlows.RedemptionCredit : entity.GeneralInfo.Type.IntercoFlows.AmortizationCredit;
					var debit = pay.IsEarlyRedemption ? entity.GeneralInfo.Type.IntercoFlows.RedemptionDebit : entity.GeneralInfo.Type.IntercoFlows.AmortizationDebit;
					(IntercoFlowData credit, IntercoFlowData debit) intercoFlows = isCredit
						? (credit, debit)
						: (debit, credit);
					Account2DI companyAmortizationAccount = pay.IsEarlyRedemption ? entity.Accounts.IntercoAccountsCmp.Redemption : entity.Accounts.IntercoAccountsCmp.Amortization;
					Account2DI counterpartyAmortizationAccount = pay.IsEarlyRedemption ? entity.Accounts.IntercoAccountsCntrp.Redemption : entity.Accounts.IntercoAccountsCntrp.Amortization;
					BRADEREX.GeneralSetup.BL.QuotationPlace companyQuotationPlace = pay.IsEarlyRedemption ? entity.Setup.IntercoCmpQPs.Redemption : entity.Setup.IntercoCmpQPs.Amortization;
					BRADEREX.GeneralSetup.BL.QuotationPlace counterpartyQuotationPlace = pay.IsEarlyRedemption ? entity.Setup.IntercoCntrpQPs.Redemption : entity.Setup.IntercoCntrpQPs.Amortization;

					if (!entity.Setup.IntercoChart)
					{
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Company || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta companyMeta = GetScheduleFlowMeta(companyAmortizationAccount, amount, intercoFlows.credit, companyQuotationPlace, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(companyMeta);
						}
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta counterpartyMeta = GetScheduleFlowMeta(counterpartyAmortizationAccount, amount, intercoFlows.debit, counterpartyQuotationPlace, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(counterpartyMeta);
						}
					}
					else
					{
						IReadOnlyList<ScheduleFlowMeta> intercoMeta = GetIntercoFlowsDataFromChart(
							amount,
							entity.Properties.TrnCcy,
							entity.Participants.Company.Id,
							entity.Participants.Counterparty.Id,
							companyAmortizationAccount,
							counterpartyAmortizationAccount,
							companyQuotationPlace,
							counterpartyQuotationPlace,
							pay.PaymentDate,
							intercoFlows,
							flowType);
						metas.AddRange(intercoMeta);
					}
				}
			}

			// Only runs when interest was not netted into a principal flow above.
			if (!areNetFlows && pay.Interest != 0)
			{
				// The amount is always positive; the sign selects direction. Positive interest on
				// financing, or negative interest otherwise, uses the debit flow, and all other
				// cases use the credit flow.
				var amount = Math.Abs(pay.Interest);
				BankFlowData bankFlowValue = (IsFinancing() && pay.Interest > 0)
					|| (!IsFinancing() && pay.Interest < 0) ? entity.GeneralInfo.Type.BankFlows.InterestsDebit : entity.GeneralInfo.Type.BankFlows.InterestsCredit;
				var flowType = ScheduleFlowType.Interest;

				if (entity.Setup.BankAccounts)
				{
					ScheduleFlowMeta bankMeta = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Interest, amount, bankFlowValue, entity.Setup.BankQPs.Interest, entity.Properties.TrnCcy, pay.PaymentDate, flowType);
					metas.Add(bankMeta);
				}
				// The intercompany pair follows the direction of the chosen interest bank flow.
				if (entity.Setup.IntercoAccounts)
				{
					(IntercoFlowData credit, IntercoFlowData debit) = bankFlowValue.Flw.FlowSubcategory.Direction == BRADEREX.GeneralSetup.BL.TrxDirection.Credit
						? (entity.GeneralInfo.Type.IntercoFlows.InterestsCredit, entity.GeneralInfo.Type.IntercoFlows.InterestsDebit)
						: (entity.GeneralInfo.Type.IntercoFlows.InterestsDebit, entity.GeneralInfo.Type.IntercoFlows.InterestsCredit);
					Account2DI companyInterestAccount = entity.Accounts.IntercoAccountsCmp.Interest;
					Account2DI counterpartyInterestAccount = entity.Accounts.IntercoAccountsCntrp.Interest;

					if (!entity.Setup.IntercoChart)
					{
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Company || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta companyIterest = GetScheduleFlowMeta(
							 companyInterestAccount, amount, credit, entity.Setup.IntercoCmpQPs.Interest, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(companyIterest);
						}
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta counterpartyIterest = GetScheduleFlowMeta(
							 counterpartyInterestAccount, amount, debit, entity.Setup.IntercoCntrpQPs.Interest, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(counterpartyIterest);
						}
					}
					else
					{
						IReadOnlyList<ScheduleFlowMeta> intercoMeta = GetIntercoFlowsDataFromChart(
							amount,
							entity.Properties.TrnCcy,
							entity.Participants.Company.Id,
							entity.Participants.Counterparty.Id,
							companyInterestAccount,
							counterpartyInterestAccount,
							entity.Setup.IntercoCmpQPs.Interest,
							entity.Setup.IntercoCntrpQPs.Interest,
							pay.PaymentDate,
							(credit, debit),
							flowType);
						metas.AddRange(intercoMeta);
					}
				}
			}

			// Fee flows are only built for a positive fee total.
			if (pay.Fees > 0)
			{
				var amount = Math.Abs(pay.Fees);
				var flowType = ScheduleFlowType.Fee;

				if (entity.Setup.BankAccounts)
				{
					ScheduleFlowMeta bankMeta = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Fee, amount, entity.GeneralInfo.Type.BankFlows.Fee, entity.Setup.BankQPs.Fee, entity.Properties.TrnCcy, pay.PaymentDate, flowType);
					metas.Add(bankMeta);
				}
				// Fees have no direction swap: the company side always takes the fee credit flow
				// and the counterparty the fee debit flow.
				if (entity.Setup.IntercoAccounts)
				{
					(IntercoFlowData credit, IntercoFlowData debit) = (entity.GeneralInfo.Type.IntercoFlows.FeeCredit, entity.GeneralInfo.Type.IntercoFlows.FeeDebit);
					Account2DI companyFeeAccount = entity.Accounts.IntercoAccountsCmp.Fee;
					Account2DI counterpartyFeeAccount = entity.Accounts.IntercoAccountsCntrp.Fee;

					if (!entity.Setup.IntercoChart)
					{
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Company || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta companyFee = GetScheduleFlowMeta(
							companyFeeAccount, amount, credit, entity.Setup.IntercoCmpQPs.Fee, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(companyFee);
						}
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta counterpartyFee = GetScheduleFlowMeta(
							counterpartyFeeAccount, amount, debit, entity.Setup.IntercoCntrpQPs.Fee, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(counterpartyFee);
						}
					}
					else
					{
						IReadOnlyList<ScheduleFlowMeta> intercoMeta = GetIntercoFlowsDataFromChart(
							amount,
							entity.Properties.TrnCcy,
							entity.Participants.Company.Id,
							entity.Participants.Counterparty.Id,
							companyFeeAccount,
							counterpartyFeeAccount,
							entity.Setup.IntercoCmpQPs.Fee,
							entity.Setup.IntercoCntrpQPs.Fee,
							pay.PaymentDate,
							(credit, debit),
							flowType);
						metas.AddRange(intercoMeta);
					}
				}
			}
			// Taxes follow the same fixed pairing as fees and are only built for a positive total.
			if (pay.Taxes > 0)
			{
				var amount = Math.Abs(pay.Taxes);
				var flowType = ScheduleFlowType.Tax;
				if (entity.Setup.BankAccounts)
				{
					ScheduleFlowMeta bankMeta = GetScheduleFlowMeta(entity.Accounts.BankAccounts.Tax, amount, entity.GeneralInfo.Type.BankFlows.Tax, entity.Setup.BankQPs.Tax, entity.Properties.TrnCcy, pay.PaymentDate, flowType);
					metas.Add(bankMeta);
				}
				if (entity.Setup.IntercoAccounts)
				{
					(IntercoFlowData credit, IntercoFlowData debit) = (entity.GeneralInfo.Type.IntercoFlows.TaxCredit, entity.GeneralInfo.Type.IntercoFlows.TaxDebit);
					Account2DI companyTaxAccount = entity.Accounts.IntercoAccountsCmp.Tax;
					Account2DI counterpartyTaxAccount = entity.Accounts.IntercoAccountsCntrp.Tax;

					if (!entity.Setup.IntercoChart)
					{
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Company || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta companyTax = GetScheduleFlowMeta(
							companyTaxAccount, amount, entity.GeneralInfo.Type.IntercoFlows.TaxCredit, entity.Setup.IntercoCmpQPs.Tax, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(companyTax);
						}
						if (entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty || entity.Setup.IntercoFlowsType == IntercoFlowsType.Both)
						{
							ScheduleFlowMeta counterpartyTax = GetScheduleFlowMeta(
							counterpartyTaxAccount, amount, entity.GeneralInfo.Type.IntercoFlows.TaxDebit, entity.Setup.IntercoCntrpQPs.Tax, entity.Properties.TrnCcy, pay.PaymentDate, flowType, true);
							metas.Add(counterpartyTax);
						}
					}
					else
					{
						IReadOnlyList<ScheduleFlowMeta> intercoMeta = GetIntercoFlowsDataFromChart(
							amount,
							entity.Properties.TrnCcy,
							entity.Participants.Company.Id,
							entity.Participants.Counterparty.Id,
							companyTaxAccount,
							counterpartyTaxAccount,
							entity.Setup.IntercoCmpQPs.Tax,
							entity.Setup.IntercoCntrpQPs.Tax,
							pay.PaymentDate,
							(credit, debit),
							flowType);
						metas.AddRange(intercoMeta);
					}
				}
			}

			// The list is empty when the line has no positive principal, no non-zero interest, no
			// positive fees and no positive taxes, or when no account group is enabled.
			return metas;
		}

		/// <summary>
		/// Computes the penalty amount from its calculation basis and builds bank and intercompany
		/// penalty flows in the transaction currency. Example: 2% of a previous amount of 1,000,000
		/// is 20,000. A basis not listed leaves the amount at 0.
		/// </summary>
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

			decimal penaltyAmount = default;
			var metas = new List<OtherFlowMeta>();

			switch (penalty.CalcBasis)
			{
				case RedemptionCalculationBasis.Amount:
					penaltyAmount = penalty.Amount;
					break;
				case RedemptionCalculationBasis.PercentOfInitialPrincipal:
					// Uses the previous version's amount, so PrevVersion must be set for this
					// basis.
					penaltyAmount = trn.PrevVersion.Properties.TrnAmount * penalty.Amount / 100;
					break;
				case RedemptionCalculationBasis.PercentOfRedemption:
					// Uses the redemption amount set in InitTransactionWithRegulatedInterests for
					// early redemptions.
					penaltyAmount = trn.Setup.RedemptionAmount * penalty.Amount / 100;
					break;
			}

			if (trn.Setup.BankAccounts)
			{
				metas.Add(GetPenaltyFlowMeta(penalty, trn.Accounts.BankAccounts.Penalty, trn.GeneralInfo.Type.BankFlows.Penalty, trn.Setup.BankQPs.Penalty, trn.Properties.TrnCcy, penaltyAmount));
			}

			if (trn.Setup.IntercoAccounts)
			{
				(IntercoFlowData credit, IntercoFlowData debit) = (trn.GeneralInfo.Type.IntercoFlows.PenaltyCredit, trn.GeneralInfo.Type.IntercoFlows.PenaltyDebit);
				Account2DI companyPenaltyAccount = trn.Accounts.IntercoAccountsCmp.Penalty;
				Account2DI counterpartyPenaltyAccount = trn.Accounts.IntercoAccountsCntrp.Penalty;

				if (!trn.Setup.IntercoChart)
				{
					if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Company || trn.Setup.IntercoFlowsType == IntercoFlowsType.Both)
					{
						metas.Add(GetPenaltyFlowMeta(penalty, companyPenaltyAccount, credit, trn.Setup.IntercoCmpQPs.Penalty, trn.Properties.TrnCcy, penaltyAmount));
					}
					if (trn.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty || trn.Setup.IntercoFlowsType == IntercoFlowsType.Both)
					{
						metas.Add(GetPenaltyFlowMeta(penalty, counterpartyPenaltyAccount, debit, trn.Setup.IntercoCntrpQPs.Penalty, trn.Properties.TrnCcy, penaltyAmount));
					}
				}
				else
				{
					// The chart helper is called with the fee flow type, and each result is
					// wrapped as an OtherFlowMeta carrying the transaction currency and the
					// penalty's payment date.
					IEnumerable<OtherFlowMeta> intercoFlowsData = GetIntercoFlowsDataFromChart(
							penaltyAmount,
							trn.Properties.TrnCcy,
							trn.Participants.Company.Id,
							trn.Participants.Counterparty.Id,
							companyPenaltyAccount,
							counterpartyPenaltyAccount,
							trn.Setup.IntercoCmpQPs.Penalty,
							trn.Setup.IntercoCntrpQPs.Penalty,
							penalty.PaymentDate,
							(credit, debit),
							ScheduleFlowType.Fee).Select(x => new OtherFlowMeta(x)
							{
								Currency = trn.Properties.TrnCcy,
								PaymentDate = penalty.PaymentDate
							});
					metas.AddRange(intercoFlowsData);
				}
			}
			return metas;
		}

		/// <summary>
		/// Syncs the cash flows of one schedule line of the previous version as if the
		/// renegotiation had reset its interest or amortization. Fees and taxes are recomputed for
		/// the reduced amounts. The line's own amounts are then restored, so only toAdd and
		/// toUpdate reflect the change. A null line is ignored.
		/// </summary>
		protected override void RecalcLastScheduleBeforeRenegotiation(TTrn prevTrn, TSchedule pay, RenegotiationType renegotiationType, ref IList<BRADEREX.Cash.BL.Data.CashFlow> toAdd, ref IList<long> toUpdate)
		{
			if (prevTrn == null)
			{
				throw new ArgumentNullException(nameof(prevTrn));
			}
			if (pay == null)
			{
				return;
			}

			decimal tempPrincipal = pay.Amortization;
			decimal tempInterest = pay.Interest;
			decimal tempFee = pay.Fees;
			decimal tempTax = pay.Taxes;
			// The return value is not used; only the two reset flags matter here.
			DoesScheduleNeedModification(pay, renegotiationType, out bool resetInterests, out bool resetAmortization);
			if (resetInterests)
			{
				pay.Interest = 0;
			}
			if (resetAmortization)
			{
				pay.Amortization = 0;
			}
			// Fees come from the tax entries whose Tax flag is false, and taxes on the next line
			// from those whose flag is true, both recomputed on the possibly zeroed interest and
			// amortization.
			pay.Fees = DITransactionRepositoryHlp.CalcTermTransactionTaxes(prevTrn.Properties.TrnAmount, pay.Principal, pay.Interest, pay.Amortization, prevTrn.Taxes.Where(x => !x.Tax).ToList(), pay.Ccy.DecimalsNumber, pay.IsInterest, pay.Amortization != 0m);
			pay.Taxes = DITransactionRepositoryHlp.CalcTermTransactionTaxes(prevTrn.Properties.TrnAmount, pay.Principal, pay.Interest, pay.Amortization, prevTrn.Taxes.Where(x => x.Tax).ToList(), pay.Ccy.DecimalsNumber, pay.IsInterest, pay.Amortization != 0m);
			SyncCashFlowsFromSchedule(prevTrn, new TSchedule[] { pay }, ref toAdd, ref toUpdate);
			// Restoring afterwards keeps the in-memory schedule unchanged even though its cash
			// flows were synced from the modified figures.
			pay.Amortization = tempPrincipal;
			pay.Interest = tempInterest;
			pay.Fees = tempFee;
			pay.Taxes = tempTax;
		}

		/// <summary>
		/// Decides which parts of a schedule line a renegotiation cancels. Amortization is reset
		/// only for a carry forward. Prepaid interest is reset for change on date, early
		/// redemption, carry forward and change currency. A carry forward also resets interest when
		/// it is capitalized or global and its flow is not actual (a missing flow counts as not
		/// settled). A change of participants resets nothing.
		/// </summary>
		public override bool DoesScheduleNeedModification(TSchedule scheduleItem, RenegotiationType renegotiationType, out bool resetInterests, out bool resetAmortization)
		{
			if (scheduleItem == null)
			{
				throw new ArgumentNullException(nameof(scheduleItem));
			}
			TTrn trn = scheduleItem.Transaction;

			resetInterests = trn.Interests.MaturityDates.Prepaid && (renegotiationType == RenegotiationType.ChangeOnDate || renegotiationType == RenegotiationType.EarlyRedemption
			|| renegotiationType == RenegotiationType.CarryForward || renegotiationType == RenegotiationType.ChangeCurrency);
			var interestFlow = GetTransactionFlow(scheduleItem, ScheduleFlowType.Interest);
			var interestFlowIsSettled = interestFlow?.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual;
			var canCarryFowardInterest = (trn.Interests.IsCapitalized || trn.Interests.IsGlobal) && !interestFlowIsSettled;

			resetInterests = resetInterests || (renegotiationType == RenegotiationType.CarryForward && canCarryFowardInterest);
			resetAmortization = renegotiationType == RenegotiationType.CarryForward;

			// True when either part is reset, e.g. a carry forward always returns true because of
			// the amortization reset.
			return resetInterests || resetAmortization;
		}
		#endregion

		#endregion Methodes
	}
}
