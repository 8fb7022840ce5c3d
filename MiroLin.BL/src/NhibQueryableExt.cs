/*
 * Extension methods that attach NHibernate query options (second-level caching, cache mode, cache
 * region, timeout) or deferred future execution to an IQueryable, but only when the query is an
 * NhQueryable; otherwise the query, including null, passes through unchanged. The three cache
 * methods also require the session helper from the IoC container to report second-level cache
 * support. For a non-NHibernate query, NToFutureValue returns FutureStub, which runs the selector
 * directly against the plain query whenever its value is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using NHibernate;
using NHibernate.Linq;
using MiroLin.Tools;
namespace MiroLin.BL
{
    /// <summary>
    /// Полезные расширения для IQueryable, доступные только для NHibernate IQueryable. 
    /// По своей сути, методы определяют параметры запроса.
    /// </summary>
    public static class NhibQueryableExt
    {
        /// <summary>
        /// Установить 2d level кэширование для отдельного запроса.
        /// </summary>
        public static IQueryable<T> NCacheable<T>(this IQueryable<T> query)
        {
            // The type check runs first, so a null or non-NHibernate query returns before the
            // container is asked for the session helper; WithOptions is never applied to other
            // LINQ providers.
            if (query == null || !GenericTools.IsSubclassOfGeneric(typeof(NhQueryable<>), query.GetType())
                || !IocContainer.Get<ISessionHelper>().Is2dCashSupported)
                return query;
            return query.WithOptions(x => x.SetCacheable(true));
        }

        /// <summary>
        /// Установить опции кеширования для отдельного запроса.
        /// </summary>
        public static IQueryable<T> NCacheMode<T>(this IQueryable<T> query, CacheMode cacheMode)
        {
            if (query == null || !GenericTools.IsSubclassOfGeneric(typeof(NhQueryable<>), query.GetType())
                || !IocContainer.Get<ISessionHelper>().Is2dCashSupported)
                return query;
            return query.WithOptions(x => x.SetCacheMode(cacheMode));
        }

        /// <summary>
        /// Установить регион кеширования для отдельного запроса.
        /// </summary>
        public static IQueryable<T> NCacheRegion<T>(this IQueryable<T> query, string region)
        {
            if (query == null || !GenericTools.IsSubclassOfGeneric(typeof(NhQueryable<>), query.GetType())
                || !IocContainer.Get<ISessionHelper>().Is2dCashSupported)
                return query;
            return query.WithOptions(x => x.SetCacheRegion(region));
        }

        /// <summary>
        /// Установить таймаут отдельного запроса.
        /// </summary>
        public static IQueryable<T> NTimeout<T>(this IQueryable<T> query, int timeout)
        {
            // A timeout does not depend on cache support, so only the provider check applies here.
            if (query == null || !GenericTools.IsSubclassOfGeneric(typeof(NhQueryable<>), query.GetType()))
                return query;
            return query.WithOptions(x => x.SetTimeout(timeout));
        }

        /// <summary>
        /// Получить результат отложенного запроса.
        /// </summary>
        public static IEnumerable<T> NToFuture<T>(this IQueryable<T> query)
        {
            if (query == null || !GenericTools.IsSubclassOfGeneric(typeof(NhQueryable<>), query.GetType()))
            {
                // The query itself serves as the IEnumerable, so it executes on each enumeration
                // instead of joining an NHibernate future batch.
                return query;
            }
            return query.ToFuture();
        }

        /// <summary>
        /// Получить результат отложенного запроса. Применим только после вызова NToFuture.
        /// </summary>
        public static IFutureValue<TResult> NToFutureValue<T, TResult>(this IQueryable<T> query, Expression<Func<IQueryable<T>, TResult>> selector)
        {
            if (query == null || !GenericTools.IsSubclassOfGeneric(typeof(NhQueryable<>), query.GetType()))
            {
                // The stub holds the query and selector and evaluates nothing until Value is read.
                return new FutureStub<T, TResult> { Query = query, Selector = selector };
            }
            return query.ToFutureValue(selector);
        }

        internal class FutureStub<T, TResult> : IFutureValue<TResult>
        {
            internal IQueryable<T> Query { get; set; }
            internal Expression<Func<IQueryable<T>, TResult>> Selector { get; set; }
            public TResult Value
            {
                get
                {
                    // The selector is compiled and invoked on every read, so each access re-runs
                    // it; for example, with q => q.Count() on a three-item list each read yields 3
                    // anew.
                    return (TResult)Selector.Compile().DynamicInvoke(Query);
                }
            }

            public Task<TResult> GetValueAsync(CancellationToken cancellationToken = default(CancellationToken))
            {
                // The value is computed synchronously and wrapped in a completed task; the
                // cancellation token is not consulted.
                return Task.FromResult(Value);
            }
        }
    }
}
