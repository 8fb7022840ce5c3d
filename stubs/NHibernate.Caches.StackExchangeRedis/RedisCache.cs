// Stand-in for NHibernate.Caches.StackExchangeRedis: NHibernate cache regions kept in Redis (binary-serialized
// values under "<region>:<key>", locks as "<key>:lock" values set only when absent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Cache;
using StackExchange.Redis;

namespace NHibernate.Caches.StackExchangeRedis
{
    public interface IConnectionMultiplexerProvider
    {
        IConnectionMultiplexer Get(string configuration);
    }

    public interface IRegionStrategyFactory
    {
        AbstractRegionStrategy Create(IConnectionMultiplexer connectionMultiplexer, RedisCacheRegionConfiguration configuration,
            IDictionary<string, string> properties);
    }

    public class RedisCacheConfiguration
    {
        public IConnectionMultiplexerProvider ConnectionMultiplexerProvider { get; set; } = new DefaultConnectionMultiplexerProvider();
        public IRegionStrategyFactory RegionStrategyFactory { get; set; } = new DefaultRegionStrategyFactory();
    }

    public class DefaultConnectionMultiplexerProvider : IConnectionMultiplexerProvider
    {
        public IConnectionMultiplexer Get(string configuration) => ConnectionMultiplexer.Connect(configuration);
    }

    public class DefaultRegionStrategyFactory : IRegionStrategyFactory
    {
        public AbstractRegionStrategy Create(IConnectionMultiplexer connectionMultiplexer, RedisCacheRegionConfiguration configuration,
            IDictionary<string, string> properties) => new DefaultRegionStrategy(connectionMultiplexer, configuration);
    }

    public class RedisCacheRegionConfiguration
    {
        public RedisCacheRegionConfiguration(string regionName) { RegionName = regionName; }
        public string RegionName { get; }
        public TimeSpan Expiration { get; set; } = TimeSpan.FromMinutes(5);
        public int Database { get; set; } = -1;
        public TimeSpan LockTimeout { get; set; } = TimeSpan.FromSeconds(10);
    }

    public abstract class AbstractRegionStrategy
    {
        const string UnlockScript = "if redis.call('get', KEYS[1]) == ARGV[1] then return redis.call('del', KEYS[1]) else return 0 end";
        readonly IConnectionMultiplexer _connection;
        readonly IDatabase _db;
        readonly RedisCacheRegionConfiguration _configuration;

        protected AbstractRegionStrategy(IConnectionMultiplexer connection, RedisCacheRegionConfiguration configuration)
        {
            _connection = connection;
            _configuration = configuration;
            _db = connection.GetDatabase(configuration.Database);
        }

        public string RegionName => _configuration.RegionName;
        public TimeSpan Expiration => _configuration.Expiration;

        public virtual void Validate()
        {
            if (!_connection.IsConnected) throw new CacheException("Redis is not connected for region " + RegionName);
        }

        RedisKey Key(object key) => RegionName + ":" + key;

        public object Get(object key) => Deserialize(_db.StringGet(Key(key)));
        public object[] GetMany(object[] keys) => _db.StringGet(keys.Select(Key).ToArray()).Select(Deserialize).ToArray();
        public void Put(object key, object value) => _db.StringSet(Key(key), Serialize(value), Expiration);

        public void PutMany(object[] keys, object[] values)
        {
            for (var i = 0; i < keys.Length; i++) Put(keys[i], values[i]);
        }

        public void Remove(object key) => _db.KeyDelete(Key(key));

        /// <summary>
        /// This stub clears a region by deleting every matching key on each non-replica server. The
        /// library's DefaultRegionStrategy instead raises a region version, so the old keys no
        /// longer match.
        /// </summary>
        public void Clear()
        {
            foreach (var endpoint in _connection.GetEndPoints())
            {
                var server = _connection.GetServer(endpoint);
                if (!server.IsReplica) _db.KeyDelete(server.Keys(_db.Database, RegionName + ":*").ToArray());
            }
        }

        public string Lock(object key)
        {
            var lockValue = Guid.NewGuid().ToString();
            var until = DateTime.UtcNow + _configuration.LockTimeout;
            while (!_db.StringSet(Key(key) + ":lock", lockValue, _configuration.LockTimeout, When.NotExists))
            {
                if (DateTime.UtcNow > until) throw new CacheException($"Could not lock key {key} of region {RegionName}");
                Thread.Sleep(10);
            }
            return lockValue;
        }

        public bool Unlock(object key, string lockValue) =>
            (int)_db.ScriptEvaluate(UnlockScript, new[] { (RedisKey)(Key(key) + ":lock") }, new RedisValue[] { lockValue }) == 1;

        static RedisValue Serialize(object value)
        {
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, value);
                return ms.ToArray();
            }
        }

        static object Deserialize(RedisValue value)
        {
            if (value.IsNull) return null;
            using (var ms = new MemoryStream((byte[])value)) return new BinaryFormatter().Deserialize(ms);
        }
    }

    public class DefaultRegionStrategy : AbstractRegionStrategy
    {
        public DefaultRegionStrategy(IConnectionMultiplexer connection, RedisCacheRegionConfiguration configuration) : base(connection, configuration) { }
    }

    public class RedisCache : CacheBase
    {
        readonly AbstractRegionStrategy _strategy;

        public RedisCache(string regionName, AbstractRegionStrategy regionStrategy)
        {
            RegionName = regionName;
            _strategy = regionStrategy;
        }

        public override string RegionName { get; }
        public override int Timeout => Timestamper.OneMs * 60000;
        public override bool PreferMultipleGet => true;
        public override long NextTimestamp() => Timestamper.Next();
        public override void Destroy() { }

        public override object Get(object key) => _strategy.Get(key);
        public override object[] GetMany(object[] keys) => _strategy.GetMany(keys);
        public override void Put(object key, object value) => _strategy.Put(key, value);
        public override void PutMany(object[] keys, object[] values) => _strategy.PutMany(keys, values);
        public override void Remove(object key) => _strategy.Remove(key);
        public override void Clear() => _strategy.Clear();
        public override object Lock(object key) => _strategy.Lock(key);

        public override object LockMany(object[] keys) => keys.Select(k => _strategy.Lock(k)).ToArray();

        public override void Unlock(object key, object lockValue) => _strategy.Unlock(key, (string)lockValue);

        public override void UnlockMany(object[] keys, object lockValue)
        {
            var values = (string[])lockValue;
            for (var i = 0; i < keys.Length; i++) _strategy.Unlock(keys[i], values[i]);
        }

        /// <summary>
        /// These async members run the synchronous calls and ignore the cancellation token. The
        /// library's cache uses the asynchronous Redis calls instead.
        /// </summary>
        public override Task<object> GetAsync(object key, CancellationToken cancellationToken) => Task.FromResult(_strategy.Get(key));
        public override Task<object[]> GetManyAsync(object[] keys, CancellationToken cancellationToken) => Task.FromResult(_strategy.GetMany(keys));
        public override Task PutAsync(object key, object value, CancellationToken cancellationToken) { _strategy.Put(key, value); return Task.CompletedTask; }
        public override Task PutManyAsync(object[] keys, object[] values, CancellationToken cancellationToken) { _strategy.PutMany(keys, values); return Task.CompletedTask; }
        public override Task RemoveAsync(object key, CancellationToken cancellationToken) { _strategy.Remove(key); return Task.CompletedTask; }
        public override Task ClearAsync(CancellationToken cancellationToken) { _strategy.Clear(); return Task.CompletedTask; }
        public override Task<object> LockAsync(object key, CancellationToken cancellationToken) => Task.FromResult<object>(_strategy.Lock(key));
        public override Task<object> LockManyAsync(object[] keys, CancellationToken cancellationToken) => Task.FromResult(LockMany(keys));
        public override Task UnlockAsync(object key, object lockValue, CancellationToken cancellationToken) { Unlock(key, lockValue); return Task.CompletedTask; }
        public override Task UnlockManyAsync(object[] keys, object lockValue, CancellationToken cancellationToken) { UnlockMany(keys, lockValue); return Task.CompletedTask; }
    }

    public class RedisCacheProvider : ICacheProvider
    {
        public static RedisCacheConfiguration DefaultCacheConfiguration { get; set; } = new RedisCacheConfiguration();
        protected RedisCacheConfiguration CacheConfiguration { get; } = DefaultCacheConfiguration;
        protected IConnectionMultiplexer ConnectionMultiplexer { get; private set; }

        public void Start(IDictionary<string, string> properties)
        {
            properties.TryGetValue("cache.configuration", out var configuration);
            ConnectionMultiplexer = CacheConfiguration.ConnectionMultiplexerProvider.Get(configuration);
        }

        public CacheBase BuildCache(string regionName, IDictionary<string, string> properties)
        {
            var rc = new RedisCacheRegionConfiguration(regionName);
            if (properties != null && properties.TryGetValue("expiration", out var seconds)) rc.Expiration = TimeSpan.FromSeconds(int.Parse(seconds));
            return BuildCache(rc, properties);
        }

        protected virtual CacheBase BuildCache(RedisCacheRegionConfiguration regionConfiguration, IDictionary<string, string> properties)
        {
            var strategy = CacheConfiguration.RegionStrategyFactory.Create(ConnectionMultiplexer, regionConfiguration, properties);
            strategy.Validate();
            return new RedisCache(regionConfiguration.RegionName, strategy);
        }

        ICache ICacheProvider.BuildCache(string regionName, IDictionary<string, string> properties) => BuildCache(regionName, properties);
        public long NextTimestamp() => Timestamper.Next();
        public void Stop() { }
    }
}
