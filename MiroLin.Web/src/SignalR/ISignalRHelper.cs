/*
 * SignalR helper that returns the hub context for a hub type and handles notifications per user
 * code. It reads the last, unshowed and unclosed notifications, and marks ids as read, unread or
 * closed, or one id as showed. GetUnshowedNotificationsForUser returns the items paired with an
 * int.
 */
using System.Collections.Generic;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using MiroLin.Tech.BL.SignalR;

namespace MiroLin.Web.SignalR
{
	public interface ISignalRHelper : ISignalRMessageSubscriberBase
	{
		IHubContext GetHubContext<T>() where T : class, IHub;

		IReadOnlyCollection<NotificationItem> GetLastNotificationsForUser(string userCode);
		(IReadOnlyCollection<NotificationItem>, int) GetUnshowedNotificationsForUser(string userCode);
		IReadOnlyCollection<NotificationItem> GetUnclosedNotificationsForUser(string userCode);
		void MarkAsRead(string userCode, IReadOnlyCollection<long> ids);
		void MarkAsShowed(string userCode, long id);
		void MarkAsUnread(string userCode, IReadOnlyCollection<long> ids);
		void MarkAsClosed(string userCode, IReadOnlyCollection<long> ids);
	}
}
