/*
 * Extension methods for LINQ queries that request eager loading of single references, collections
 * and nested paths. Each call resolves ISessionHelper from the container and delegates to it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL.NhibTune;

namespace MiroLin.BL
{
    public static class EagerFetch
    {
        public static IFetchRequest<TOriginating, TRelated> Fetch<TOriginating, TRelated>(
            this IQueryable<TOriginating> query,
            Expression<System.Func<TOriginating, TRelated>> relatedObjectSelector)
        {
            return IocContainer.Get<ISessionHelper>().Fetch(query, relatedObjectSelector);
        }

        public static IFetchRequest<TOriginating, TRelated>
            FetchMany<TOriginating, TRelated>(this IQueryable<TOriginating> query,
                Expression<System.Func<TOriginating, IEnumerable<TRelated>>> relatedObjectSelector)
        {
            return IocContainer.Get<ISessionHelper>().FetchMany(query, relatedObjectSelector);
        }

        /// <summary>
        /// The Then variants extend a fetch request returned by an earlier Fetch or FetchMany call,
        /// so nested paths are written as a chain.
        /// </summary>
        public static IFetchRequest<TQueried, TRelated> ThenFetch<TQueried, TFetch, TRelated>(
            this IFetchRequest<TQueried, TFetch> query, Expression<System.Func<TFetch, TRelated>> relatedObjectSelector)
        {
            return IocContainer.Get<ISessionHelper>().ThenFetch(query, relatedObjectSelector);
        }

        public static IFetchRequest<TQueried, TRelated>
            ThenFetchMany<TQueried, TFetch, TRelated>(this IFetchRequest<TQueried, TFetch> query,
                Expression<System.Func<TFetch, IEnumerable<TRelated>>> relatedObjectSelector)
        {
            return IocContainer.Get<ISessionHelper>().ThenFetchMany(query, relatedObjectSelector);
        }
    }
}
