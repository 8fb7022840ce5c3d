/*
 * Builds and starts the host's Quartz scheduler and exposes it. Run creates the scheduler from
 * helper-supplied settings that carry the configured task count. It installs the job factory and a
 * job listener for the default group, and restores jobs the database marks as waiting.
 * GetScheduler returns null until Run has completed the factory step.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Castle.Core.Logging;
using MiroLin.BL;
using MiroLin.BL.Localization;
using ALRIMEX.Host.BatchTasks.TasksConfig;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tools;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Host.BatchTasks.TasksManagement
{
	public class QuartzScheduler
	{
		private readonly ILogger _log;

		private readonly BatchTasksServiceConfig _serviceConfig;

		private IScheduler _scheduler;

		public QuartzScheduler(ILogger log, BatchTasksServiceConfig serviceConfig)
		{
			_log = log;
			_serviceConfig = serviceConfig;
		}

		public virtual void Run()
		{
			HostEnvironment.HostingEnvironment.Message("------- Initialization Scheduler");
			// The configured task count goes into the settings that both the factory constructor
			// and Initialize receive.
			NameValueCollection schedulerSettings = BatchTasksHelper.GetSchedulerSettings(forBatchTaskHost: false, _serviceConfig.NumberOfTasks);
			StdSchedulerFactory stdSchedulerFactory = new StdSchedulerFactory(schedulerSettings);
			stdSchedulerFactory.Initialize(schedulerSettings);
			// Result blocks until the asynchronous factory hands back the scheduler.
			_scheduler = stdSchedulerFactory.GetScheduler(default(CancellationToken)).Result;
			_scheduler.JobFactory = new QuartzJobFactory();
			HostEnvironment.HostingEnvironment.Message("------- Initialization Complete");
			HostEnvironment.HostingEnvironment.Message("------- Starting Scheduler");
			// The listener matches only the group named "default"; jobs in other groups run
			// without its messages or its self-completion handling.
			_scheduler.ListenerManager.AddJobListener(new QuartzJobListener(_log), GroupMatcher<JobKey>.GroupEquals("default"));
			// Runs before Start, so a restored job is scheduled and paused before its trigger can fire.
			MakeScheduleConsistentWithDB();
			_scheduler.Start(default(CancellationToken)).Wait();
			HostEnvironment.HostingEnvironment.Message("------- Scheduler started");
		}

		private void MakeScheduleConsistentWithDB()
		{
			IHeavyJobRepository repository = IocContainer.Get<IHeavyJobRepository>();
			// Functional-right checks stay off while jobs are read and scheduled, and return when
			// the using block is disposed.
			using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
			{
				// Only WaitingForRun jobs are restored. ToList reads the whole result before any
				// scheduling starts.
				foreach (HeavyJob job in repository.Queryable.Where((HeavyJob j) => j.State == JobState.WaitingForRun).ToList())
				{
					string triggerKeyName = BatchTasksHelper.GetTriggerKeyName(job);
					HostEnvironment.HostingEnvironment.Message("------- Updating scheduler job " + triggerKeyName, TraceLevel.Info, writeToLog: true);
					try
					{
						BatchTasksHelper.ScheduleJob(_scheduler, job);
						// The handler is resolved by the job's HandlerName; if it is flagged
						// FirstSchedulePaused, the restored job stays paused until it is resumed
						// elsewhere.
						if (IocContainer.Get<IJobHandler>(job.HandlerName).FirstSchedulePaused)
						{
							// This pause is awaited, so it finishes before the loop moves on.
							_scheduler.PauseJob(BatchTasksHelper.GetJobKey(job), default(CancellationToken)).Wait();
						}
					}
					catch (Exception ex)
					{
						HostEnvironment.HostingEnvironment.Message("Error when scheduling job " + triggerKeyName + ": " + ex.Message, TraceLevel.Error, writeToLog: true);
						_log.Error("Error when scheduling job " + triggerKeyName + ": " + ex.Message, ex);
					}
				}
			}
		}

		public IScheduler GetScheduler()
		{
			return _scheduler;
		}
	}
}
