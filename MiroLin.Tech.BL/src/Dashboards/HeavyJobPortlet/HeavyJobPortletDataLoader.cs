/*
 * Builds one page of heavy job rows for the batch tasks portlet. Each filter setting that is given
 * adds a condition to the job repository's queryable. The query is counted, then one page is
 * loaded with each job's user and copied into DTOs. All conditions go on the same query, so the
 * count and the page agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Dashboards.HeavyJobPortlet
{
    /// <summary>Rows of the batch tasks portlet: the jobs of the filter's task, states and schedule (the signed-in user's only
    /// when asked), last run between the filter's dates (the to-date's whole day), newest first.</summary>
    public class HeavyJobPortletDataLoader : BasePortletDataLoader<HeavyJobPortletFilter, HeavyJobDto, HeavyJobPortletStructure>
    {
        public HeavyJobPortletDataLoader(ISessionHelper ses) : base(ses) { }

        protected override IReadOnlyCollection<HeavyJobDto> ReadData(HeavyJobPortletFilter filter, HeavyJobPortletStructure structure,
            IReadOnlyCollection<Expression<Func<HeavyJobDto, object>>> requiredFields, int page, int pageSize, out long count)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            // Both dates arrive as filter values and go through the converter; a null result
            // leaves that bound off.
            var from = (DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.FromDate);
            // The upper bound is midnight of the day after the to-date, used with < below: a
            // to-date of 5 March 14:30 becomes 6 March 00:00, so a run at any time on 5 March
            // matches.
            var to = ((DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.ToDate))?.Date.AddDays(1);
            var jobs = IocContainer.Get<IRepository<HeavyJob, long>>().Queryable;
            if (!string.IsNullOrEmpty(filter.TaskName)) jobs = jobs.Where(j => j.HandlerName == filter.TaskName);
            if (filter.JobState != JobStateFilter.All)
            {
                // The cast converts by number, so each JobStateFilter value other than All selects
                // the JobState with the same number; the run state below works the same way.
                var state = (JobState)filter.JobState;
                jobs = jobs.Where(j => j.State == state);
            }
            if (filter.JobRunState != JobRunStateFilter.All)
            {
                var runState = (JobRunState)filter.JobRunState;
                jobs = jobs.Where(j => j.LastRunState == runState);
            }
            // A schedule counts as set only when it is neither null nor empty; Yes and No split
            // the jobs into these two sets, and any other value adds no condition.
            if (filter.ScheduleStatus == ScheduleStatus.Yes) jobs = jobs.Where(j => j.CronSchedule != null && j.CronSchedule != "");
            if (filter.ScheduleStatus == ScheduleStatus.No) jobs = jobs.Where(j => j.CronSchedule == null || j.CronSchedule == "");
            if (filter.IsOnlyMine)
            {
                // With no signed-in user, or one without an entity, the id is 0, which matches
                // only jobs whose user id is 0.
                var userId = IocContainer.Get<IUserSession>().CurrentUser?.Entity?.Id ?? 0;
                jobs = jobs.Where(j => j.User.Id == userId);
            }
            if (from != null) jobs = jobs.Where(j => j.LastRunDateTime >= from.Value);
            if (to != null) jobs = jobs.Where(j => j.LastRunDateTime < to.Value);
            count = jobs.Count();
            // page is 1-based: page 2 with pageSize 25 skips 25 jobs. Ordering by id descending
            // puts the newest jobs first and keeps the pages stable. The user is fetched with the
            // page for the user fields, and LastRunDuration is null when the job has none.
            return jobs.OrderByDescending(j => j.Id).Skip((page - 1) * pageSize).Take(pageSize).Fetch(j => j.User).ToList()
                .Select(j => new HeavyJobDto
                {
                    Id = j.Id, State = j.State, HandlerName = j.HandlerName, Data = j.Data, DataBag = j.DataBag, Result = j.Result,
                    CronSchedule = j.CronSchedule, CreateDateTime = j.CreateDateTime, RunCount = j.RunCount, LastRunDateTime = j.LastRunDateTime,
                    LastRunDuration = j.LastRunDuration?.ToString(), LastRunState = j.LastRunState, IsPredefined = j.IsPredefined,
                    UserId = j.User?.Id ?? 0, UserCode = j.User?.Code, UserDescription = j.User?.Description, UserName = j.User?.Name, UserEmail = j.User?.Email
                }).ToList();
        }
    }
}
