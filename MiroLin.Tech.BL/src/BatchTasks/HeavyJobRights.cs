/*
 * Declares the CRUD rights nodes for heavy jobs and for their log entries, each with a localized
 * caption and a fixed class id.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.BatchTasks
{
    [MiroLin.Tools.ClassId("4D7A9C21-8E35-4B6F-9A10-C2E58F3D7B64")]
    public class HeavyJobRights : CrudRights<HeavyJob>
    {
        public override string NodeName => SR.HeavyJob;
    }

    [MiroLin.Tools.ClassId("B81E6F3A-2C94-4D07-8B5E-71A3C9D4E026")]
    public class HeavyJobLogRights : CrudRights<HeavyJobLog>
    {
        public override string NodeName => SR.HeavyJobLog;
    }
}
