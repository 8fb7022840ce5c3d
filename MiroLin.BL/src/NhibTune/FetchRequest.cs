/*
 * Wraps an NHibernate fetch request in the project's IFetchRequest type and passes enumeration and
 * the IQueryable members straight through. Provider and Expression are NHibernate's own, so
 * further LINQ operators applied to the wrapper still build on the NHibernate query.
 * NhFetchRequest keeps the wrapped request reachable.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Linq;

namespace MiroLin.BL.NhibTune
{
    /// <summary>
    /// Запрос fetch
    /// </summary>
    /// <typeparam name="TQueried">Тип сущности</typeparam>
    /// <typeparam name="TFetch">Подгружаемый тип</typeparam>
    public class FetchRequest<TQueried, TFetch>: IFetchRequest<TQueried, TFetch>
    {
        public INhFetchRequest<TQueried, TFetch> NhFetchRequest { get; }

        public FetchRequest(INhFetchRequest<TQueried, TFetch> nhFetchRequest)
        {
            NhFetchRequest = nhFetchRequest;
        }

        public IEnumerator<TQueried> GetEnumerator()
        {
            return NhFetchRequest.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return NhFetchRequest.GetEnumerator();
        }

        public System.Type ElementType => NhFetchRequest.ElementType;

        public Expression Expression => NhFetchRequest.Expression;

        public IQueryProvider Provider => NhFetchRequest.Provider;
    }
}
