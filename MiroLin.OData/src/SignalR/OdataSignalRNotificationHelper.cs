using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

using MiroLin.BL;
using MiroLin.Tech.BL.SignalR;
using MiroLin.Tech.BL.Notifications;

namespace MiroLin.OData.SignalR
{
    public class OdataSignalRNotificationHelper : SignalRMessageSubscriberBase, IOdataSignalRNotificationHelper
    {
        /// <summary>
        /// Gets notification hub context.
        /// </summary>
        private static IHubContext NotificationHubContext { get { return GetHubContext<Hubs.OdataNotificationHub>(); } }

        private readonly Lazy<INotificationHubConnections> _notificationHubConnections = new Lazy<INotificationHubConnections>(
            IocContainer.Get<INotificationHubConnections>);

        #region Overrides of SignalRMessageSubscriberBase

        /// <summary>
        /// Processes published notification if notification was received.
        /// </summary>
        /// <param name="notification">Notification which was published.</param>
        /// <exception cref="ArgumentNullException">
        ///     <c>ArgumentNullException</c> - if the given argument is null.<br/>
        /// </exception>
        protected override void OnNotificationReceived(MiroLin.Tech.BL.Notifications.Notification notification)
        {
            if (notification == null)
                throw new ArgumentNullException("notification");

			foreach (var userNotification in notification.UserNotifications) 
			{
				ShowNotificationToUser(userNotification.TargetUser.Code, notification);
			}
        }

        #endregion

        /// <summary>
        /// Sends notification to all connections of the user.
        /// </summary>
        /// <param name="userName">Name of the target user.</param>
        /// <param name="notification">Notification to show.</param>
        private void ShowNotificationToUser(string userName, Notification notification)
        {
            HubConnetionInfo hubConnetionInfo;
            if (!_notificationHubConnections.Value.TryGetHubConnetionInfoForUser(userName, out hubConnetionInfo))
            {
                return;
            }

            foreach (var hubConnectionId in hubConnetionInfo.ConnectionIds)
            {
                NotificationHubContext.Clients.Client(hubConnectionId).showNotifications(notification);
            }
        }

        /// <summary>
        /// Gets hub context.
        /// </summary>
        /// <typeparam name="T">Type of hub which parent class should be <see cref="Hub"/>.</typeparam>
        public static IHubContext GetHubContext<T>() where T : class, IHub
        {
            return GlobalHost.ConnectionManager.GetHubContext<T>();
        }
    }
}
