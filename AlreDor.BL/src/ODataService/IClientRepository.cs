/*
 * Contract for fetching, updating and querying entities keyed by TId through one repository
 * abstraction.
 */
using AlreDor.BL.BraderexEntitiesProxies;
using System.Linq;

namespace AlreDor.BL.ODataService
{
    public interface IClientRepository<T, TId> where T : IBRMEntity<TId>
    {
        T Get(TId id, bool loadRelations = false);

        void Update(T entity);

        IQueryable<T> Queryable { get; }
    }
}
