/*
 * Records each authenticated user's SignalR connection ids in the shared
 * INotificationHubConnections store, keyed by identity name. An id is added on connect and removed
 * on disconnect.
 */
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;
using MiroLin.BL;
using MiroLin.Tech.BL.SignalR;

namespace MiroLin.Web.SignalR.Hubs
{
	/// <summary>The web client's notification hub: keeps each user's open connections, which SignalRHelper notifies.</summary>
	[Authorize]
	public class NotificationHub : Hub
	{
		private static INotificationHubConnections Connections => IocContainer.Get<INotificationHubConnections>();

		public override Task OnConnected()
		{
			Connections.AddConnection(Context.User.Identity.Name, Context.ConnectionId);
			return base.OnConnected();
		}

		public override Task OnReconnected()
		{
			var name = Context.User.Identity.Name;
			// On reconnect the id is added only when the user has no entry or the entry lacks this
			// id, so it is not registered twice.
			if (!Connections.TryGetHubConnetionInfoForUser(name, out var info) || !info.ConnectionIds.Contains(Context.ConnectionId))
				Connections.AddConnection(name, Context.ConnectionId);
			return base.OnReconnected();
		}

		public override Task OnDisconnected(bool stopCalled)
		{
			Connections.Remove(Context.User.Identity.Name, Context.ConnectionId);
			return base.OnDisconnected(stopCalled);
		}
	}
}
