/*
 * Repository contracts that add querying by filter parameters or a filter id, plus paged
 * projections, in untyped and strongly typed forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL
{
	public interface IRepositoryExtended : MiroLin.BL.IRepository
    {
	    IEnumerable GetByFilter(EntityFilterParameters filter);
	    IEnumerable GetByFilter(long filterId);
	}

	public interface IRepositoryExtended<T, TId> : MiroLin.BL.IRepository<T, TId>, IRepositoryExtended
		where T : class, MiroLin.BL.IEntity<TId> where TId : IEquatable<TId>
		
	{
        /// <summary>
        /// These match the untyped overloads' signatures, so implementers must supply both sets,
        /// one through explicit interface implementation.
        /// </summary>
        IReadOnlyCollection<T> GetByFilter(EntityFilterParameters filter);
        IReadOnlyCollection<T> GetByFilter(long filterId);

        ICollection GetProjection(EntityFilterParameters filter, EntityViewParameters view, int pageNum);
    }
}
