/*
 * Starts the batch host once for the whole test class against PostgreSQL, after saving the jobs it
 * should pick up at start: a waiting echo job, one in the New state, a paused one on a far-off
 * schedule, a folder export and, through SavePrintToExcelJob, a print to Excel. The tests then
 * poll a stored job through WaitUntilDone until the host marks it done and check its result, or
 * ask the host's Quartz scheduler for a trigger's state. The static ids are shared with the
 * class's other partial files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ALRIMEX.Host.BatchTasks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportExport;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Host.BatchTasks.Tests
{
    /// <summary>A module's task handler, found by the container under its type name.</summary>
    public class EchoHandler : BaseJobHandler<HeavyJob, BatchTasksParams>
    {
        /// <summary>
        /// The job's text is the constant echo; the job's parameters are not read.
        /// </summary>
        public override string GetJobEntityText(BatchTasksParams prms) => "echo";
        /// <summary>
        /// The result is done followed by the job's data bag, so a bag of {} gives done {}, which
        /// the tests compare with.
        /// </summary>
        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData) => "done " + data;
    }

    /// <summary>Needs PostgreSQL on 127.0.0.1:55432 (database postgres; the host's schema is updated there).
    /// The host picks up the jobs waiting in the database when it starts: they are saved before.</summary>
    [TestClass]
    public partial class BatchHostTests
    {
        /// <summary>
        /// Set once by the class initializer and read by tests in this and the other parts of the
        /// class.
        /// </summary>
        private static long _echoJobId, _exportJobId, _newJobId;
        private static HeavyJob _pausedJob;
        /// <summary>
        /// A fresh temp folder and an F-prefixed code of 8 hex digits, unique per run so the export
        /// and print tests find only this run's folder.
        /// </summary>
        private static string _exportFolderPath, _exportFolderCode;

        [ClassInitialize]
        public static void StartHostWithWaitingJobs(TestContext _)
        {
            WcfHostingEngine.Init();
            _exportFolderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_exportFolderPath);
            _exportFolderCode = "F" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var jobs = IocContainer.Get<IHeavyJobRepository>();
                _echoJobId = jobs.Update(new HeavyJob { HandlerName = typeof(EchoHandler).FullName, DataBag = "{}", State = JobState.WaitingForRun }, true, false).Id;
                _newJobId = jobs.Update(new HeavyJob { HandlerName = typeof(EchoHandler).FullName, DataBag = "{}" }).Id; // New, as the heavy job card saves it
                // Its schedule fires only in 2099, so the trigger exists but does not run during
                // the tests, and its pause must survive the host's start.
                _pausedJob = jobs.Update(new HeavyJob { HandlerName = typeof(EchoHandler).FullName, DataBag = "{}", CronSchedule = "0 0 0 1 1 ? 2099", State = JobState.WaitingForRun, IsPaused = true }, true, false);
                var folder = IocContainer.Get<IRepository<ExportFolder, long>>().Update(new ExportFolder { Code = _exportFolderCode, Path = _exportFolderPath });
                // A one-field export structure over export folders, giving each folder's Code, so
                // the exported file holds this run's folder code.
                var structure = new Structure { Code = "FOLDERS", EntityType = typeof(ExportFolder) };
                structure.Fields.Add(new StructureRowField { Order = 1, Path = nameof(ExportFolder.Code), FieldType = StructureFieldType.Property });
                var dataBag = new RunEndPointExportHandler().SerializeParamsTyped(new ExportParameters { Structure = structure, Endpoint = folder });
                _exportJobId = jobs.Update(new HeavyJob { HandlerName = typeof(RunEndPointExportHandler).FullName, DataBag = dataBag, State = JobState.WaitingForRun }, true, false).Id;
                // Runs in this scope with the rights check still disabled, and needs
                // _exportFolderCode set above.
                SavePrintToExcelJob(jobs);
            }
            // The host starts in a scope of its own, after the jobs' scope is closed.
            using (IocContainer.BeginScope())
                WcfHostingEngine.StartServices();
        }

        [ClassCleanup]
        public static void StopHost() => WcfHostingEngine.StopServices();

        /// <summary>
        /// Polls every 300 ms for up to 30 seconds, reading the job in a fresh scope each time; the
        /// body runs at least once, and if time runs out the last job read is returned not Done, so
        /// the caller's asserts fail on its state.
        /// </summary>
        private static HeavyJob WaitUntilDone(long id)
        {
            HeavyJob job = null;
            for (var sw = Stopwatch.StartNew(); sw.Elapsed < TimeSpan.FromSeconds(30) && job?.State != JobState.Done; System.Threading.Thread.Sleep(300))
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    job = IocContainer.Get<IHeavyJobRepository>().Get(id);
            return job;
        }

        [TestMethod]
        public void Host_SchedulesTheWaitingJobsOfTheDatabase_AndRunsThemThroughTheirHandlers()
        {
            var job = WaitUntilDone(_echoJobId);

            Assert.AreEqual(JobState.Done, job.State);
            Assert.AreEqual(JobRunState.Success, job.LastRunState);
            Assert.AreEqual("done {}", job.Result);
            Assert.IsNotNull(job.LastRunDateTime);
        }

        [TestMethod]
        public void JobPausedBefore_StaysPaused_WhenTheHostStarts() =>
            Assert.AreEqual(Quartz.TriggerState.Paused, (_hostScheduler ?? Quartz.Impl.SchedulerRepository.Instance.Lookup("BatchTasks"))
                .GetTriggerState(new Quartz.TriggerKey(BatchTasksHelper.GetTriggerKeyName(_pausedJob), BatchTasksHelper.JOB_GROUP)).Result);

        [TestMethod]
        public void Host_ReceivesTheNewJobs_AndRunsThem() => Assert.AreEqual(JobRunState.Success, WaitUntilDone(_newJobId).LastRunState);

        [TestMethod]
        public void ExportJob_ToAFolderEndpoint_WritesTheExportedFileIntoTheFolder()
        {
            var job = WaitUntilDone(_exportJobId);

            Assert.AreEqual(JobRunState.Success, job.LastRunState, job.Result);
            var file = Directory.GetFiles(_exportFolderPath).Single();
            StringAssert.Contains(File.ReadAllText(file), _exportFolderCode);
        }

        [TestMethod]
        public void Job_WithADataBagLongerThan255Characters_IsSavedAndReadBack()
        {
            // The bag is 311 characters: 9 before the x's, 300 x's and 2 after.
            var dataBag = "{\"Text\":\"" + new string('x', 300) + "\"}";
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                id = IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(EchoHandler).FullName, DataBag = dataBag }, true, false).Id;

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(dataBag, IocContainer.Get<IHeavyJobRepository>().Get(id).DataBag);
        }
    }
}
