/*
 * Defines three ready-made heavy job filters, each filling a HeavyJobPortletFilter with fixed
 * values after rejecting a null argument. The scheduled and non-scheduled filters differ only in
 * their Code and ScheduleStatus, and both show every user's jobs in any state. The third limits
 * results to the current user's jobs within today's date and fixes a default view and layout. Each
 * class carries its own FilterApplicability Id and passes the same text to its base constructor.
 */
namespace BRADEREX.Administration.Web.Models.HeavyJobPortlet
{
    using System;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.BatchTasks;
    using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    [FilterApplicability(Id = "1")]
    public class FilterHeavyJobPortletScheduled : BasePredefinedFilter<HeavyJob, HeavyJobPortletFilter>
    {
        public FilterHeavyJobPortletScheduled() : base("Batch_Task")
        {
        }

        protected override void FillFilter(HeavyJobPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Code takes a localized text from SR, so the filter's code follows the resource
            // value.
            parametersFilter.Code = SR.Scheduled;
            parametersFilter.JobState = JobStateFilter.All;
            parametersFilter.JobRunState = JobRunStateFilter.All;
            // False here drops the current-user restriction, so jobs of all users are included.
            parametersFilter.IsOnlyMine = false;
            // This line is the only filter criterion that sets this class apart from
            // FilterHeavyJobPortletNonScheduled, apart from Code.
            parametersFilter.ScheduleStatus = ScheduleStatus.Yes;
        }
    }

    [FilterApplicability(Id = "2")]
    public class FilterHeavyJobPortletNonScheduled : BasePredefinedFilter<HeavyJob, HeavyJobPortletFilter>
    {
        public FilterHeavyJobPortletNonScheduled() : base("Batch_Task")
        {
        }

        protected override void FillFilter(HeavyJobPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.Code = SR.NonScheduled;
            parametersFilter.JobState = JobStateFilter.All;
            parametersFilter.JobRunState = JobRunStateFilter.All;
            parametersFilter.IsOnlyMine = false;
            // ScheduleStatus.No is the counterpart of the Yes value used by the scheduled filter.
            parametersFilter.ScheduleStatus = ScheduleStatus.No;
        }
    }

    [FilterApplicability(Id = "3")]
    public class FilterHeavyJobMyToday : BasePredefinedFilter<HeavyJob, HeavyJobPortletFilter>
    {
        public FilterHeavyJobMyToday() : base("Batch_Task")
        {
        }

        protected override void FillFilter(HeavyJobPortletFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            parametersFilter.Code = SR.MyToday;
            // Only this predefined filter sets DefaultView and LayoutId.
            parametersFilter.DefaultView = DefaultViewType.Specified;
            parametersFilter.LayoutId = 1;
            parametersFilter.JobState = JobStateFilter.All;
            parametersFilter.JobRunState = JobRunStateFilter.All;
            parametersFilter.IsOnlyMine = true;
            parametersFilter.ScheduleStatus = ScheduleStatus.All;
            // Both bounds come from the same CurrentUserToday value in
            // BaseLocalizationHelper.CSharpDateFormat, so the range covers a single day. It is
            // stored as the same kind of string the filter model copies into its FromDate and
            // ToDate fields.
            parametersFilter.ToDate = DateTimeHelper.CurrentUserToday.ToString(BaseLocalizationHelper.CSharpDateFormat);
            parametersFilter.FromDate = DateTimeHelper.CurrentUserToday.ToString(BaseLocalizationHelper.CSharpDateFormat);
        }
    }
}
