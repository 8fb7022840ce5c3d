using Quartz;
using Quartz.Impl;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>The scheduler of a process that runs no jobs itself (the site): a client of the batch-task host's scheduler through
    /// Quartz's remoting (<see cref="BatchTasksHelper.GetSchedulerSettings"/>). It stands among the schedulers of the process, so the
    /// jobs saved, paused and resumed there are scheduled, paused and resumed in the host.</summary>
    public static class QuartzClientScheduler
    {
        public static IScheduler Scheduler { get; private set; }

        /// <summary>Creates the client; the host is reached at its first call, not here.</summary>
        public static void Init() =>
            Scheduler = new StdSchedulerFactory(BatchTasksHelper.GetSchedulerSettings(forBatchTaskHost: true, 0)).GetScheduler().Result;
    }
}
