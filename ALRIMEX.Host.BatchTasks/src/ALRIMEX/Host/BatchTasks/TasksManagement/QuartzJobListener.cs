/*
 * A Quartz job listener that reports each job's start and end through the host messages. After a
 * successful run, it removes the trigger of a job that has marked itself completed. Both callbacks
 * do their work synchronously and return an already completed task.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Castle.Core.Logging;
using Quartz;
using Quartz.Listener;

namespace ALRIMEX.Host.BatchTasks.TasksManagement
{
	public class QuartzJobListener : JobListenerSupport
	{
		private readonly ILogger _log;

		public override string Name => "QuartzJobListener";

		public QuartzJobListener(ILogger log)
		{
			_log = log;
		}

		public override Task JobToBeExecuted(IJobExecutionContext context, CancellationToken cancellationToken = default(CancellationToken))
		{
			JobToBeExecutedImpl(context);
			return Task.CompletedTask;
		}

		private static void JobToBeExecutedImpl(IJobExecutionContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			// Sent at Info level, so it is logged only when info logging is enabled.
			HostEnvironment.HostingEnvironment.Message("------- Executing job " + context.JobDetail.Key.Name, TraceLevel.Info, writeToLog: true);
		}

		public override Task JobWasExecuted(IJobExecutionContext context, JobExecutionException jobException, CancellationToken cancellationToken = default(CancellationToken))
		{
			JobWasExecutedImpl(context, jobException);
			return Task.CompletedTask;
		}

		private void JobWasExecutedImpl(IJobExecutionContext context, JobExecutionException jobException)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			if (jobException != null)
			{
				// The exception goes both to the host output and, with its details, to the
				// injected logger.
				HostEnvironment.HostingEnvironment.Message("------- Error when doing job: " + jobException, TraceLevel.Error, writeToLog: true);
				_log.Error("Error when doing job", jobException);
			}
			else
			{
				// IsSelfCompletable comes from the merged map, where trigger data overrides job
				// data, but IsCompleted comes only from the job's own map. Both must exist and be
				// true. Each value is cast to bool, so a non-boolean value throws here.
				if (context.MergedJobDataMap.TryGetValue("IsSelfCompletable", out var isSelfCompletable) && (bool)isSelfCompletable && context.JobDetail.JobDataMap.TryGetValue("IsCompleted", out var isCompleted) && (bool)isCompleted)
				{
					// Blocks until this firing trigger is removed, so that trigger does not fire
					// again.
					context.Scheduler.UnscheduleJob(context.Trigger.Key, default(CancellationToken)).Wait();
				}
				HostEnvironment.HostingEnvironment.Message("------- Job executed successfully " + context.JobDetail.Key.Name, TraceLevel.Info, writeToLog: true);
			}
		}
	}
}
