/*
 * Fills the logs portlet. It queries the three log repositories resolved from the IoC container
 * and filters each one by the same dates and by the filter's status, translated into that log's
 * own notion of status. It then merges their newest rows into one page. Levels, StatusOfLevel and
 * StatusOfJobState translate between LogStatus and application log levels or batch job states, and
 * Row builds each DTO with localized captions. The returned count is the sum over the logs that
 * were queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Logging.UserActivity;

namespace MiroLin.Tech.BL.Dashboards.BaseLogsPortlet
{
    /// <summary>Rows of the logs portlet: the entries of the application, user activity and batch task logs of the filter's
    /// type and status, with their event between the filter's dates (the to-date's whole day), newest first.</summary>
    public class BaseLogsPortletDataLoader : BasePortletDataLoader<BaseLogsPortletFilter, BaseLogsDto, BaseLogsPortletStructure>
    {
        public BaseLogsPortletDataLoader(ISessionHelper ses) : base(ses) { }

        protected override IReadOnlyCollection<BaseLogsDto> ReadData(BaseLogsPortletFilter filter, BaseLogsPortletStructure structure,
            IReadOnlyCollection<Expression<Func<BaseLogsDto, object>>> requiredFields, int page, int pageSize, out long count)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            // When conversion gives null, the lower bound is dropped.
            var from = (DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.FromDate);
            // Moves the bound to midnight after the to-date and uses it with <, so entries from
            // the whole day pass; a to-date at 14:30 still admits entries up to 23:59:59 of that
            // day.
            var to = ((DateTime?)new FilterParameterConverter(typeof(DateTime?)).ConvertValue(filter.ToDate))?.Date.AddDays(1);
            // Each log gives its newest page * pageSize entries; the page is cut from them merged.
            var take = page * pageSize;
            var rows = new List<BaseLogsDto>();
            // Only the logs that are actually queried add to the count.
            count = 0;
            if (filter.LogType == LogType.All || filter.LogType == LogType.Application)
            {
                var levels = Levels(filter.LogStatus);
                // A null result means no level filter. An empty array means the status has no
                // level, Success for instance, so this log is skipped and adds nothing to the
                // count.
                if (levels == null || levels.Length > 0)
                {
                    var logs = IocContainer.Get<IRepository<Log, int>>().Queryable;
                    if (from != null) logs = logs.Where(l => l.EventDateTime >= from.Value);
                    if (to != null) logs = logs.Where(l => l.EventDateTime < to.Value);
                    if (levels != null) logs = logs.Where(l => levels.Contains(l.Level));
                    // The count runs before ordering and taking, so it covers every matching
                    // entry.
                    count += logs.Count();
                    // ToList runs the query first, so the mapping through Row and StatusOfLevel
                    // happens in memory.
                    rows.AddRange(logs.OrderByDescending(l => l.EventDateTime).Take(take).ToList()
                        .Select(l => Row(LogType.Application, l.EventDateTime, StatusOfLevel(l.Level), l.Message)));
                }
            }
            if (filter.LogType == LogType.All || filter.LogType == LogType.UserActivity)
            {
                var logs = IocContainer.Get<IRepository<UserActivityLog, int>>().Queryable;
                if (from != null) logs = logs.Where(l => l.EventDateTime >= from.Value);
                if (to != null) logs = logs.Where(l => l.EventDateTime < to.Value);
                // User activity entries store a LogStatus, so the filter compares against it
                // directly.
                if (filter.LogStatus != LogStatus.All) logs = logs.Where(l => l.Status == filter.LogStatus);
                count += logs.Count();
                // Information is the event, or the request URL when the event is empty, followed
                // by a colon and the exception message when there is one.
                rows.AddRange(logs.OrderByDescending(l => l.EventDateTime).Take(take).ToList()
                    .Select(l => Row(LogType.UserActivity, l.EventDateTime, l.Status, (string.IsNullOrEmpty(l.Event) ? l.RequestUrl : l.Event) + (l.ExceptionMessage == null ? null : ": " + l.ExceptionMessage))));
            }
            if (filter.LogType == LogType.All || filter.LogType == LogType.BatchTask)
            {
                // Collects the job states whose status matches: Error keeps only Exceptional,
                // Success only Done, and Info every other state. Warn matches none, so this log is
                // skipped.
                var states = Enum.GetValues(typeof(JobState)).Cast<JobState>().Where(s => filter.LogStatus == LogStatus.All || StatusOfJobState(s) == filter.LogStatus).ToArray();
                if (states.Length > 0)
                {
                    var logs = IocContainer.Get<IRepository<HeavyJobLog, long>>().Queryable;
                    if (from != null) logs = logs.Where(l => l.EventDateTime >= from.Value);
                    if (to != null) logs = logs.Where(l => l.EventDateTime < to.Value);
                    // For All no state condition is added, so entries in any state pass.
                    if (filter.LogStatus != LogStatus.All) logs = logs.Where(l => states.Contains(l.State));
                    count += logs.Count();
                    rows.AddRange(logs.OrderByDescending(l => l.EventDateTime).Take(take).ToList()
                        .Select(l => Row(LogType.BatchTask, l.EventDateTime, StatusOfJobState(l.State), l.Msg)));
                }
            }
            // The page number is 1-based. Page 3 with pageSize 20 takes the newest 60 of each log,
            // up to 180 rows, skips 40 and keeps 20. Any row on that page overall is among the
            // newest 60 of its own log, so none is missed.
            return rows.OrderByDescending(r => r.EventDateTime).Skip((page - 1) * pageSize).Take(pageSize).ToList();
        }

        /// <summary>
        /// Captions for both the type and the status come from LocalizationHelper.
        /// </summary>
        private static BaseLogsDto Row(LogType type, DateTime eventDateTime, LogStatus status, string information) => new BaseLogsDto
        {
            EventDateTime = eventDateTime, LogType = type, LogTypeLocalized = LocalizationHelper.GetEnumElementCaption(type),
            Status = LocalizationHelper.GetEnumElementCaption(status), Information = information
        };

        /// <summary>The application log's levels (log4net's names) of a status; null: all; none for a status no level has.</summary>
        private static string[] Levels(LogStatus status)
        {
            switch (status)
            {
                case LogStatus.All: return null;
                case LogStatus.Error: return new[] { "ERROR", "FATAL" };
                case LogStatus.Info: return new[] { "INFO" };
                case LogStatus.Debug: return new[] { "DEBUG" };
                case LogStatus.Warn: return new[] { "WARN" };
                // Any other status, such as Success or None, has no level.
                default: return new string[0];
            }
        }

        private static LogStatus StatusOfLevel(string level)
        {
            // Null counts as empty and case is ignored, so warn maps to Warn; an unknown level
            // maps to None.
            switch ((level ?? "").ToUpperInvariant())
            {
                case "ERROR": case "FATAL": return LogStatus.Error;
                case "INFO": return LogStatus.Info;
                case "DEBUG": return LogStatus.Debug;
                case "WARN": return LogStatus.Warn;
                default: return LogStatus.None;
            }
        }

        /// <summary>A batch task log entry's status by the job's state it records: failed, done, else information.</summary>
        private static LogStatus StatusOfJobState(JobState state) =>
            state == JobState.Exceptional ? LogStatus.Error : state == JobState.Done ? LogStatus.Success : LogStatus.Info;
    }
}
