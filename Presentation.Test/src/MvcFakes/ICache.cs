/*
 * Declares a cache contract whose Insert overloads, Add, Remove, Count and string indexer use the
 * same parameter types as System.Web.Caching.Cache, with enumeration through IEnumerable, so
 * callers can depend on it rather than on the concrete ASP.NET cache.
 */
using System;
using System.Collections;
using System.Web.Caching;

namespace MvcFakes
{
    public interface ICache: IEnumerable
    {
        void Insert(string key, object value);
        void Insert(string key, object value, CacheDependency dependency);
        void Insert(string key, object value, CacheDependency dependency, DateTime absoluteExpiration, TimeSpan slidingExpiration);
        void Insert(string key, object value, CacheDependency dependency, DateTime absoluteExpiration, TimeSpan slidingExpiration, CacheItemPriority priority, CacheItemRemovedCallback onRemoveCallback);
        void Add(string key, object value, CacheDependency dependency, DateTime absoluteExpiration, TimeSpan slidingExpiration, CacheItemPriority priority, CacheItemRemovedCallback onRemoveCallback);
        object Remove(string key);
        int Count { get; }
        object this[string key] { get; set; }
    }
}
