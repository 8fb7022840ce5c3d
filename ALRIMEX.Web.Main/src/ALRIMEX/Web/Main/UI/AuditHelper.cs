/*
 * Reads the audit history of entities: single revisions, revision lists and deleted records. The
 * generic instance methods only forward to a static generic helper typed by entity and id. The
 * non-generic method builds its own query on the session's audit reader, counting every deleted
 * revision before fetching one page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using NHibernate.Envers;
using NHibernate.Envers.Query;
using MiroLin.BL;
using MiroLin.Tech.BL.Envers;

namespace ALRIMEX.Web.Main.UI {
	public class AuditHelper : IAuditHelper
	{
        public EntityWithExtenders<TEntity, TId> GetAuditedEntity<TEntity, TId>(TId id, int revisionId, out DateTime revDateTime, out object revInfo)
            where TEntity : class, IEntity<TId>, new()
            where TId : IEquatable<TId> 
        {
            return AuditHelper<TEntity, TId>.GetAuditedEntity(id, revisionId, out revDateTime, out revInfo);
        }

        public IList<RevisionModel> GetRevisionsListForEntity<TEntity, TId>(TId id, string dateTimeFormat)
           where TEntity : class, IEntity<TId>, new()
           where TId : IEquatable<TId>
        {
            // Skip 0 and take int.MaxValue return all revisions in one list; the total count is
            // discarded.
            return AuditHelper<TEntity, TId>.GetRevisionsListForEntity(id, 0, int.MaxValue, dateTimeFormat, out var _);
        }

        /// <summary>The entities of the type as they were when deleted, the latest deletion first; count: all of them.</summary>
        public static IReadOnlyList<object> GetAuditedDeletedEntities(Type entityType, int skip, int take, out int count)
        {
            // Assigned first so the out value is zero on the early return.
            count = 0;
            // An entity the mapping doesn't audit has no deleted revisions.
            if (!MappingConvention.IsEntityAudited(entityType))
                return new object[0];
            // A new query is built per call, so the count and page queries stay separate; its
            // flags select entities only, including deleted ones.
            IAuditQuery Deleted() => IocContainer.Get<ISessionHelper>().AuditReader().CreateQuery()
                .ForRevisionsOfEntity(entityType, true, true)
                .Add(AuditEntity.RevisionType().Eq(RevisionType.Deleted));
            // Loads every deleted row and counts it in memory.
            count = Deleted().GetResultList().Count;
            return Deleted().AddOrder(AuditEntity.RevisionNumber().Desc()).SetFirstResult(skip).SetMaxResults(take)
                .GetResultList().Cast<object>().ToList();
        }

        public System.Collections.Generic.IReadOnlyList<object[]> GetAuditedEntitiesListOfDeleted<TEntity, TId>(int skip, int take, out int count, params System.Linq.Expressions.Expression<Func<TEntity, object>>[] propsToLoad)
                   where TEntity : class, IEntity<TId>, new()
                   where TId: IEquatable<TId>
        {
            return AuditHelper<TEntity, TId>.GetAuditedEntitiesListOfDeleted(skip, take, out count, propsToLoad);
        }
    }
}
