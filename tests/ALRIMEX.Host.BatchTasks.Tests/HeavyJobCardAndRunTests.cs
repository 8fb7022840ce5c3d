/*
 * Checks that a job saved, changed or deleted through the plain repository, as the site's card and
 * list do, is mirrored in the host's Quartz trigger, and that a finished run is counted and
 * logged. The trigger checks read _hostScheduler, which SaveWaitingJob sets by calling AsTheSite.
 */
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Security;
using Quartz;

namespace ALRIMEX.Host.BatchTasks.Tests
{
    /// <summary>A job changed and deleted as the site's card and list do (through IRepository&lt;HeavyJob, long&gt;, BaseEditControllerHelper), and a run in the host.</summary>
    public partial class BatchHostTests
    {
        /// <summary>
        /// The key under which the host's scheduler holds a job's trigger, built as the other tests
        /// build it.
        /// </summary>
        private static TriggerKey TriggerOf(HeavyJob job) => new TriggerKey(BatchTasksHelper.GetTriggerKeyName(job), BatchTasksHelper.JOB_GROUP);

        [TestMethod]
        public void ScheduleChangedOnTheCard_ReschedulesTheHostsTrigger()
        {
            var job = SaveWaitingJob("0 0 0 1 1 ? 2099");
            // Only the month changes, still in 2099, so the trigger is rescheduled without firing.
            job.CronSchedule = "0 0 0 1 2 ? 2099";
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<IRepository<HeavyJob, long>>().Update(new EntityWithExtenders<HeavyJob, long> { Entity = job });

            Assert.AreEqual(job.CronSchedule, ((ICronTrigger)_hostScheduler.GetTrigger(TriggerOf(job)).Result).CronExpressionString);
        }

        [TestMethod]
        public void JobDeletedOnItsList_HasNoTriggerLeft()
        {
            var job = SaveWaitingJob("0 0 0 1 1 ? 2099");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var jobs = IocContainer.Get<IRepository<HeavyJob, long>>();
                // The job is read again in this scope before deletion, rather than passing the
                // instance saved in another scope.
                jobs.Delete(new EntityWithExtenders<HeavyJob, long> { Entity = jobs.Get(job.Id) });
            }

            Assert.AreEqual(TriggerState.None, _hostScheduler.GetTriggerState(TriggerOf(job)).Result);
        }

        [TestMethod]
        public void Run_IsCounted_AndWritesItsLogRow()
        {
            var job = WaitUntilDone(_echoJobId);

            // One run of the echo job saved before the host started, and exactly one log row for
            // it.
            Assert.AreEqual(1, job.RunCount);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var log = IocContainer.Get<IRepository<HeavyJobLog, long>>().Queryable.Single(l => l.Job.Id == job.Id);
                Assert.AreEqual(JobState.Done, log.State);
                Assert.AreEqual("done {}", log.Msg);
            }
        }
    }
}
