/*
 * Read-only rights nodes for the system log and for the user activity log, each with its own
 * ClassId and with its localized entity name as the node name.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Logging
{
    /// <summary>The system log is only read.</summary>
    [MiroLin.Tools.ClassId("EEB6AE18-E6AA-4120-97AB-D7E3A26191EB")]
    public class LogRights : ReadEntityRights<Log>
    {
        public override string NodeName => SR.EntityName_Log;
    }
}

namespace MiroLin.Tech.BL.Logging.UserActivity
{
    [MiroLin.Tools.ClassId("6B5BB93F-07E5-4BB9-86EC-C838D4ED7736")]
    public class UserActivityLogRights : ReadEntityRights<UserActivityLog>
    {
        public override string NodeName => SR.EntityName_UserActivityLog;
    }
}
