/*
 * Builds one notification for a ticket event and hands it, with the recipients, to a notification
 * repository that saves and publishes it. The single-user overload wraps the user in an array and
 * calls the collection overload. The repository is resolved lazily, when the first notification is
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Notifiers;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.XEye
{
    /// <summary>Tells the users of a ticket of its event by a notification (text: the event, the entity's caption and id).</summary>
    public class XEyeTicketNotificationHelper : IXEyeTicketNotificationHelper
    {
        private readonly Lazy<INotificationRepository> _notificationRepository;

        public XEyeTicketNotificationHelper(Lazy<INotificationRepository> notificationRepository)
        {
            _notificationRepository = notificationRepository;
        }

        public void Send(User user, XEyeTicket ticket, XEyeEventType eventType) => Send(new[] { user }, ticket, eventType);

        public void Send(IReadOnlyCollection<User> users, XEyeTicket ticket, XEyeEventType eventType)
        {
            // An empty recipient list returns before the repository is resolved, so nothing is
            // stored.
            if (users.Count == 0) return;
            // Any event other than Created, Assigned or Allowed falls through to the rejected
            // title.
            var title = eventType == XEyeEventType.Created ? SR.XEyeNotif_TicketCreated
                : eventType == XEyeEventType.Assigned ? SR.XEyeNotif_TicketAssigned
                : eventType == XEyeEventType.Allowed ? SR.XEyeNotif_TicketAllowed : SR.XEyeNotif_TicketRejected;
            var notification = new Notification
            {
                Origin = NotificationOrigin.Domain,
                Type = eventType == XEyeEventType.Rejected ? NotificationType.Warning : NotificationType.Info,
                Title = title,
                Data = title + ": " + ticket.EntityType.GetEntityCaption() + " " + ticket.EntityId
            };
            _notificationRepository.Value.SaveAndPublishNotificationForUsers(notification, users, RedisNotifier.COMPLETE_JOB_NOTIFICATION);
        }
    }
}
