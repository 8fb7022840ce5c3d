/*
 * Rights nodes for the two log entities: both derive from ReadEntityRights, and each names its
 * node by the entity's localized name.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Logging
{
    /// <summary>The system log is only read.</summary>
    public class LogRights : ReadEntityRights<Log>
    {
        public override string NodeName => SR.EntityName_Log;
    }
}

namespace MiroLin.Tech.BL.Logging.UserActivity
{
    public class UserActivityLogRights : ReadEntityRights<UserActivityLog>
    {
        public override string NodeName => SR.EntityName_UserActivityLog;
    }
}
