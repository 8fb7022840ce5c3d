/*
 * Scheduled job that runs watermark-based balance aggregation in the Bnk and Cf balance
 * repositories. Both repositories' watermark caches are switched off when execution starts and
 * back on when it ends.
 */
using BRADEREX.Cash.BL.Data;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Handlers
{
	[ScheduledJob, DisplayEntityName("RunCashBalancesCalc", typeof(SR))]
	public class RunCashBalancesCalcHandler : ServiceJobHandler
	{
		public RunCashBalancesCalcHandler()
		{
			DefaultSchedule = "0 0 2 * * ?"; // Daily at 2 o'clock
		}

		public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
		{
			IocContainer.Get<IAccountBnkBalanceRepository>().AggregateBalancesByWaterMark();
			IocContainer.Get<IAccountCfBalanceRepository>().AggregateBalancesByWaterMark();

			return "Calculation of balances was completed successfully.";
		}

		public override void OnStartExcecuting()
		{
			AccountBalanceBnkRepository.DisableWatermarkCache();
			AccountBalanceCfRepository.DisableWatermarkCache();
		}

		public override void OnEndExcecuting()
		{
			AccountBalanceBnkRepository.EnableWatermarkCache();
			AccountBalanceCfRepository.EnableWatermarkCache();
		}

		public override void OnException()
		{
			// Reusing the end hook means a failed run still re-enables both watermark caches.
			OnEndExcecuting();
		}
	}
}
