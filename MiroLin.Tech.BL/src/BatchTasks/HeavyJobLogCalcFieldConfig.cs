/*
 * Adds the log list's JobCompleteTime column, which shows when a run ended: the latest
 * EventDateTime among the log entries with the same RunID. Before any value is calculated, the
 * pre-fill action collects the page's distinct run IDs and fills RunEnds with one grouped query.
 * The value function then only reads that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;

namespace MiroLin.Tech.BL.BatchTasks
{
    /// <summary>The end of each run shown (the last log entry of its RunID), read once per page.</summary>
    public class HeavyJobLogCalcFieldData
    {
        /// <summary>
        /// Starts empty, so a row calculated without a pre-fill gets null.
        /// </summary>
        public IDictionary<Guid, DateTime> RunEnds { get; set; } = new Dictionary<Guid, DateTime>();
    }

    /// <summary>The log list's column JobCompleteTime: when the run the entry belongs to ended.</summary>
    public class HeavyJobLogCalcFieldConfig : BaseCalcFieldsConfig<HeavyJobLog, long, HeavyJobLogCalcFieldData>
    {
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        public IEntityViewColumnConfig JobCompleteTime { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> { JobCompleteTime });

        public HeavyJobLogCalcFieldConfig()
        {
            JobCompleteTime = CalculatedColumnConfig<HeavyJobLog, long, HeavyJobLogCalcFieldData>.Create(
                    SubPropertyConfig<HeavyJobLog>.Single(e => e.RunID),
                    (p, data) => p[0] is Guid run && data.RunEnds.TryGetValue(run, out var end) ? end : null,
                    nameof(JobCompleteTime), SR.JobCompleteTime, typeof(DateTime))
                .SetPreFillAction((data, rows, _) => ExecOncePerFlag(1, data, () =>
                {
                    // Each row holds the sub-property values, so r[0] is the RunID, and non-Guid
                    // values such as null are dropped. ExecOncePerFlag with flag 1 runs this query
                    // at most once per data object.
                    var runs = rows.Select(r => r[0]).OfType<Guid>().Distinct().ToList();
                    data.RunEnds = IocContainer.Get<IRepository<HeavyJobLog, long>>().Queryable.Where(l => runs.Contains(l.RunID))
                        .GroupBy(l => l.RunID).Select(g => new { g.Key, End = g.Max(l => l.EventDateTime) }).ToDictionary(x => x.Key, x => x.End);
                }));
        }
    }
}
