using System;
using System.Threading.Tasks;
using MiroLin.BL;
using Quartz;
using Quartz.Spi;

namespace ALRIMEX.Host.BatchTasks.TasksManagement
{
	/// <summary>
	/// Creates the jobs of the scheduler; each run gets a container scope of its own, since the host's operation components live per scope.
	/// </summary>
	public class QuartzJobFactory : IJobFactory
	{
		public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler) => new ScopedJob((IJob)Activator.CreateInstance(bundle.JobDetail.JobType));

		public void ReturnJob(IJob job) => ((job as ScopedJob)?.Job as IDisposable)?.Dispose();

		private class ScopedJob : IJob
		{
			public readonly IJob Job;

			public ScopedJob(IJob job) => Job = job;

			public Task Execute(IJobExecutionContext context)
			{
				using (IocContainer.BeginScope())
					Job.Execute(context).GetAwaiter().GetResult();
				return Task.CompletedTask;
			}
		}
	}
}
