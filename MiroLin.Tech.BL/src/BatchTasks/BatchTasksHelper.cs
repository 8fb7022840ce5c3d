using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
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

        /// <summary>The appSetting naming the address of the batch-task host's scheduler (tcp://127.0.0.1:PORT/NAME).</summary>
        public const string SCHEDULER_ADDRESS_SETTING = "BatchTaskHostSchedulerAddress";

        /// <summary>The batch-task host's in-memory scheduler, running up to <paramref name="numberOfTasks"/> jobs at once and, when
        /// the address is set, exported there through Quartz's remoting (to this machine only); <paramref name="forBatchTaskHost"/>:
        /// a client of the batch-task host's scheduler at that address (another process's schedulers reach the host's through it).</summary>
        public static NameValueCollection GetSchedulerSettings(bool forBatchTaskHost, int numberOfTasks)
        {
            var address = ConfigurationManager.AppSettings[SCHEDULER_ADDRESS_SETTING];
            var settings = new NameValueCollection { ["quartz.scheduler.instanceName"] = forBatchTaskHost ? "BatchTaskHost" : "BatchTasks" };
            if (forBatchTaskHost)
            {
                settings["quartz.scheduler.proxy"] = "true";
                settings["quartz.scheduler.proxy.address"] = address;
                return settings;
            }
            settings["quartz.threadPool.maxConcurrency"] = numberOfTasks.ToStringInvariant();
            if (!string.IsNullOrEmpty(address))
            {
                var uri = new Uri(address);
                settings["quartz.scheduler.exporter.type"] = "Quartz.Simpl.RemotingSchedulerExporter, Quartz";
                settings["quartz.scheduler.exporter.channelType"] = uri.Scheme;
                settings["quartz.scheduler.exporter.port"] = uri.Port.ToStringInvariant();
                settings["quartz.scheduler.exporter.bindName"] = uri.AbsolutePath.Trim('/');
                settings["quartz.scheduler.exporter.rejectRemoteRequests"] = "true";
            }
            return settings;
        }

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
            if (job.IsPaused) scheduler.PauseJob(detail.Key).Wait();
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
