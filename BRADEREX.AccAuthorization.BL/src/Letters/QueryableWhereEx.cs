using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    /// <summary>
    /// Если передана null-выборка (лямбда для Where), то она будет проигнорирована.
    /// Это очень удобно для "опциональных" параметров в запросах, при которых часть условий выборки может отсутствовать:
    /// var q = repository.Queryable.WhereNull(x => x.Date > fromDate)
    ///                             .WhereNull(x => x.Date < toDate);
    /// Если fromDate или toDate равны null, то они не будут использованы в условии выборки, и, соответственно, будут проигнорированы.
    /// Если обе даты не заданы, то выборка будет "пустой", то есть все эл-ты коллекции попадут в результаты выборки.
    /// </summary>
    internal static class QueryableWhereEx
    {
        /// <summary>
        /// Expression overload keeps the predicate as a tree, so a LINQ provider such as NHibernate
        /// can translate it; a null predicate returns the same query unchanged.
        /// </summary>
        public static IQueryable<T> WhereNull<T>(this IQueryable<T> q, Expression<Func<T, bool>> f)
        {
            return (f == null) ? q : q.Where(f);
        }

        /// <summary>
        /// Delegate overload for in-memory sequences; the filter runs per element during
        /// enumeration, and null means no filter.
        /// </summary>
        public static IEnumerable<T> WhereNull<T>(this IEnumerable<T> q, Func<T, bool> f)
        {
            return (f == null) ? q : q.Where(f);
        }
    }
}
