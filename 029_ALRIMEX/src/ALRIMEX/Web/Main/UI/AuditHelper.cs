using System;
using System.Collections.Generic;
using System.Web;
using MiroLin.BL;
using MiroLin.Tech.BL.Envers;

namespace ALRIMEX.Web.Main.UI {
	/// <summary>
	/// Non-generic entry point that forwards each call to the generic AuditHelper&lt;TEntity,
	/// TId&gt;.
	/// </summary>
	public class AuditHelper : IAuditHelper
	{
        public EntityWithExtenders<TEntity, TId> GetAuditedEntity<TEntity, TId>(TId id, int revisionId, out DateTime revDateTime, out object revInfo)
            where TEntity : class, IEntity<TId>, new()
            where TId : IEquatable<TId> 
        {
            // revDateTime and revInfo describe the requested revision.
            return AuditHelper<TEntity, TId>.GetAuditedEntity(id, revisionId, out revDateTime, out revInfo);
        }

        public IList<RevisionModel> GetRevisionsListForEntity<TEntity, TId>(TId id, string dateTimeFormat)
           where TEntity : class, IEntity<TId>, new()
           where TId : IEquatable<TId>
        {
            // Passes skip 0 and take int.MaxValue so every revision of the entity comes back in
            // one list; the total count output is discarded because the full list already holds
            // it.
            return AuditHelper<TEntity, TId>.GetRevisionsListForEntity(id, 0, int.MaxValue, dateTimeFormat, out var _);
        }

        public System.Collections.Generic.IReadOnlyList<object[]> GetAuditedEntitiesListOfDeleted<TEntity, TId>(int skip, int take, out int count, params System.Linq.Expressions.Expression<Func<TEntity, object>>[] propsToLoad)
                   where TEntity : class, IEntity<TId>, new()
                   where TId: IEquatable<TId>
        {
            return AuditHelper<TEntity, TId>.GetAuditedEntitiesListOfDeleted(skip, take, out count, propsToLoad);
        }
    }
}
