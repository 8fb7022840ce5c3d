using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.BatchTasks
{
    public class HeavyJobRights : CrudRights<HeavyJob>
    {
        public override string NodeName => SR.HeavyJob;
    }

    public class HeavyJobLogRights : CrudRights<HeavyJobLog>
    {
        public override string NodeName => SR.HeavyJobLog;
    }
}
