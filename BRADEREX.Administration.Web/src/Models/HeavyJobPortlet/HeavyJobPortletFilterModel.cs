/*
 * Binds the heavy job portlet's filter form and converts between its string fields and a
 * HeavyJobPortletFilter entity. SetRegularValues turns an entity into strings, and
 * FillFilterEntity parses the strings back into a new or given entity. SetDefaultValues supplies
 * starting values, and GetFilterItemsForFill describes the form fields. Every field is a string,
 * so enum and bool values only become typed in FillFilterEntity, where bad text makes the parse
 * throw. Task and TaskName are kept equal so a task code survives the round trip even when no
 * matching HeavyJobTaskName exists.
 */
namespace BRADEREX.Administration.Web.Models.HeavyJobPortlet
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FastEnumUtility;
    using MiroLin.BL;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.Dashboards;
    using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
    using ALRIMEX.Web.Main.Models.SimpleGrid;

    public class HeavyJobPortletFilterModel : SimpleGridFilterModel<HeavyJobPortletFilter>
    {
        /// <summary>
        /// Text for a JobStateFilter value, which FastEnum.Parse turns back into the enum in
        /// FillFilterEntity.
        /// </summary>
        public string JobState { get; set; }

        public string JobRunState { get; set; }

        /// <summary>
        /// Kept as text in both directions, and a blank value never overwrites the entity's date.
        /// </summary>
        public string FromDate { get; set; }

        public string ToDate { get; set; }

        /// <summary>
        /// Parsed with bool.Parse, so it must read True or False in any letter case, and null or
        /// other text throws.
        /// </summary>
        public string IsOnlyMine { get; set; }

        public string ScheduleStatus { get; set; }

        /// <summary>
        /// After either conversion, Task and TaskName hold the same task code.
        /// </summary>
        public string Task { get; set; }

        public string TaskName { get; set; }

        public HeavyJobPortletFilterModel()
        {
        }

        public HeavyJobPortletFilterModel(HeavyJobPortletFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            InitByFilterEntity(filter);
        }

        protected override HeavyJobPortletFilter FillFilterEntity(HeavyJobPortletFilter dest = null)
        {
            // When a destination is given, it is updated in place and returned, so the dates
            // skipped below keep their earlier values.
            var f = dest ?? new HeavyJobPortletFilter();
            f.JobRunState = FastEnum.Parse<JobRunStateFilter>(JobRunState);
            f.JobState = FastEnum.Parse<JobStateFilter>(JobState);
            f.ScheduleStatus = FastEnum.Parse<MiroLin.Tech.BL.Dashboards.HeavyJobPortlet.ScheduleStatus>(ScheduleStatus);
            if (!string.IsNullOrWhiteSpace(FromDate))
            {
                f.FromDate = FromDate;
            }

            if (!string.IsNullOrWhiteSpace(ToDate))
            {
                f.ToDate = ToDate;
            }

            f.IsOnlyMine = bool.Parse(IsOnlyMine);
            // Task wins when it is non-empty. For example, an empty Task and a TaskName of "A"
            // give "A", which is then written to both properties.
            var taskName = string.IsNullOrEmpty(Task) ? TaskName : Task;
            TaskName = Task = taskName;
            // Loads every task name and takes the first whose Code matches, or null when none
            // does. In that case f.TaskName below still keeps the raw code.
            f.Task = IocContainer.Get<IRepository<HeavyJobTaskName, long>>().GetAll().FirstOrDefault(tn => tn.Code == taskName);
            f.TaskName = taskName;
            return f;
        }

        /// <summary>
        /// Yields the base items first, then seven fields. RowGroupNumber places them in rows 1 to
        /// 3, and the col-lg widths in each row add up to at most 12 grid columns.
        /// </summary>
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (var item in base.GetFilterItemsForFill())
            {
                yield return item;
            }

            // The stored value is HeavyJobTaskName.Code, which FillFilterEntity matches on, while
            // Value is the text displayed.
            yield return new ParamViewItem
            {
                Name = nameof(Task),
                PropertyPath = (string)new PropertyPathInfo(typeof(HeavyJobTaskName), nameof(HeavyJobTaskName.Code)),
                PropertyPathDisplay = (string)new PropertyPathInfo(typeof(HeavyJobTaskName), nameof(HeavyJobTaskName.Value)),
                Text = MiroLin.Tech.BL.SR.JobName,
                CssClass = "col-lg-4 col-md-12",
                RowGroupNumber = 1
            };
            yield return new ParamViewItem { Name = nameof(JobState), PrmType = typeof(JobStateFilter).AssemblyQualifiedName, Text = MiroLin.Tech.BL.SR.JobState, CssClass = "col-lg-6 col-md-12", Modifier = "ENUM_FLAT", RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(IsOnlyMine), PrmType = typeof(bool).FullName, Text = MiroLin.Tech.BL.SR.IsOnlyMine, CssClass = "col-lg-2 col-md-12", RowGroupNumber = 1 };
            yield return new ParamViewItem { Name = nameof(JobRunState), PrmType = typeof(JobRunStateFilter).AssemblyQualifiedName, Text = MiroLin.Tech.BL.SR.JobRunState, CssClass = "col-lg-4 col-md-12", Modifier = "ENUM_FLAT", RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(ScheduleStatus), PrmType = typeof(MiroLin.Tech.BL.Dashboards.HeavyJobPortlet.ScheduleStatus).AssemblyQualifiedName, Text = MiroLin.Tech.BL.SR.IsScheduled, Modifier = "ENUM_FLAT", CssClass = "col-lg-4 col-md-12", RowGroupNumber = 2 };
            yield return new ParamViewItem { Name = nameof(FromDate), PrmType = typeof(DateTime).FullName, Text = MiroLin.Tech.BL.SR.LastRunFrom, CssClass = "col-lg-4 col-md-12", RowGroupNumber = 3 };
            yield return new ParamViewItem { Name = nameof(ToDate), PrmType = typeof(DateTime).FullName, Text = MiroLin.Tech.BL.SR.LastRunTo, CssClass = "col-lg-4 col-md-12", RowGroupNumber = 3 };
        }

        /// <summary>
        /// The enum filters start at All and IsOnlyMine starts at "True", while the dates and task
        /// stay null.
        /// </summary>
        protected override void SetDefaultValues()
        {
            JobState = JobStateFilter.All.ToStringEnumVal();
            JobRunState = JobRunStateFilter.All.ToStringEnumVal();
            ScheduleStatus = MiroLin.Tech.BL.Dashboards.HeavyJobPortlet.ScheduleStatus.All.ToStringEnumVal();
            IsOnlyMine = true.ToString();
        }

        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            // The cast through object lets a generic T be converted, and a T that is not a
            // HeavyJobPortletFilter throws InvalidCastException.
            var hpFilter = (HeavyJobPortletFilter)(object)filter;
            JobState = hpFilter.JobState.ToStringEnumVal();
            JobRunState = hpFilter.JobRunState.ToStringEnumVal();
            ScheduleStatus = hpFilter.ScheduleStatus.ToStringEnumVal();
            FromDate = hpFilter.FromDate;
            ToDate = hpFilter.ToDate;
            IsOnlyMine = hpFilter.IsOnlyMine.ToString();

            // NOTE если задача не заполнена, то берем TaskName
            var taskCode = hpFilter.Task == null ? hpFilter.TaskName : hpFilter.Task.Code;
            // Both are set so that FillFilterEntity finds the code whichever property it reads.
            Task = taskCode;
            TaskName = taskCode;
        }
    }
}
