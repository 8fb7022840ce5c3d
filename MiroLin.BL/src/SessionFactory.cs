/*
 * Keeps one NHibernate session factory per connection code in a static dictionary shared by all
 * instances. Each factory is built once under the caller's lock from the shared configuration,
 * after applying a second-level cache policy. When the configuration selects the Redis provider
 * with query or second-level caching enabled, that policy connects to Redis and registers the
 * connection with the Redis cache provider. A failed Redis connection disables both caches instead
 * of failing the build. Reset2dCache evicts cached data from every factory, and Disconnect2dCache
 * disposes the Redis connection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using NHibernate;
using NHibernate.Caches.StackExchangeRedis;
using NHibernate.Cfg;
using NHibernate.Engine;
using NHibernate.Metadata;
using NHibernate.Validator.Cfg;
using MiroLin.BL.Config;
using MiroLin.BL.DB.EventListeners;
using MiroLin.BL.DB.Interceptors;
using MiroLin.BL.Logging;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Security;
using MiroLin.BL.ShadowCopy;
using StackExchange.Redis;

namespace MiroLin.BL
{
    public class SessionFactory : INhibSessionFactory
    {
        private readonly Lazy<Castle.Core.Logging.ILogger> _log =
            new Lazy<Castle.Core.Logging.ILogger>(() => LogTools.GetLogger(typeof(ConfigurationFactory)));

        /// <summary>
        /// The key is the connection code, or "*" when there is no context or its code is empty.
        /// </summary>
        private static readonly IDictionary<string, ISessionFactory> _factories =
            new ConcurrentDictionary<string, ISessionFactory>();

        private ConnectionMultiplexer _redisConnMx;

        public void ResetSessionFactories()
        {
        }

        /// <summary>
        /// For each cached factory, evicts the query cache, then every collection role and every
        /// entity name reported by its metadata.
        /// </summary>
        public void Reset2dCache()
        {
            foreach (var sessionFactory in _factories)
            {
                sessionFactory.Value.EvictQueries();

                foreach (var collMeta in sessionFactory.Value.GetAllCollectionMetadata())
                {
                    sessionFactory.Value.EvictCollection(collMeta.Key);
                }

                foreach (var classMeta in sessionFactory.Value.GetAllClassMetadata())
                {
                    sessionFactory.Value.EvictEntity(classMeta.Key);
                }
            }
        }

        /// <summary>
        /// Checks run in order: a forced SysCache flag sets that provider and stops. Otherwise only
        /// a Redis provider with "true" (any case) for the query or second-level cache goes on to
        /// connect.
        /// </summary>
        private void ConfigNHibernateCachePolicy(Configuration configurator)
        {
            if (GlobalFlags.ForceSysCache2DCache)
            {
                configurator.SetProperty("cache.provider_class",
                    "NHibernate.Caches.SysCache.SysCacheProvider, NHibernate.Caches.SysCache");
                return;
            }


            // GetProperty may return null here when no provider is configured; every check
            // guards with ?? "".
            if (!(configurator.GetProperty("cache.provider_class") ?? "").Contains("Redis.RedisCacheProvider"))
            {
                return;
            }

            if (!string.Equals(configurator.GetProperty("cache.use_query_cache") ?? "", "true",
                    StringComparison.InvariantCultureIgnoreCase) &&
                !string.Equals(configurator.GetProperty("cache.use_second_level_cache") ?? "", "true",
                    StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            var redisConfig = ConfigProvider.RedisConfig;


            try
            {
                var connect = ConfigurationOptions.Parse(redisConfig);
                connect.ClientName = "Next";
                // With AbortOnConnectFail true, Connect throws instead of returning an unconnected
                // multiplexer, which the catch blocks below rely on.
                connect.AbortOnConnectFail = true;

                _redisConnMx = ConnectionMultiplexer.Connect(connect);


                configurator.Properties["cache.configuration"] = redisConfig;

                _redisConnMx.IncludeDetailInExceptions = false;

                // Sets a static default, so every Redis cache built afterwards gets this one
                // multiplexer through the provider below.
                RedisCacheProvider.DefaultCacheConfiguration.ConnectionMultiplexerProvider =
                    new RConnectionMultiplexerProvider(_redisConnMx);
            }
            catch (RedisConnectionException ex)
            {
                // Both caches are turned off so BuildSessionFactory proceeds without Redis. The
                // error is logged, not rethrown.
                configurator
                    .Cache(c => c.UseQueryCache = false)
                    .SetProperty("cache.use_second_level_cache", "false");
                _log.Value.Error("Redis connection failed: " + ex.Message, ex);
            }
            catch (Exception ex) when (ex.InnerException is RedisConnectionException)
            {
                configurator
                    .Cache(c => c.UseQueryCache = false)
                    .SetProperty("cache.use_second_level_cache", "false");
                _log.Value.Error("Redis connection failed: " + ex.Message + ", " + ex.InnerException.Message, ex);
            }
        }

        public ConnectionMultiplexer RedisConn()
        {
            return _redisConnMx;
        }

        public void Disconnect2dCache()
        {
            if (_redisConnMx == null)
                return;
            _redisConnMx.Dispose();
            _redisConnMx = null;
        }

        public bool IsRedisAvailable()
        {
            return _redisConnMx == null ? false : _redisConnMx.IsConnected;
        }

        private class RConnectionMultiplexerProvider : IConnectionMultiplexerProvider
        {
            private readonly ConnectionMultiplexer _redisConnMx;

            public RConnectionMultiplexerProvider(ConnectionMultiplexer redisConnMx)
            {
                _redisConnMx = redisConnMx;
            }

            /// <summary>
            /// Ignores the configuration string and always returns the multiplexer it was given.
            /// </summary>
            public IConnectionMultiplexer Get(string configuration)
            {
                return _redisConnMx;
            }
        }

        public ISessionFactory GetSessionFactory(object instanceLock, IConectionContext connectionContext,
            Lazy<IConfigurationFactory> configurationFactory)
        {
            if (configurationFactory == null)
            {
                throw new ArgumentNullException(nameof(configurationFactory));
            }

            var discriminator = connectionContext == null ? string.Empty : connectionContext.ConnectionCode;
            discriminator = string.IsNullOrEmpty(discriminator) ? "*" : discriminator;

            if (_factories.TryGetValue(discriminator, out var result))
            {
                return result;
            }

            // Double-checked: the lock-free lookup above serves built factories, and this second
            // lookup stops two threads building the same one.
            lock (instanceLock)
            {
                if (_factories.TryGetValue(discriminator, out result))
                {
                    return result;
                }

                _log.Value.Info("BuildSessionFactory for " + discriminator);
                var configurator = configurationFactory.Value.Create(instanceLock);

                //NH Cache query и second level
                ConfigNHibernateCachePolicy(configurator);

                result = configurator.BuildSessionFactory();
                // The factory is stored only after the build succeeds, so an exception leaves no
                // entry and the next call tries again.
                _factories.Add(discriminator, result);
                _log.Value.Info("SessionFactory for " + discriminator + " created");
            }

            return result;
        }
    }
}
