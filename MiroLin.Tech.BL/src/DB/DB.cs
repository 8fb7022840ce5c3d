/*
 * Delegate for reporting a message with a notification type and an optional heading that defaults
 * to null.
 */
namespace MiroLin.Tech.BL.DB
{
    using Castle.Core.Logging;
    using Castle.Windsor;
    using MiroLin.Tech.BL.Logging;
    using System.Data.Common;
    using Microsoft.Data.SqlClient;
    using MiroLin.Tech.BL.Notifications;
    using System.Data.SqlTypes;
    using Newtonsoft.Json.Linq;
    using MiroLin.BL;

    public delegate void DBManagementDel(string msg, NotificationType notifTp, string msgHead = null);
}
