/*
 * Declares the batch tasks portlet's saved filter with its NHibernate map, its column layout with
 * its maps, and its rights node. The filter and the layout are tied to HeavyJob as master type
 * through the shared SUFFIX. The HeavyJobDto row type sits in the parent Dashboards namespace. The
 * filter stores the task only by name, and Task is left out of the map, so Task exists only in
 * memory.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Dashboards.HeavyJobPortlet
{
    /// <summary>Saved filter of the batch tasks portlet: task, states, schedule, own tasks only, last run between two sliding dates.</summary>
    [ClassId("8B14C83B-F63A-404B-9766-062BD3953CA1")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_HeavyJobPortletFilter), typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryAdm), EntityUsage.Portelt, false, 20)]
    public class HeavyJobPortletFilter : BasePortletFilter<HeavyJobPortletRights>
    {
        /// <summary>
        /// Both the filter and layout constructors pass it as the entity path suffix.
        /// </summary>
        public const string SUFFIX = "Batch_Task";

        public HeavyJobPortletFilter() : base(SUFFIX, typeof(HeavyJob)) { }

        public virtual string TaskName { get; set; }
        /// <summary>The task of TaskName, for the card's lookup; not stored.</summary>
        public virtual HeavyJobTaskName Task { get; set; }
        /// <summary>
        /// A new filter starts with every job state, run state and schedule status, so nothing is
        /// excluded until these are changed.
        /// </summary>
        public virtual JobStateFilter JobState { get; set; } = JobStateFilter.All;
        public virtual JobRunStateFilter JobRunState { get; set; } = JobRunStateFilter.All;
        public virtual ScheduleStatus ScheduleStatus { get; set; } = ScheduleStatus.All;
        public virtual bool IsOnlyMine { get; set; }
        /// <summary>
        /// Kept as text, like the dates of the logs filter.
        /// </summary>
        public virtual string FromDate { get; set; }
        public virtual string ToDate { get; set; }
    }

    public class HeavyJobPortletFilterNhibMap : BaseEntityFilterParametersNHibMap<HeavyJobPortletFilter>
    {
        public HeavyJobPortletFilterNhibMap() : base("HJ_PT_FLTR")
        {
            // Keeps Task out of the table, so a filter read from the database has Task at its
            // default.
            this.NotMapped(x => x.Task);
        }
    }

    /// <summary>Column layout of the batch tasks portlet.</summary>
    [ClassId("D6EEC5A9-A740-407E-A846-DD9096FDED28")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_HeavyJobPortletStructure), typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryAdm), EntityUsage.Portelt, false, 21)]
    public class HeavyJobPortletStructure : EntityUnboundStructure<HeavyJobPortletRights>
    {
        public HeavyJobPortletStructure() : base(HeavyJobPortletFilter.SUFFIX, typeof(HeavyJob)) { }
    }

    /// <summary>
    /// Empty: all mapping comes from the generic base.
    /// </summary>
    public class HeavyJobPortletStructureNhibMap : EntityUnboundStructureNhibMap<HeavyJobPortletStructure>
    {
    }

    /// <summary>
    /// Empty: all mapping comes from the generic base.
    /// </summary>
    public class HeavyJobPortletStructureMap : EntityUnboundStructureBaseMap<HeavyJobPortletStructure>
    {
    }

    [ClassId("3BF0134B-4356-4FFF-8DDE-6E7DC49D9EF7")]
    public class HeavyJobPortletRights : BasePortletRights<HeavyJobPortletFilter>
    {
        public override string NodeName => SR.EntityName_HeavyJobPortlet;
    }
}

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>One row of the batch tasks portlet: the job, its last run and its user.</summary>
    public class HeavyJobDto
    {
        public long Id { get; set; }
        public JobState State { get; set; }
        public string HandlerName { get; set; }
        public string Data { get; set; }
        public string DataBag { get; set; }
        public string Result { get; set; }
        public string CronSchedule { get; set; }
        public DateTime CreateDateTime { get; set; }
        public long RunCount { get; set; }
        /// <summary>
        /// Nullable, unlike CreateDateTime, so a row may have no last run time.
        /// </summary>
        public DateTime? LastRunDateTime { get; set; }
        /// <summary>
        /// Text rather than a TimeSpan, so it cannot be compared or added as a duration.
        /// </summary>
        public string LastRunDuration { get; set; }
        public JobRunState LastRunState { get; set; }
        public bool IsPredefined { get; set; }
        /// <summary>
        /// UserId is an int while Id is a long; UserId and the four fields after it describe the
        /// job's user.
        /// </summary>
        public int UserId { get; set; }
        public string UserCode { get; set; }
        public string UserDescription { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
    }
}
