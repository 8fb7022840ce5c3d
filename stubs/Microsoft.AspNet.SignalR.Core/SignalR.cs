// Stand-in for Microsoft.AspNet.SignalR.Core (SignalR 2): Hub, IHubContext and GlobalHost.ConnectionManager.
// A client call (Clients.All.method(args)) is published as a ClientMessage on the in-process bus
// (ConnectionManager.MessagePublished); there is no browser transport.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR.Hubs
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class HubNameAttribute : Attribute
    {
        public HubNameAttribute(string hubName) { HubName = hubName; }
        public string HubName { get; }
    }

    public interface IHub : IDisposable
    {
        HubCallerContext Context { get; set; }
        IHubCallerConnectionContext<dynamic> Clients { get; set; }
        IGroupManager Groups { get; set; }
        Task OnConnected();
        Task OnReconnected();
        Task OnDisconnected(bool stopCalled);
    }

    public interface IHubConnectionContext<T>
    {
        T All { get; }
        T AllExcept(params string[] excludeConnectionIds);
        T Client(string connectionId);
        T Clients(IList<string> connectionIds);
        T Group(string groupName, params string[] excludeConnectionIds);
        T User(string userId);
    }

    public interface IHubCallerConnectionContext<T> : IHubConnectionContext<T>
    {
        T Caller { get; }
        T Others { get; }
    }

    public class ClientMessage
    {
        public string Hub { get; set; }
        /// <summary>"all", "connection:ID", "group:NAME", "user:ID" or "all-except:ID,ID".</summary>
        public string Target { get; set; }
        public string Method { get; set; }
        public object[] Args { get; set; }
    }

    internal class ClientProxy : DynamicObject
    {
        private readonly string _hub, _target;
        public ClientProxy(string hub, string target) { _hub = hub; _target = target; }
        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            GlobalHost.ConnectionManager.Publish(new ClientMessage { Hub = _hub, Target = _target, Method = binder.Name, Args = args });
            result = Task.FromResult<object>(null);
            return true;
        }
    }

    internal class HubConnectionContext : IHubCallerConnectionContext<object>
    {
        private readonly string _hub, _connectionId;
        public HubConnectionContext(string hub, string connectionId) { _hub = hub; _connectionId = connectionId; }
        public dynamic All => new ClientProxy(_hub, "all");
        public dynamic AllExcept(params string[] ids) => new ClientProxy(_hub, "all-except:" + string.Join(",", ids));
        public dynamic Client(string connectionId) => new ClientProxy(_hub, "connection:" + connectionId);
        /// <summary>
        /// Several connection ids become a single target such as "connection:a,b", whereas SignalR
        /// sends the call to each listed connection.
        /// </summary>
        public dynamic Clients(IList<string> connectionIds) => new ClientProxy(_hub, "connection:" + string.Join(",", connectionIds));
        /// <summary>
        /// excludeConnectionIds is dropped, so the target is only "group:NAME", whereas SignalR
        /// leaves the excluded connections out of the group send.
        /// </summary>
        public dynamic Group(string groupName, params string[] excludeConnectionIds) => new ClientProxy(_hub, "group:" + groupName);
        public dynamic User(string userId) => new ClientProxy(_hub, "user:" + userId);
        public dynamic Caller => Client(_connectionId);
        public dynamic Others => AllExcept(_connectionId);
    }

    internal class GroupManager : IGroupManager
    {
        private readonly Dictionary<string, HashSet<string>> _groups;
        public GroupManager(Dictionary<string, HashSet<string>> groups) { _groups = groups; }
        public Task Add(string connectionId, string groupName)
        {
            // Membership is only recorded in this dictionary, and published "group:" targets are
            // not expanded from it, whereas SignalR delivers a group send to the connections added
            // here.
            lock (_groups) { if (!_groups.TryGetValue(groupName, out var s)) _groups[groupName] = s = new HashSet<string>(); s.Add(connectionId); }
            return Task.FromResult(0);
        }
        public Task Remove(string connectionId, string groupName)
        {
            lock (_groups) { if (_groups.TryGetValue(groupName, out var s)) s.Remove(connectionId); }
            return Task.FromResult(0);
        }
    }
}

namespace Microsoft.AspNet.SignalR
{
    public interface IGroupManager
    {
        Task Add(string connectionId, string groupName);
        Task Remove(string connectionId, string groupName);
    }

    public interface IHubContext
    {
        IHubConnectionContext<dynamic> Clients { get; }
        IGroupManager Groups { get; }
    }

    public class HubCallerContext
    {
        public HubCallerContext(IPrincipal user, string connectionId) { User = user; ConnectionId = connectionId; }
        public string ConnectionId { get; }
        public IPrincipal User { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public class AuthorizeAttribute : Attribute
    {
        public string Roles { get; set; }
        public string Users { get; set; }
    }

    public abstract class Hub : IHub
    {
        public HubCallerContext Context { get; set; }
        public IHubCallerConnectionContext<dynamic> Clients { get; set; }
        public IGroupManager Groups { get; set; }
        public virtual Task OnConnected() => Task.FromResult(0);
        public virtual Task OnReconnected() => Task.FromResult(0);
        public virtual Task OnDisconnected(bool stopCalled) => Task.FromResult(0);
        public void Dispose() { }
    }

    public interface IConnectionManager
    {
        IHubContext GetHubContext<T>() where T : IHub;
        IHubContext GetHubContext(string hubName);
    }

    public class ConnectionManager : IConnectionManager
    {
        private readonly Dictionary<string, HashSet<string>> _groups = new Dictionary<string, HashSet<string>>();
        /// <summary>
        /// SignalR has no such event: client calls end up here instead of reaching connections, and
        /// when no handler is attached they are dropped.
        /// </summary>
        public event Action<ClientMessage> MessagePublished;
        internal void Publish(ClientMessage message) => MessagePublished?.Invoke(message);

        public IHubContext GetHubContext<T>() where T : IHub =>
            GetHubContext(((HubNameAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(HubNameAttribute)))?.HubName ?? typeof(T).Name);

        public IHubContext GetHubContext(string hubName) => new HubContext(new HubConnectionContext(hubName, null), new GroupManager(_groups));

        private class HubContext : IHubContext
        {
            public HubContext(IHubConnectionContext<dynamic> clients, IGroupManager groups) { Clients = clients; Groups = groups; }
            public IHubConnectionContext<dynamic> Clients { get; }
            public IGroupManager Groups { get; }
        }
    }

    public static class GlobalHost
    {
        public static ConnectionManager ConnectionManager { get; } = new ConnectionManager();
    }
}
