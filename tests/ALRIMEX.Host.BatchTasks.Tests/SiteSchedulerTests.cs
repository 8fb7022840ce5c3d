/*
 * Makes this process act as the site: the host's scheduler is taken out of Quartz's scheduler
 * repository and the site's client scheduler set up, so jobs saved, paused and resumed here reach
 * the host by remoting. The removed scheduler is kept in _hostScheduler for checks on the host's
 * side.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Security;
using Quartz;
using Quartz.Impl;

namespace ALRIMEX.Host.BatchTasks.Tests
{
    /// <summary>The site's path: jobs saved, paused and resumed in a process whose only scheduler is the site's client
    /// (QuartzClientScheduler) reach the host's scheduler through Quartz's remoting.</summary>
    public partial class BatchHostTests
    {
        private static IScheduler _hostScheduler;

        /// <summary>The host's scheduler leaves this process's schedulers, the site's client takes its place.</summary>
        private static void AsTheSite()
        {
            // Only the first call swaps the schedulers; later calls from other tests leave them as
            // they are.
            if (_hostScheduler != null) return;
            _hostScheduler = SchedulerRepository.Instance.Lookup("BatchTasks");
            SchedulerRepository.Instance.Remove("BatchTasks");
            QuartzClientScheduler.Init();
        }

        /// <summary>
        /// Switches to the site's client first, then saves a waiting echo job with the given
        /// schedule.
        /// </summary>
        private static HeavyJob SaveWaitingJob(string cron)
        {
            AsTheSite();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(EchoHandler).FullName, DataBag = "{}", CronSchedule = cron, State = JobState.WaitingForRun }, false);
        }

        [TestMethod]
        public void JobSavedThroughTheSiteClient_RunsInTheHost()
        {
            // Saved with no schedule; the host must still run it and store the echo's result.
            var job = WaitUntilDone(SaveWaitingJob(null).Id);

            Assert.AreEqual(JobRunState.Success, job.LastRunState, job.Result);
            Assert.AreEqual("done {}", job.Result);
        }

        [TestMethod]
        public void PauseAndResumeThroughTheSiteClient_ChangeTheHostsTrigger()
        {
            var job = SaveWaitingJob("0 0 0 1 1 ? 2099");
            var key = new TriggerKey(BatchTasksHelper.GetTriggerKeyName(job), BatchTasksHelper.JOB_GROUP);

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Read again in this scope, so Pause and Resume act on a job of the current
                // session.
                job = IocContainer.Get<IHeavyJobRepository>().Get(job.Id);
                job.Pause();
                Assert.AreEqual(TriggerState.Paused, _hostScheduler.GetTriggerState(key).Result);
                Assert.AreEqual("Paused", job.GetJobTriggerState(false));
                job.Resume();
                Assert.AreEqual(TriggerState.Normal, _hostScheduler.GetTriggerState(key).Result);
            }
        }
    }
}
