using System;
using System.Collections.Concurrent;
using System.Threading;
using MiroLin.BL;
using StackExchange.Redis;

namespace MiroLin.Tech.BL.DatabaseLock
{
    public class LockFailedException : BLException
    {
        public LockFailedException(string message) : base(message) { }
    }

    /// <summary>
    /// Locks a resource (an entity, by type and id, or a name) for all servers through Redis, or for this process when
    /// Redis is not available. A lock expires after its lockExpiry; a global entity lock lasts until it is released.
    /// </summary>
    public static class RedisLockManager
    {
        private const int DefaultExpiryMs = 30000;
        private static readonly string _owner = Environment.MachineName + ":" + Guid.NewGuid().ToString("N");
        private static readonly ConcurrentDictionary<string, (string Owner, DateTime Until)> _local = new ConcurrentDictionary<string, (string, DateTime)>();
        private static readonly ConcurrentDictionary<string, int> _waiting = new ConcurrentDictionary<string, int>();

        private static IDatabase Db => IocContainer.Get<INhibSessionFactory>().RedisConn()?.GetDatabase();
        private static string Key(IEntity entity) => "lock:" + entity.GetTypeUnproxied().FullName + ":" + entity.Id;

        /// <summary>No expiry: held until released.</summary>
        private static bool TryTake(string key, string owner, TimeSpan? expiry)
        {
            var db = Db;
            if (db != null) return db.StringSet(key, owner, expiry, When.NotExists);
            var now = DateTime.UtcNow;
            var until = expiry.HasValue ? now + expiry.Value : DateTime.MaxValue;
            return _local.AddOrUpdate(key, (owner, until), (k, cur) => cur.Until < now ? (owner, until) : cur).Owner == owner;
        }

        private static void Release(string key, string owner)
        {
            var db = Db;
            if (db != null) db.LockRelease(key, owner);
            else if (_local.TryGetValue(key, out var cur) && cur.Owner == owner) _local.TryRemove(key, out _);
        }

        /// <summary>Waits (checking every safeSpinDelay ms, at most lockExpiry ms) for the lock, held until the result is disposed.</summary>
        public static IDisposable AcquireLock(string resource, CancellationToken cancellationToken = default, Func<string> getEntityText = null,
            int safeSpinDelay = 100, int lockExpiry = DefaultExpiryMs, int maxThreadsQueueLength = int.MaxValue)
        {
            var key = resource.StartsWith("lock:", StringComparison.Ordinal) ? resource : "lock:" + resource;
            var owner = _owner + ":" + Guid.NewGuid().ToString("N");
            var deadline = DateTime.UtcNow.AddMilliseconds(lockExpiry);
            if (_waiting.AddOrUpdate(key, 1, (k, n) => n + 1) > maxThreadsQueueLength)
            {
                _waiting.AddOrUpdate(key, 0, (k, n) => n - 1);
                throw new LockFailedException(getEntityText?.Invoke() ?? resource);
            }
            try
            {
                while (!TryTake(key, owner, TimeSpan.FromMilliseconds(lockExpiry)))
                {
                    if (DateTime.UtcNow >= deadline) throw new LockFailedException(getEntityText?.Invoke() ?? resource);
                    cancellationToken.WaitHandle.WaitOne(safeSpinDelay);
                    cancellationToken.ThrowIfCancellationRequested();
                }
            }
            finally
            {
                _waiting.AddOrUpdate(key, 0, (k, n) => n - 1);
            }
            return new Releaser(() => Release(key, owner));
        }

        public static void ExecuteLocked(Action action, IEntity entity, Func<string> getLockDescription) =>
            ExecuteLocked(action, entity, getLockDescription: getLockDescription, safeSpinDelay: 100);

        /// <summary>Runs the action while holding the entity's lock; LockFailedException when it cannot be had in time.</summary>
        public static void ExecuteLocked(Action action, IEntity entity, int safeSpinDelay = 100, int lockExpiry = DefaultExpiryMs,
            int maxThreadsQueueLength = int.MaxValue, Func<string> getLockDescription = null)
        {
            var key = entity == null ? null : Key(entity);
            // A thread that holds the lock already (a bank statement's posting saving the account's transactions) runs on under it;
            // no entity (a statement whose account is not found) is no lock.
            if (key == null || (_held ?? (_held = new System.Collections.Generic.HashSet<string>())).Contains(key))
            {
                action();
                return;
            }
            using (AcquireLock(key, CancellationToken.None, getLockDescription, safeSpinDelay, lockExpiry, maxThreadsQueueLength))
            {
                _held.Add(key);
                try { action(); }
                finally { _held.Remove(key); }
            }
        }

        [ThreadStatic] private static System.Collections.Generic.HashSet<string> _held;

        public static bool LockEntityGlobally(IEntity entity) => TryTake(Key(entity), _owner, null);

        /// <summary>Removes the entity's lock, whoever holds it.</summary>
        public static void UnlockEntityGlobally(IEntity entity)
        {
            var db = Db;
            if (db != null) db.KeyDelete(Key(entity));
            else _local.TryRemove(Key(entity), out _);
        }

        public static bool IsEntityLocked(IEntity entity)
        {
            var db = Db;
            return db != null ? db.KeyExists(Key(entity)) : _local.TryGetValue(Key(entity), out var cur) && cur.Until > DateTime.UtcNow;
        }

        private sealed class Releaser : IDisposable
        {
            private Action _release;
            public Releaser(Action release) => _release = release;
            public void Dispose() => Interlocked.Exchange(ref _release, null)?.Invoke();
        }
    }
}
