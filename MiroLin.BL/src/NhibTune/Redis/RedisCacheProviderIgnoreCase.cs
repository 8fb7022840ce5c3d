/*
 * Changes the cache the Redis provider builds for each region. It creates and validates the region
 * strategy through the configuration's strategy factory, then returns a RedisIgnoreCaseCache
 * instead of the plain cache, so regions built here get case-insensitive string keys. A null
 * region configuration throws.
 */
using System;
using System.Collections.Generic;
using NHibernate.Cache;
using NHibernate.Caches.StackExchangeRedis;

namespace MiroLin.BL.NhibTune.Redis
{
    public class RedisCacheProviderIgnoreCase: RedisCacheProvider
    {
        protected override CacheBase BuildCache(RedisCacheRegionConfiguration regionConfiguration,
            IDictionary<string, string> properties)
        {
            if (regionConfiguration == null)
            {
                throw new ArgumentNullException(nameof(regionConfiguration));
            }

            var regionStrategy =
                CacheConfiguration.RegionStrategyFactory.Create(ConnectionMultiplexer, regionConfiguration, properties);
            regionStrategy.Validate();

            return new RedisIgnoreCaseCache(regionConfiguration.RegionName, regionStrategy);
        }

    }
}
