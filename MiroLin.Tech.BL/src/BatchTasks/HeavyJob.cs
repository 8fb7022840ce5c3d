/*
 * Defines enums for heavy batch jobs, covering cardinality, state and run outcome, and repository
 * contracts for jobs and their logs, both keyed by long ids.
 */
using MiroLin.BL;
using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>
    /// Because this is a Flags enum, None is 1 rather than 0: it can combine with the other bits,
    /// and a value of zero has no name.
    /// </summary>
    [Flags]
    public enum HeavyJobCardinality : byte
    {
        None = 1,
        Single = 2,
        Multiple = 4,
        Filtered = 8,
    }

    public enum JobState : byte
    {
        [Display(Name = nameof(Resources.R.JobStateNew), ResourceType = typeof(Resources.R))]
        New = 0,
        [Display(Name = nameof(Resources.R.JobStateRunning), ResourceType = typeof(Resources.R))]
        Running = 1,
        [Display(Name = nameof(Resources.R.JobStateWaitingForRun), ResourceType = typeof(Resources.R))]
        WaitingForRun = 2,
        [Display(Name = nameof(Resources.R.JobStateDone), ResourceType = typeof(Resources.R))]
        Done = 3,
        [Display(Name = nameof(SR.Ready), ResourceType = typeof(SR))]
        Ready = 4,
        /// <summary>
        /// Exceptional is the only state without a Display attribute.
        /// </summary>
        Exceptional = 5
    }

    public enum JobRunState : byte
    {
        [Display(Name = nameof(Resources.R.JobStateNone), ResourceType = typeof(Resources.R))]
        None = 0,
        [Display(Name = nameof(Resources.R.JobStateSuccess), ResourceType = typeof(Resources.R))]
        Success = 1,
        [Display(Name = nameof(Resources.R.JobStateError), ResourceType = typeof(Resources.R))]
        Error = 2,
    }

    public interface IHeavyJobRepository : IRepositoryExtended<HeavyJob, long>
    {
        HeavyJob Update(HeavyJob entity);
        /// <summary>
        /// This overload adds ignoreScheduleExceptions, and addToSchedule defaults to true.
        /// </summary>
        HeavyJob Update(HeavyJob entity, bool ignoreScheduleExceptions, bool addToSchedule = true);
        HeavyJob ReceiveNextJob();
        void SynchronizeDefaultJobsWithDB();
    }

    public interface IHeavyJobLogRepository : IRepositoryExtended<HeavyJobLog, long>
    {
        /// <summary>
        /// Takes a Castle logger together with the job and the message.
        /// </summary>
        void LogAddMessage(string msg, HeavyJob job, Castle.Core.Logging.ILogger log);
    }
}
