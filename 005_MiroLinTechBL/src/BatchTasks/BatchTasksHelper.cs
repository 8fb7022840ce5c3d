using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using Quartz;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>Quartz keys, settings and scheduling of the heavy jobs.</summary>
    public static class BatchTasksHelper
    {
        public const string JOB_GROUP = "default";
        public const string HEAVY_JOB_ID = "HeavyJobId";

        /// <summary>An in-memory scheduler running up to <paramref name="numberOfTasks"/> jobs at once.</summary>
        public static NameValueCollection GetSchedulerSettings(bool forBatchTaskHost, int numberOfTasks) => new NameValueCollection
        {
            ["quartz.scheduler.instanceName"] = forBatchTaskHost ? "BatchTaskHost" : "BatchTasks",
            ["quartz.threadPool.maxConcurrency"] = numberOfTasks.ToStringInvariant()
        };

        public static JobKey GetJobKey(HeavyJob job) => new JobKey(job.Id.ToStringInvariant(), JOB_GROUP);

        public static string GetTriggerKeyName(HeavyJob job) => job.HandlerName + "#" + job.Id.ToStringInvariant();

        /// <summary>(Re)places the job with a trigger on its cron schedule (the handler's default one when it has none), or one run now.</summary>
        public static void ScheduleJob(IScheduler scheduler, HeavyJob job)
        {
            var handler = IocContainer.Get<IJobHandler>(job.HandlerName);
            var detail = JobBuilder.Create<HeavyJobQuartzJob>().WithIdentity(GetJobKey(job))
                .UsingJobData(HEAVY_JOB_ID, job.Id).UsingJobData(nameof(IJobHandler.IsSelfCompletable), handler.IsSelfCompletable).Build();
            var cron = string.IsNullOrEmpty(job.CronSchedule) ? handler.DefaultSchedule : job.CronSchedule;
            var trigger = TriggerBuilder.Create().WithIdentity(GetTriggerKeyName(job), JOB_GROUP);
            trigger = string.IsNullOrEmpty(cron) ? trigger.StartNow() : trigger.WithCronSchedule(cron);
            scheduler.ScheduleJob(detail, new[] { trigger.Build() }, true, CancellationToken.None).Wait();
        }

        /// <summary>Hands the oldest new job to a worker: it is then waiting for its run; null when none is queued.</summary>
        public static HeavyJob GetNextJob()
        {
            var repo = IocContainer.Get<IHeavyJobRepository>();
            var job = repo.ReceiveNextJob();
            if (job == null) return null;
            job.State = JobState.WaitingForRun;
            return repo.Update(job, true);
        }

        /// <summary>The user the batch tasks run as by default (setting DefaultBatchTaskUserSetting); null when none is set or it names no user.</summary>
        public static EntityWithExtenders<User, int> GetDefaultBatchTaskUser()
        {
            var code = IocContainer.Get<DefaultBatchTaskUserSetting>().Value;
            return string.IsNullOrEmpty(code) ? null : IocContainer.Get<IUserRepository>().ByCode(code);
        }

        /// <summary>The users a batch task may run as, by code.</summary>
        public static IReadOnlyList<User> GetAvailableBatchTaskUsers() =>
            IocContainer.Get<IUserRepository>().Queryable.OrderBy(u => u.Code).ToList();
    }
}
