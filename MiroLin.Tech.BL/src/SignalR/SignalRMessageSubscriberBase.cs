/*
 * Lets subclasses react to completed-job notifications and keeps a per-user registry of hub
 * connections. Every subscriber instance registers a callback for
 * RedisNotifier.COMPLETE_JOB_NOTIFICATION in its constructor. That callback parses the received
 * text as a long id, loads the notification from the repository and, if it is found, calls
 * OnNotificationReceived, with any exception caught and logged by WrapAndExcecute.
 * NotificationHubConnections maps user names, ignoring case, to a HubConnetionInfo whose
 * connection set is changed only under a lock on that info object. SignalRInstaller registers it
 * as a singleton, so every resolution shares one map.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using Castle.Core.Logging;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.BL.Notifiers;
using MiroLin.Tech.BL.Notifications;

namespace MiroLin.Tech.BL.SignalR
{
    public interface ISignalRMessageSubscriberBase
    {
    }

    /// <summary>Receives the ids of published notifications and hands each notification to OnNotificationReceived.</summary>
    public abstract class SignalRMessageSubscriberBase : ISignalRMessageSubscriberBase
    {
        private static readonly ILogger Log = LogTools.GetLogger(typeof(SignalRMessageSubscriberBase));

        protected SignalRMessageSubscriberBase()
        {
            // Subscribe is called from every constructed instance. The id text is parsed with the
            // invariant culture, so a non-numeric id throws inside the wrapper and ends up in the
            // log.
            RedisNotifier.Subscribe(RedisNotifier.COMPLETE_JOB_NOTIFICATION, id => WrapAndExcecute(() =>
            {
                var notification = IocContainer.Get<INotificationRepository>().Get(long.Parse(id, CultureInfo.InvariantCulture));
                // A null result from the repository is skipped silently.
                if (notification != null)
                    OnNotificationReceived(notification);
            }, null));
        }

        protected abstract void OnNotificationReceived(Notification notification);

        /// <summary>Runs the action for the user; a failure is logged, not thrown to the hub or the notifier.</summary>
        protected void WrapAndExcecute(Action action, string userCode)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // userCode only shapes this message; the constructor's callback passes null, which
                // interpolates as an empty string ("user ''").
                Log.Error($"Notification processing failed (user '{userCode}')", e);
            }
        }
    }

    /// <summary>The hub connections of one user.</summary>
    public class HubConnetionInfo
    {
        /// <summary>
        /// Ordinal string set, so adding an id that is already present changes nothing.
        /// </summary>
        public ISet<string> ConnectionIds { get; } = new HashSet<string>();
        public bool LastNotificationsShowed { get; set; }
    }

    public interface INotificationHubConnections
    {
        void AddConnection(string userName, string connectionId);
        void Remove(string userName, string connectionId);
        bool TryGetHubConnetionInfoForUser(string userName, out HubConnetionInfo info);
    }

    public class NotificationHubConnections : INotificationHubConnections
    {
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so "Bob" and "BOB" share one entry.
        /// </summary>
        private readonly ConcurrentDictionary<string, HubConnetionInfo> _byUser = new ConcurrentDictionary<string, HubConnetionInfo>(StringComparer.OrdinalIgnoreCase);

        public void AddConnection(string userName, string connectionId)
        {
            // Under contention GetOrAdd may run the factory more than once but returns the single
            // stored instance. Locking that instance serialises changes to its HashSet, which has
            // no locking of its own.
            var info = _byUser.GetOrAdd(userName, _ => new HubConnetionInfo());
            lock (info)
                info.ConnectionIds.Add(connectionId);
        }

        public void Remove(string userName, string connectionId)
        {
            if (!_byUser.TryGetValue(userName, out var info))
                return;
            lock (info)
            {
                info.ConnectionIds.Remove(connectionId);
                // When a user's last connection is removed, the user's entry is removed as well,
                // so lookups for that user then return false.
                if (info.ConnectionIds.Count == 0)
                    _byUser.TryRemove(userName, out _);
            }
        }

        /// <summary>
        /// Returns the live shared info object, not a copy; its set is changed under lock(info) by
        /// the methods above.
        /// </summary>
        public bool TryGetHubConnetionInfoForUser(string userName, out HubConnetionInfo info) => _byUser.TryGetValue(userName, out info);
    }

    /// <summary>A notification as the client's notification panel shows it.</summary>
    public class NotificationItem
    {
        public string Id { get; set; }
        public int Type { get; set; }
        public long CreateDate { get; set; }
        public string Title { get; set; }
        public string TitleHref { get; set; }
        public string TitleDesc { get; set; }
        public string Details { get; set; }
        public string DetailsHref { get; set; }
        public string DetailsTitle { get; set; }
        public bool IsRead { get; set; }
        public bool IsClosed { get; set; }
        public bool UseCustomDataTemplate { get; set; }
        public string MenuIdForUpdate { get; set; }
        public List<string> Messages { get; set; } = new List<string>();
    }

    public class SignalRInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Singleton lifestyle: one connection map for the container, so connections added through
        /// any caller are visible to every reader.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store) =>
            container.Register(Component.For<INotificationHubConnections>().ImplementedBy<NotificationHubConnections>().LifestyleSingleton());
    }
}
