/*
 * Declares the business logic shared by transactions on top of cash-flow generation. It counts
 * payments, prepares renegotiated copies, recalculates after participant changes, sets up
 * regulated interests, updates rate flows, syncs flows with the global schedule, posts flows for a
 * maturity window and fetches a schedule item's flow by type. CalcInterest takes a period, an
 * amount, a mode, a day-count basis and a rate. It returns a decimal and passes the day count out
 * through daysNum.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	/// The new() constraints let implementations construct TTrn and TSchedule directly. TTrn must
	/// derive from BaseTransactionDI, and TSchedule from PaymentScheduleBase.
	/// </summary>
	public interface IDITransactionBaseBL<TTrn, TSchedule> :
		ICashFlowsGeneratorBL<TTrn>
		where TTrn : BaseTransactionDI, new()
		where TSchedule : PaymentScheduleBase, new()
	{
		void CalcNumberOfPayments(TTrn transaction);

		bool IsFinancing();
		void InitRenegotiation(TTrn originalTrn, TTrn clonedTrn, RenegotiationType renegotiationType);

		void RecalcForChangeParticipants(TTrn nextVersion);

		void InitTransactionWithRegulatedInterests(TTrn nextVersion, bool? isAmount = null, BaseCalendar calendar = null);

		void InitRegulatedInterests(TTrn nextVersion, bool? isAmount = null, BaseCalendar calendar = null);

		bool DoesScheduleNeedModification(TSchedule scheduleItem, RenegotiationType renegotiationType, out bool resetInterests, out bool resetAmortization);

		void UpdateInterestRateFlows(TTrn entity, UpdateInterestRatesFilter filter);

		void SyncCashFlowsByGlobalSchedule(TTrn entity);

		void PostCashFlowsForPeriod(TTrn entity, DateTime maturityFrom, DateTime maturityTo);

		decimal GetInterestRate(TrnRates rates, DateTime start, DateTime end, bool? prepaid = null);

		CashFlow GetTransactionFlow(TSchedule scheduleItem, ScheduleFlowType flowType);

		decimal CalcInterest(
			DateTime start,
			DateTime end,
			decimal awp,
			InterestsCalculationMode calcMode,
			DayCountBasis calcBasis,
			bool prepaid,
			decimal rate,
			bool? predetermined,
			out int daysNum);
	}
}
