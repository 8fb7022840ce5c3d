/*
 * Scheduled job that recalculates account balances from their watermarks, first for bank accounts
 * and then for GL accounts. Before the run, the watermark cache of both balance repository types
 * is turned off. It is turned back on when the run ends or throws, so the calculation works
 * without cached watermarks.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.BatchTasks;

namespace BRADEREX.Reconciliation.BL.Handlers
{
	[DisplayEntityName("CalcBalancesImpact", typeof(SR))]
	[ScheduledJob]
	public class RunBalancesCalcHandler : ServiceJobHandler
	{
		public RunBalancesCalcHandler()
		{
			// Cron expression with seconds first: second 0, minute 0, hour 1, any day, so the job
			// runs daily at 01:00.
			DefaultSchedule = "0 0 1 * * ?";
		}

		public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
		{
			IocContainer.Get<IAccountBalanceRepository>().AggregateBalancesByWaterMark();
			IocContainer.Get<IAccountBalanceGlRepository>().AggregateBalancesByWaterMark();
			return "Calculation of balances was completed successfully.";
		}

		public override void OnStartExcecuting()
		{
			// DisableWatermarkCache is called through each closed generic type, and static state
			// is separate per closed generic type, so the bank and GL variants each need their own
			// call.
			AccountBalanceBaseRepository<
				AccountBalance, Account2Rec, Account, BalanceWatermarkBnkR, BnkBalanceImpact, BnkStatement, long, BnkStatementBalanceImpactOrigin,
				ReconciledEntityDefStatus, BalTypeRec, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting
			>.DisableWatermarkCache();
			AccountBalanceBaseRepository<
				AccountBalanceGl, GlAccount2Rec, GlAccount, BalanceWatermarkGl, GlBalanceImpact, GlStatement, long, GlStatementBalanceImpactOrigin,
				ReconciledEntityDefStatus, BalTypeRec, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting
			>.DisableWatermarkCache();
		}

		public override void OnEndExcecuting()
		{
			AccountBalanceBaseRepository<
				AccountBalance, Account2Rec, Account, BalanceWatermarkBnkR, BnkBalanceImpact, BnkStatement, long, BnkStatementBalanceImpactOrigin,
				ReconciledEntityDefStatus, BalTypeRec, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting
			>.EnableWatermarkCache();
			AccountBalanceBaseRepository<
				AccountBalanceGl, GlAccount2Rec, GlAccount, BalanceWatermarkGl, GlBalanceImpact, GlStatement, long, GlStatementBalanceImpactOrigin,
				ReconciledEntityDefStatus, BalTypeRec, RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting
			>.EnableWatermarkCache();
		}
		/// <summary>
		/// Re-enables both caches after a failure, so they are not left switched off.
		/// </summary>
		public override void OnException()
		{
			OnEndExcecuting();
		}
	}
}
