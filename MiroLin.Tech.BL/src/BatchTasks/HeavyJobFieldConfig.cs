/*
 * Defines four text columns for the heavy job list, each computed from a single job property: the
 * handler's caption, the time zone's display name, the caption of the entity type the handler
 * works on, and Paused or Normal from the pause flag. No column sets a pre-fill action, so no
 * shared data is prepared for them.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>The heavy jobs' list columns read from the job's handler, time zone and trigger.</summary>
    public class HeavyJobFieldConfig : BaseCalcFieldsConfig<HeavyJob, long, object>
    {
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        public IEntityViewColumnConfig JobName { get; }
        public IEntityViewColumnConfig TimeZone { get; }
        public IEntityViewColumnConfig JobEntity { get; }
        public IEntityViewColumnConfig TriggerState { get; }

        /// <summary>
        /// Built on first read from the properties set in the constructor, so the list keeps the
        /// same instances and this column order.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> { JobName, TimeZone, JobEntity, TriggerState });

        public HeavyJobFieldConfig()
        {
            JobName = Column(j => j.HandlerName, (p, _) => JobHandlerHelper.GetLocalizedName((string)p[0]), nameof(JobName), SR.JobName);
            TimeZone = Column(j => j.TimeZoneId, (p, _) => p[0] == null ? null : TimeZoneInfo.FindSystemTimeZoneById((string)p[0]).DisplayName, nameof(TimeZone), SR.TimeZoneId);
            JobEntity = Column(j => j.HandlerName, (p, _) => JobHandlerHelper.GetJobEntityName((string)p[0]), nameof(JobEntity), SR.JobEntity);
            // A null flag counts as not paused and gives Normal.
            TriggerState = Column(j => j.IsPaused, (p, _) => ((bool?)p[0] == true ? Quartz.TriggerState.Paused : Quartz.TriggerState.Normal).ToString(), nameof(TriggerState), SR.State);
        }

        /// <summary>
        /// Each column reads one path, whose value reaches the value function as p[0]; the column's
        /// type is string.
        /// </summary>
        private static IEntityViewColumnConfig Column(Expression<Func<HeavyJob, object>> path, Func<object[], object, object> value, string id, string header) =>
            EntityViewParametersExtensions.GetNewCalcColumn<HeavyJob, long>(new[] { path }, value, id, header, propertyType: typeof(string));
    }
}
