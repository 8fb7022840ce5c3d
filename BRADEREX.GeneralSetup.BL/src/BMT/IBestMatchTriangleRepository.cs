/*
 * Declares a repository for entities tied to a company, an account, a bank and a branch. It adds a
 * check for whether an entity already exists and a lookup by company account.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    public interface IBestMatchTriangleRepository<TEntity, TId, TAccount> : IRepositoryExtended<TEntity, TId>
		where TEntity : class, IEntity<TId>, IBMTWithCompany<TAccount>
		where TId : IEquatable<TId>
        where TAccount : EntityVersioned<long>, IEntityExtender
    {
				bool CheckExisting(TEntity entity);
				TEntity GetByAccount(AccountBaseCompany account);
    }
}
