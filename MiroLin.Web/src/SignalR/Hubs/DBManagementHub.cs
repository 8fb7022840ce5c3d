/*
 * A SignalR hub, registered under the client name "DBManagementHub", that declares no server
 * methods.
 */
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace MiroLin.Web.SignalR.Hubs {
    [HubName("DBManagementHub")]
    public class DBManagementHub : Hub {
    }
}
