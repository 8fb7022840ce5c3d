/*
 * Pushes new-notification signals to connected users over SignalR and wraps the notification
 * repository's per-user reads and status updates. When the subscriber base delivers a
 * Notification, OnNotificationReceived walks its user notifications and, for each target user with
 * a registered connection, resets that user's LastNotificationsShowed flag and calls
 * onNewNotification on every one of their connection ids. The Get and Mark methods resolve the
 * repository and mapper from IocContainer inside WrapAndExcecute, keyed by the user code. The Get
 * methods hand results out of the delegate through captured locals.
 */
namespace MiroLin.Web.SignalR
{
    using System;
    using System.Collections.Generic;
    using BL;
    using Microsoft.AspNet.SignalR;
    using Microsoft.AspNet.SignalR.Hubs;
    using Tech.BL.Notifications;
    using Tech.BL.SignalR;
    using Tools;
    using Hubs;

    public class SignalRHelper : SignalRMessageSubscriberBase, ISignalRHelper
    {
        /// <summary>
        /// Resolved from the container on first use and then reused, so the connection registry is
        /// shared by all calls on this instance.
        /// </summary>
        private readonly Lazy<INotificationHubConnections> _notificationHubConnections
            = new Lazy<INotificationHubConnections>(IocContainer.Get<INotificationHubConnections>);

        /// <summary>
        /// Fetched from GlobalHost on every access rather than cached.
        /// </summary>
        private IHubContext NotificationHubContext => GetHubContext<NotificationHub>();

        protected override void OnNotificationReceived(Notification notification)
        {
            if (notification == null)
            {
                throw new ArgumentNullException(nameof(notification));
            }
            // A user who appears in several user notifications is signalled once per entry.
            foreach (var userNotification in notification.UserNotifications)
            {
                TriggerGetLastNotificationsForUser(userNotification.TargetUser.Code);
            }
        }

        private void TriggerGetLastNotificationsForUser(string userName)
        {
            HubConnetionInfo connectionInfo;
            // Users with no registered connection info are skipped silently; nothing is queued for
            // them.
            if (!_notificationHubConnections.Value.TryGetHubConnetionInfoForUser(userName, out connectionInfo))
            {
                return;
            }
            // Cleared before signalling so the connection state records that this user has unseen
            // notifications.
            connectionInfo.LastNotificationsShowed = false;
            foreach (var connectionId in connectionInfo.ConnectionIds)
            {
                // Only a signal is sent; the client is expected to fetch the data itself, for
                // example through GetUnshowedNotificationsForUser.
                NotificationHubContext.Clients.Client(connectionId).onNewNotification();
            }
        }

        public IHubContext GetHubContext<T>() where T : class, IHub
        {
            return GlobalHost.ConnectionManager.GetHubContext<T>();
        }

        public IReadOnlyCollection<NotificationItem> GetLastNotificationsForUser(string userCode)
        {
            // Starts as null and is set only inside the delegate, so the caller receives whatever
            // the delegate assigned by the time WrapAndExcecute returns.
            IReadOnlyCollection<NotificationItem> result = null;
            WrapAndExcecute(() =>
            {
                var unshowedNotifications = IocContainer.Get<INotificationRepository>().GetUnreadUserNotifications(userCode);
                result = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<IEnumerable<NotificationItem>>(unshowedNotifications).AsReadOnlyCollection();
            }, userCode);
            return result;
        }

        public (IReadOnlyCollection<NotificationItem>, int) GetUnshowedNotificationsForUser(string userCode)
        {
            IReadOnlyCollection<NotificationItem> unshowedNotifications = null;
            // Stays 0, and the collection stays null, unless the delegate reaches its assignments.
            int unreadCount = 0;
            WrapAndExcecute(() =>
            {
                (IReadOnlyList<Notification>, int) notficationsResult = IocContainer.Get<INotificationRepository>().GetUnshowedNotificationsDataForUser(userCode);
                unshowedNotifications = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<IEnumerable<NotificationItem>>(notficationsResult.Item1).AsReadOnlyCollection();
                unreadCount = notficationsResult.Item2;
            }, userCode);
            return (unshowedNotifications, unreadCount);
        }

        public IReadOnlyCollection<NotificationItem> GetUnclosedNotificationsForUser(string userCode)
        {
            IReadOnlyCollection<NotificationItem> result = null;
            WrapAndExcecute(() =>
            {
                IReadOnlyList<Notification> unshowedNotifications =
                    IocContainer.Get<INotificationRepository>()
                        .GetUnclosedNotificationsDataForUser(userCode);
                result = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<IEnumerable<NotificationItem>>(unshowedNotifications).AsReadOnlyCollection();
            }, userCode);
            return result;
        }

        public void MarkAsRead(string userCode, IReadOnlyCollection<long> ids)
        {
            WrapAndExcecute(() =>
            {
                IocContainer.Get<INotificationRepository>().MarkAsRead(userCode, ids);
            }, userCode);
        }

        public void MarkAsShowed(string userCode, long id)
        {
            WrapAndExcecute(() =>
            {
                // The repository takes the id before the user code here, unlike the other Mark
                // methods.
                IocContainer.Get<INotificationRepository>().MarkAsShowed(id, userCode);
            }, userCode);
        }

        public void MarkAsUnread(string userCode, IReadOnlyCollection<long> ids)
        {
            WrapAndExcecute(() =>
            {
                IocContainer.Get<INotificationRepository>().MarkAsUnread(userCode, ids);
            }, userCode);
        }

        public void MarkAsClosed(string userCode, IReadOnlyCollection<long> ids)
        {
            WrapAndExcecute(() =>
            {
                IocContainer.Get<INotificationRepository>().MarkAsClosed(userCode, ids);
            }, userCode);
        }
    }
}
