/*
 * Filter enums for the heavy job portlet. Each has All = -1 so that "no filter" stays apart from
 * every real value.
 */
using System.ComponentModel.DataAnnotations;
using SR = MiroLin.Tech.BL.Resources.R;

namespace MiroLin.Tech.BL.Dashboards.HeavyJobPortlet
{
    /// <summary>
    /// The values 0 to 2 match JobRunState, so a non-All filter can be compared with a stored run
    /// state by number.
    /// </summary>
    public enum JobRunStateFilter
    {
        [Display(Name = nameof(SR.All), ResourceType = typeof(SR))]
        All = -1,
        [Display(Name = nameof(SR.JobStateNone), ResourceType = typeof(SR))]
        None = 0,
        [Display(Name = nameof(SR.JobStateSuccess), ResourceType = typeof(SR))]
        Success = 1,
        [Display(Name = nameof(SR.JobStateError), ResourceType = typeof(SR))]
        Error = 2,
    }

    /// <summary>
    /// The values 0 to 3 match JobState, but the filter has no members for Ready (4) or Exceptional
    /// (5).
    /// </summary>
    public enum JobStateFilter
    {
        [Display(Name = nameof(SR.All), ResourceType = typeof(SR))]
        All = -1,
        [Display(Name = nameof(SR.JobStateNew), ResourceType = typeof(SR))]
        New = 0,
        [Display(Name = nameof(SR.JobStateRunning), ResourceType = typeof(SR))]
        Running = 1,
        [Display(Name = nameof(SR.JobStateWaitingForRun), ResourceType = typeof(SR))]
        WaitingForRun = 2,
        [Display(Name = nameof(SR.JobStateDone), ResourceType = typeof(SR))]
        Done = 3,
    }

    /// <summary>
    /// Yes is 0 and No is 1.
    /// </summary>
    public enum ScheduleStatus
    {
        [Display(Name = nameof(SR.All), ResourceType = typeof(SR))]
        All = -1,
        [Display(Name = nameof(SR.Yes), ResourceType = typeof(SR))]
        Yes = 0,
        [Display(Name = nameof(SR.No), ResourceType = typeof(SR))]
        No = 1,
    }
}
