/*
 * Contract for fetching an entity at a given revision, listing an entity's revisions with dates
 * formatted by a caller-supplied pattern, and paging deleted entities.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace MiroLin.Tech.BL.Envers
{
	public interface IAuditHelper
	{
		/// <summary>
		/// Besides the entity, the revision's date and an untyped revision object come back through
		/// out parameters.
		/// </summary>
		MiroLin.BL.EntityWithExtenders<TEntity, TId> GetAuditedEntity<TEntity,TId>( TId id, int revisionId, out DateTime revDateTime, out Object revInfo )
				where TEntity : class, MiroLin.BL.IEntity<TId>, new()
				where TId : IEquatable<TId>;
		IList<RevisionModel> GetRevisionsListForEntity<TEntity,TId>( TId id, string dateTimeFormat )
				where TEntity : class, MiroLin.BL.IEntity<TId>, new()
				where TId : IEquatable<TId>;
		/// <summary>
		/// Skip and take select one page; count is returned separately through out, and propsToLoad
		/// takes property selector expressions.
		/// </summary>
		IReadOnlyList<object[]> GetAuditedEntitiesListOfDeleted<TEntity,TId>( int skip, int take, out int count, params Expression<Func<TEntity, object>>[] propsToLoad )
				where TEntity : class, MiroLin.BL.IEntity<TId>, new()
				where TId : IEquatable<TId>;
	}
}
