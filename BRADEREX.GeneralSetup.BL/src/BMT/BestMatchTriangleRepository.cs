/*
 * Finds the records for an account and checks a record for duplicates, where each record may point
 * at an account, company, bank branch or bank. All matching rules live in
 * BestMatchTriangleRepositoryHelper, which takes the account type as its type argument. The public
 * CheckExisting and GetByAccount pass the repository's Queryable to protected virtual overloads,
 * so a subclass changes matching by overriding the overloads that take a query. CheckExisting
 * wraps the query in NCacheable first, while GetByAccount passes Queryable as it is.
 */
namespace BRADEREX.GeneralSetup.BL.BMT
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using global::BRADEREX.GeneralSetup.BL.Intercompany;
    using MiroLin.BL;
    using MiroLin.Tech.BL.Security;
    using MiroLin.Tools;

using MiroLin.Tech.BL;
    public abstract class BestMatchTriangleRepository<TEntity, TId, TAccount> : RepositorySecured<TEntity, TId>, IBestMatchTriangleRepository<TEntity, TId, TAccount>
        where TEntity : class, IEntity<TId>, IBMTWithCompany<TAccount>, new()
        where TId : System.IEquatable<TId>
        where TAccount : EntityVersioned<long>, IEntityExtender
    {
        /// <summary>
        /// True when another record with a different Id has the same account, or the same company,
        /// branch and bank combination; the entity itself never counts.
        /// </summary>
        public bool CheckExisting(TEntity entity)
        {
            return this.CheckExisting(entity, this.Queryable.NCacheable());
        }

        /// <summary>
        /// Returns the single most specific record for the account, or null when no tier matches.
        /// </summary>
        public TEntity GetByAccount(AccountBaseCompany account)
        {
            return this.GetByAccount(account, this.Queryable);
        }

        protected virtual bool CheckExisting(TEntity entity, IQueryable<TEntity> query)
        {
            return BestMatchTriangleRepositoryHelper<TAccount>.CheckExistingBMTWithCompany<TEntity, TId>(
                entity,
                query);
        }

        protected virtual TEntity GetByAccount(AccountBaseCompany account, IQueryable<TEntity> query)
        {
            return BestMatchTriangleRepositoryHelper<TAccount>.GetByAccountBMTWithCompany(
                query,
                account);
        }

        protected virtual IReadOnlyCollection<TEntity> GetAllByAccount(AccountBaseCompany account, IQueryable<TEntity> query)
        {
            return BestMatchTriangleRepositoryHelper<TAccount>.GetAllByAccountBMTWithCompany(
                query,
                account);
        }
    }
}
