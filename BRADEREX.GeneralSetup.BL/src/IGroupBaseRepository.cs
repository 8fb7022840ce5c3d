using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Defines a repository that work with groups
    /// </summary>
    public interface IGroupBaseRepository<TEntityGroup, TEntity, TId> : IRepositoryExtended<TEntityGroup, TId>
                where TEntityGroup : GroupBase<TEntity, TId>
                where TEntity : EntityVersioned<TId>
                where TId : IEquatable<TId>
    {
        /// <summary>
        /// Gets group identificators from accounts
        /// </summary>
        /// <param name="accsIds">List of identificators of accounts from which get groups</param>
        /// <returns>Ids</returns>
        IEnumerable<TId> GetGroupIdsFromAccountsIds( IEnumerable<long> accsIds);
    }
}
