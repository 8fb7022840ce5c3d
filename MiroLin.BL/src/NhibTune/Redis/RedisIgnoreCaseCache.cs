/*
 * Makes a Redis-backed NHibernate cache region treat string keys case-insensitively. Every
 * override that takes keys, whether single or many, sync or async, first passes each key through
 * NormalizeId and then calls the base operation. Values and lock values are not touched.
 * NormalizeId rewrites the key inside the caller's own CacheKey object, so the caller's key is
 * uppercased too, and abc and ABC address the same entry.
 */
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Cache;
using NHibernate.Caches.StackExchangeRedis;
using MiroLin.Tools;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.NhibTune.Redis
{

    public class RedisIgnoreCaseCache : RedisCache
    {
        public RedisIgnoreCaseCache(string regionName, AbstractRegionStrategy regionStrategy) : base(regionName, regionStrategy)
        {
        }

        /// <summary>
        /// Only a CacheKey whose Key is a string is changed. Any other key object, including null,
        /// is returned as it is.
        /// </summary>
        private object NormalizeId(object id)
        {
            var cacheKey = id as CacheKey;
            if (cacheKey == null)
            {
                return id;
            }
            var key = cacheKey.Key as string;
            if (key == null)
            {
                return id;
            }
            // The non-public field named key is overwritten through reflection. ToUpperInvariant
            // gives the same result under every culture, e.g. user-Ab becomes USER-AB.
            var field = cacheKey.GetType().GetFieldOrRaise("key", BindingFlags.Instance | BindingFlags.NonPublic);
            field.SetValue(cacheKey, key.ToUpperInvariant());
            // The same object, now changed, is returned rather than a copy.
            return id;
        }
        public override object Get(object key)
        {
            return base.Get(NormalizeId(key));
        }

        public override Task<object> GetAsync(object key, CancellationToken cancellationToken)
        {
            return base.GetAsync(NormalizeId(key), cancellationToken);
        }

        public override object[] GetMany(object[] keys)
        {
            // A new array is built, but the CacheKey objects in it are the caller's, so the
            // caller's array also holds the uppercased keys. A null array makes Select throw
            // ArgumentNullException.
            return base.GetMany(keys.Select(NormalizeId).ToArray());
        }

        public override Task<object[]> GetManyAsync(object[] keys, CancellationToken cancellationToken)
        {
            return base.GetManyAsync(keys.Select(NormalizeId).ToArray(), cancellationToken);
        }

        public override object Lock(object key)
        {
            return base.Lock(NormalizeId(key));
        }

        public override Task<object> LockAsync(object key, CancellationToken cancellationToken)
        {
            return base.LockAsync(NormalizeId(key), cancellationToken);
        }

        public override object LockMany(object[] keys)
        {
            return base.LockMany(keys.Select(NormalizeId).ToArray());
        }

        public override Task<object> LockManyAsync(object[] keys, CancellationToken cancellationToken)
        {
            return base.LockManyAsync(keys.Select(NormalizeId).ToArray(), cancellationToken);
        }

        public override void Put(object key, object value)
        {
            // Put and Get normalize the same way, so an entry stored under one casing is found
            // under any other.
            base.Put(NormalizeId(key), value);
        }

        public override Task PutAsync(object key, object value, CancellationToken cancellationToken)
        {
            return base.PutAsync(NormalizeId(key), value, cancellationToken);
        }

        public override void PutMany(object[] keys, object[] values)
        {
            base.PutMany(keys.Select(NormalizeId).ToArray(), values);
        }
        public override Task PutManyAsync(object[] keys, object[] values, CancellationToken cancellationToken)
        {
            return base.PutManyAsync(keys.Select(NormalizeId).ToArray(), values, cancellationToken);
        }

        public override void Remove(object key)
        {
            base.Remove(NormalizeId(key));
        }

        public override Task RemoveAsync(object key, CancellationToken cancellationToken)
        {
            return base.RemoveAsync(NormalizeId(key), cancellationToken);
        }

        public override void Unlock(object key, object lockValue)
        {
            // Only the key is normalized, matching the key Lock used; the lock value passes
            // through unchanged.
            base.Unlock(NormalizeId(key), lockValue);
        }

        public override Task UnlockAsync(object key, object lockValue, CancellationToken cancellationToken)
        {
            return base.UnlockAsync(NormalizeId(key), lockValue, cancellationToken);
        }

        public override void UnlockMany(object[] keys, object lockValue)
        {
            base.UnlockMany(keys.Select(NormalizeId).ToArray(), lockValue);
        }

        public override Task UnlockManyAsync(object[] keys, object lockValue, CancellationToken cancellationToken)
        {
            return base.UnlockManyAsync(keys.Select(NormalizeId).ToArray(), lockValue, cancellationToken);
        }
    }
}
