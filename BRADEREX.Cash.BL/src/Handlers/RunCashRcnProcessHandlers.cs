/*
 * Two job handlers that start cash reconciliation processes: one for a single process, and one
 * that fans a list of process ids out to the single handler. Job creation stores the process id as
 * invariant text in each job's DataBag. Saving a job first pins the process's reconciliation date
 * to today's UTC date, then writes a row linking the process parameters to the saved job.
 */
using static MiroLin.Tech.BL.BatchTasks.ParamMetaData;
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Handlers
{
	[DisplayEntityName("RunCashRcnProcess", typeof(SR))]
	public class RunSingleCashRcnProcessHandler : RunCashRcnProcessHandlerBase
	{
		public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Single;
		public override string ShortCaption => SR.RunRcnProcess;

		public override IEnumerable<HeavyJob> CreateJobsImpl(BatchTasksParams<long> prms, IList<ValueTuple<object, string>> errs)
		{
			if (prms == null)
				throw new ArgumentNullException(nameof(prms));

			// The null check runs eagerly, while the local iterator defers job creation until the
			// result is enumerated.
			return CreateJobs();

			IEnumerable<HeavyJob> CreateJobs()
			{
				foreach (var job in base.CreateJobsImpl(prms, errs))
				{
					job.DataBag = prms.Id.ToStringInvariant();
					yield return job;
				}
			}
		}

		public override HeavyJob SaveNewJob(HeavyJob job, bool ignoreSchedulerExceptions = true, bool addToSchedule = true)
		{
			if (job == null)
				throw new ArgumentNullException(nameof(job));

			var prms = DeserializeParamsTyped(job.DataBag);
			var repoProcess = IocContainer.Get<IRepository<CashRcnProcessParams, long>>();
			var processPms = repoProcess.Get(prms.Id, EagerLoadingMode.None);
			// The sliding-date formula is replaced by a fixed date for today in UTC, so the saved
			// process parameters keep that date.
			processPms.ReconciliationDateFormula = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcToday);
			// The update runs inside a temporary grant of create and update rights on process
			// parameters, which is released when the using block ends.
			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor<CashRcnProcessParams>(
				SimpleRight<CreateRight>.Inst, SimpleRight<UpdateRight>.Inst))
				repoProcess.Update(processPms);

			job = base.SaveNewJob(job, ignoreSchedulerExceptions, addToSchedule);
			IocContainer.Get<IRepository<CashRcnProcess2Job, long>>()
				.Update(new CashRcnProcess2Job { ProcessPms = processPms, Job = job });

			return job;
		}
	}

	[DisplayEntityName("RunCashRcnProcesses", typeof(SR))]
	public class RunMultiCashRcnProcessHandler : RunCashRcnProcessHandlerBase
	{
		public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Multiple;
		public override string ShortCaption => SR.RunRcnProcesses;
		public override ParamGuiLocation AvailableForRunIn => ParamGuiLocation.ManagementStudio;

		public override IEnumerable<HeavyJob> CreateJobsImpl(BatchTasksParams<long> prms, IList<ValueTuple<object, string>> errs)
		{
			if (prms == null)
				throw new ArgumentNullException(nameof(prms));

			return CreateJobs();

			IEnumerable<HeavyJob> CreateJobs()
			{
				var singleHandler = new RunSingleCashRcnProcessHandler();
				// The list is copied because the loop replaces prms.Ids with a one-element list
				// for each id. For example, Ids {5, 9} gives two calls, with Ids {5} and then {9}.
				foreach (var id in new List<long>(prms.Ids))
				{
					prms.Ids = new List<long> { id };
					foreach (var heavyJob in singleHandler.CreateJobsImpl(prms, errs))
						yield return heavyJob;
				}
			}
		}

		public override HeavyJob SaveNewJob(HeavyJob job, bool ignoreSchedulerExceptions = true, bool addToSchedule = true)
		{
			// Saving goes through a new single handler, so each job gets the same date pinning and
			// link row.
			return new RunSingleCashRcnProcessHandler().SaveNewJob(job, ignoreSchedulerExceptions, addToSchedule);
		}
	}
}
