using System;
using System.Diagnostics;
using ALRIMEX.Host.BatchTasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Host.BatchTasks.Tests
{
    /// <summary>A module's task handler, found by the container under its type name.</summary>
    public class EchoHandler : BaseJobHandler<HeavyJob, BatchTasksParams>
    {
        public override string GetJobEntityText(BatchTasksParams prms) => "echo";
        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData) => "done " + data;
    }

    /// <summary>Needs PostgreSQL on 127.0.0.1:55432 (database postgres; the host's schema is updated there).</summary>
    [TestClass]
    public class BatchHostTests
    {
        [TestMethod]
        public void Host_SchedulesTheWaitingJobsOfTheDatabase_AndRunsThemThroughTheirHandlers()
        {
            WcfHostingEngine.Init();
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                id = IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(EchoHandler).FullName, DataBag = "{}", State = JobState.WaitingForRun }, true, false).Id;
            using (IocContainer.BeginScope())
                WcfHostingEngine.StartServices();

            HeavyJob job = null;
            for (var sw = Stopwatch.StartNew(); sw.Elapsed < TimeSpan.FromSeconds(30) && job?.State != JobState.Done; System.Threading.Thread.Sleep(300))
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    job = IocContainer.Get<IHeavyJobRepository>().Get(id);
            WcfHostingEngine.StopServices();

            Assert.AreEqual(JobState.Done, job.State);
            Assert.AreEqual(JobRunState.Success, job.LastRunState);
            Assert.AreEqual("done {}", job.Result);
            Assert.IsNotNull(job.LastRunDateTime);
        }
    }
}
