/*
 * SignalR hub, for authorized users only, that keeps a shared INotificationHubConnections store in
 * step with connection lifetimes. The store is keyed by the user's identity name and the
 * connection id. OnConnected adds an entry, OnDisconnected removes it, and OnReconnected adds it
 * again only when that id is not already recorded for the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNet.SignalR;

using MiroLin.BL;
using MiroLin.Tech.BL.SignalR;
using MiroLin.Tech.BL.Notifications;

namespace MiroLin.OData.SignalR.Hubs
{
    [Authorize]
    public class OdataNotificationHub : Hub
    {
        /// <summary>
        /// Static and lazy, so the IoC container is asked once, on first use. Every hub instance,
        /// which SignalR creates per invocation, then shares one store.
        /// </summary>
        private static readonly Lazy<INotificationHubConnections> _connections = new Lazy<INotificationHubConnections>(
            IocContainer.Get<INotificationHubConnections>);

        private static INotificationHubConnections ConnectionsInfo
        {
            get { return _connections.Value; }
        }

        public override Task OnConnected()
        {
            var name = Context.User.Identity.Name;
            ConnectionsInfo.AddConnection(name, Context.ConnectionId);
            return base.OnConnected();
        }

        public override Task OnDisconnected(bool stopCalled)
        {
            ConnectionsInfo.Remove(UserName, Context.ConnectionId);
            return base.OnDisconnected(stopCalled);
        }

        private string UserName
        {
            get { return Context.User.Identity.Name; }
        }

        public override Task OnReconnected()
        {
            var name = Context.User.Identity.Name;

            HubConnetionInfo connection;
            // A reconnect whose id is already held for the user leaves the store unchanged, which
            // avoids duplicate entries.
            if (!ConnectionsInfo.TryGetHubConnetionInfoForUser(name, out connection) || !connection.ConnectionIds.Contains(Context.ConnectionId))
            {
                ConnectionsInfo.AddConnection(name, Context.ConnectionId);
            }

            return base.OnReconnected();
        }

        public void ShowNotificationData(IEnumerable<object> data)
        {
            // Replies only to the connection that invoked this method.
            Clients.Caller.showNotifications(data);
        }
    }
}
