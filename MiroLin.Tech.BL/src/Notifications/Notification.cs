/*
 * Stores each notification with one UserNotification row per target user, which holds that user's
 * shown, read and closed flags, and reads these rows back by user code. Saving adds the missing
 * per-user rows and then updates the notification. Queries return NotificationWithReadState
 * copies, newest first, carrying that user's read and closed flags. The Mark methods load the
 * user's rows for the given ids, set one flag on each and update it. The DTOs at the end carry
 * custom notification rows and the result of a batch task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Notifiers;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Notifications
{
    /// <summary>
    /// Flag values combine bitwise: Default has no bit set, and All is 1 | 2 | 4 | 8 = 15.
    /// </summary>
    [Flags]
    public enum NotificationType : byte { Default = 0, Info = 1, Warning = 2, Error = 4, Success = 8, All = Info | Warning | Error | Success }

    public enum NotificationOrigin : byte { Web, Domain, BatchTask, Alert, AlertDefinition, Mail, Comment, Custom }

    /// <summary>A message shown to its target users; Data holds its body (text, HTML or JSON).</summary>
    [ClassId("D5E27B94-3C81-4F6A-A0D2-8B4E1C7F5A36")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("Notification", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class Notification : Entity<long>
    {
        public virtual NotificationOrigin Origin { get; set; }
        public virtual NotificationType Type { get; set; }
        public virtual string Title { get; set; }
        public virtual string Data { get; set; }
        /// <summary>
        /// Set in UTC when the object is built; every list query orders by it, newest first.
        /// </summary>
        public virtual DateTime CreateDateTime { get; set; } = DateTimeHelper.UtcNow;
        /// <summary>
        /// Starts as an empty set, so Save can call All and Add on a new notification.
        /// </summary>
        public virtual ISet<UserNotification> UserNotifications { get; set; } = new HashSet<UserNotification>();
    }

    [ClassId("0F6C3A85-9D27-4E1B-B5C4-2A7E9F3D8C61")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class UserNotification : Entity<long>
    {
        public virtual Notification Notification { get; set; }
        public virtual User TargetUser { get; set; }
        /// <summary>
        /// Set by MarkAsShowed, or at save time for mail notifications; rows still false are listed
        /// by GetUnshowedNotificationsDataForUser.
        /// </summary>
        public virtual bool IsShowed { get; set; }
        public virtual bool IsRead { get; set; }
        public virtual bool IsClosed { get; set; }
    }

    public interface INotificationRepository : IRepositoryExtended<Notification, long>
    {
        /// <summary>Saves the notification for the users and announces its id on the channel.</summary>
        void SaveAndPublishNotificationForUsers(Notification notification, IEnumerable<User> users, string channel);

        /// <summary>Saves a notification of a sent mail for its recipients, read already.</summary>
        void SaveMailNotification(Notification notification, IEnumerable<User> users);

        IReadOnlyList<Notification> GetUnreadUserNotifications(string userCode);
        /// <summary>The notifications not shown to the user yet, and the count of his unread ones.</summary>
        (IReadOnlyList<Notification>, int) GetUnshowedNotificationsDataForUser(string userCode);
        IReadOnlyList<Notification> GetUnclosedNotificationsDataForUser(string userCode);
        /// <summary>A page of the user's notifications, newest first; totalCount counts them all.</summary>
        IReadOnlyList<Notification> GetUserNotifications(string userCode, int skip, int take, bool includeClosed, out int totalCount);
        /// <summary>
        /// Ids that aren't addressed to this user match no row and are skipped.
        /// </summary>
        void MarkAsRead(string userCode, IReadOnlyCollection<long> ids);
        /// <summary>Marks the notifications read for each of the users (by id); true when done.</summary>
        bool MarkAsRead(IReadOnlyCollection<int> userIds, IReadOnlyCollection<long> ids);
        void MarkAsUnread(string userCode, IReadOnlyCollection<long> ids);
        void MarkAsClosed(string userCode, IReadOnlyCollection<long> ids);
        void MarkAsShowed(long id, string userCode);
    }

    /// <summary>A notification with its read and closed state for one user (not stored).</summary>
    public class NotificationWithReadState : Notification
    {
        public NotificationWithReadState() { }

        /// <summary>
        /// Copies the notification's own fields and this user's IsRead and IsClosed. IsShowed and
        /// the user rows aren't copied, so UserNotifications stays the empty set.
        /// </summary>
        public NotificationWithReadState(UserNotification un)
        {
            var n = un.Notification;
            Id = n.Id; Origin = n.Origin; Type = n.Type; Title = n.Title; Data = n.Data; CreateDateTime = n.CreateDateTime;
            Read = un.IsRead;
            Closed = un.IsClosed;
        }

        public virtual bool Read { get; set; }
        public virtual bool Closed { get; set; }
    }

    public class NotificationWithReadStateNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<NotificationWithReadState>
    {
        public NotificationWithReadStateNhibMap()
        {
            // The subclass is declared not mapped; its objects are only built in memory from
            // loaded UserNotification rows.
            this.NotMapped();
        }
    }

    public class NotificationRepository : RepositoryExtended<Notification, long>, INotificationRepository
    {
        public void SaveAndPublishNotificationForUsers(Notification notification, IEnumerable<User> users, string channel)
        {
            Save(notification, users, false);
            // The id is published after Save, as an invariant-culture string; for example, id 42
            // is sent as "42".
            RedisNotifier.Publish(channel, notification.Id.ToStringInvariant());
        }

        /// <summary>
        /// Mail notifications are saved with IsRead and IsShowed both true, so they never appear as
        /// unread or unshown.
        /// </summary>
        public void SaveMailNotification(Notification notification, IEnumerable<User> users) => Save(notification, users, true);

        public IReadOnlyList<Notification> GetUnreadUserNotifications(string userCode) => WithState(Of(userCode).Where(u => !u.IsRead));

        /// <summary>
        /// Two separate queries: the unshown rows, and the count of unread ones. A notification
        /// that was shown but not read is counted but not listed.
        /// </summary>
        public (IReadOnlyList<Notification>, int) GetUnshowedNotificationsDataForUser(string userCode) =>
            (WithState(Of(userCode).Where(u => !u.IsShowed)), Of(userCode).Count(u => !u.IsRead));

        public IReadOnlyList<Notification> GetUnclosedNotificationsDataForUser(string userCode) => WithState(Of(userCode).Where(u => !u.IsClosed));

        public IReadOnlyList<Notification> GetUserNotifications(string userCode, int skip, int take, bool includeClosed, out int totalCount)
        {
            var uns = includeClosed ? Of(userCode) : Of(userCode).Where(u => !u.IsClosed);
            // The count is taken before paging. With 25 matching rows, skip 20 and take 10 return
            // 5 items, and totalCount is 25.
            totalCount = uns.Count();
            // Paging runs in the query; the rows are loaded before Select, so the constructor runs
            // on objects in memory and not inside the query.
            return uns.OrderByDescending(u => u.Notification.CreateDateTime).Skip(skip).Take(take).ToList()
                .Select(u => (Notification)new NotificationWithReadState(u)).ToList();
        }

        public void MarkAsRead(string userCode, IReadOnlyCollection<long> ids) => Mark(userCode, ids, u => u.IsRead = true);
        /// <summary>
        /// Looks up the codes of the given user ids and marks the notifications for each code. Ids
        /// of unknown users are dropped, and the result is true in every case.
        /// </summary>
        public bool MarkAsRead(IReadOnlyCollection<int> userIds, IReadOnlyCollection<long> ids)
        {
            foreach (var code in IocContainer.Get<IRepository<User, int>>().Queryable.Where(u => userIds.Contains(u.Id)).Select(u => u.Code).ToList())
                MarkAsRead(code, ids);
            return true;
        }
        public void MarkAsUnread(string userCode, IReadOnlyCollection<long> ids) => Mark(userCode, ids, u => u.IsRead = false);
        public void MarkAsClosed(string userCode, IReadOnlyCollection<long> ids) => Mark(userCode, ids, u => u.IsClosed = true);
        public void MarkAsShowed(long id, string userCode) => Mark(userCode, new[] { id }, u => u.IsShowed = true);

        /// <summary>
        /// Rows are matched on the target user's Code, and the repository is fetched from the
        /// container on each call.
        /// </summary>
        private static IQueryable<UserNotification> Of(string userCode) =>
            IocContainer.Get<IRepository<UserNotification, long>>().Queryable.Where(u => u.TargetUser.Code == userCode);

        private static IReadOnlyList<Notification> WithState(IQueryable<UserNotification> uns) =>
            uns.OrderByDescending(u => u.Notification.CreateDateTime).ToList().Select(u => (Notification)new NotificationWithReadState(u)).ToList();

        private static void Mark(string userCode, IReadOnlyCollection<long> ids, Action<UserNotification> set)
        {
            var repo = IocContainer.Get<IRepository<UserNotification, long>>();
            // Only this user's rows whose notification id is in ids are loaded. An empty ids
            // changes nothing, and each matching row is set and updated on its own.
            foreach (var un in Of(userCode).Where(u => ids.Contains(u.Notification.Id)).ToList())
            {
                set(un);
                repo.Update(un);
            }
        }

        private void Save(Notification notification, IEnumerable<User> users, bool read)
        {
            // Users whose Id already has a row are skipped, so saving twice for the same user adds
            // no second row. read sets both IsRead and IsShowed.
            foreach (var u in users.Where(u => notification.UserNotifications.All(x => x.TargetUser.Id != u.Id)))
                notification.UserNotifications.Add(new UserNotification { Notification = notification, TargetUser = u, IsRead = read, IsShowed = read });
            // Only the notification is updated; the new user rows are saved with it through the
            // cascade on UserNotifications.
            Update(notification);
        }
    }

    public class NotificationCustomDTO
    {
        public string TemplateId { get; set; }
        public Guid EntityId { get; set; }
        public string TitleFormatKey { get; set; }
        public IList<string> TitleFormatArguments { get; set; }
        /// <summary>
        /// Rows starts as an empty list, so rows can be added without creating it first.
        /// </summary>
        public List<NotifictionCustomRowDTO> Rows { get; set; } = new List<NotifictionCustomRowDTO>();
    }

    public class NotifictionCustomRowDTO
    {
        public string LocaleKey { get; set; }
        public string Value { get; set; }
        public string Link { get; set; }
        public string CssClass { get; set; }
        public string TypeAssemblyQualifiedNameToLocalize { get; set; }
    }
}

namespace MiroLin.Tech.BL.BatchTasks
{
    using MiroLin.Tech.BL.Notifications;

    /// <summary>What a batch task tells its user when it ends; Data is the custom payload for Origin Custom.</summary>
    public class TaskNotificationData
    {
        /// <summary>
        /// By default a batch task's result is a BatchTask-origin notification of type Default,
        /// which has no flag set.
        /// </summary>
        public NotificationOrigin Origin { get; set; } = NotificationOrigin.BatchTask;
        public NotificationType NotificationType { get; set; } = NotificationType.Default;
        public object Data { get; set; }
    }
}
