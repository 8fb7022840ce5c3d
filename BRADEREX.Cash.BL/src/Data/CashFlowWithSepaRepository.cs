/*
 * Answers select-by-entity requests for the secured CashFlowWithSepa repository. A single entity
 * goes through dynamic binding to a GetBySingleEntity overload picked by its runtime type, and a
 * sequence goes through a type test to a GetByEntities overload. Entities that already are
 * CashFlowWithSepa come back unchanged; any other type raises ArgumentException.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowWithSepaRepository : RepositorySecured<CashFlowWithSepa, long>, ICashFlowWithSepaRepository
    {
        #region Methods

        #region GetByEntity

        /// <summary>
        /// A single entity is dispatched at runtime to a GetBySingleEntity overload matching its
        /// concrete type.
        /// </summary>
        public IEnumerable<CashFlowWithSepa> GetByEntity<TEntity>(TEntity entity)
            where TEntity : ISelectByEntity
        {
            // Starts from the repository's full Queryable.
            return GetByEntity<TEntity>(entity, Queryable);
        }

        public IEnumerable<CashFlowWithSepa> GetByEntities<TEntity>(IEnumerable<TEntity> entities)
            where TEntity : ISelectByEntity
        {
            return GetByEntities(entities, Queryable);
        }

        #region Filter by Multiple

        private IEnumerable<CashFlowWithSepa> GetByEntities<TEntity>(IEnumerable<TEntity> entities, Expression<System.Func<CashFlowWithSepa, bool>> predicate)
        {
            return GetByEntities(entities, Queryable.Where(predicate));
        }

        private IEnumerable<CashFlowWithSepa> GetByEntities<TEntity>(IEnumerable<TEntity> entities, IQueryable<CashFlowWithSepa> queryable)
        {
            // A null or empty input returns an empty sequence before dispatch, so an empty
            // list never reaches the throwing overload.
            if (entities.IsNullOrEmpty())
                return Enumerable.Empty<CashFlowWithSepa>();
            // Through IEnumerable covariance, a sequence of a type derived from CashFlowWithSepa
            // also passes this test.
            var sepaInfos = entities as IEnumerable<CashFlowWithSepa>;
            // The object cast is needed: passing entities with its own static type would bind back
            // to this generic method and recurse.
            return sepaInfos != null ? GetByEntities(sepaInfos, queryable) : GetByEntities((object) entities, queryable);
        }

        // ReSharper disable once UnusedMember.Local
        private IEnumerable<CashFlowWithSepa> GetByEntities(IEnumerable<CashFlowWithSepa> sepaInfos, IQueryable<CashFlowWithSepa> _)
        {
            // The given sequence is returned as is, with no query run.
            return sepaInfos;
        }

        // ReSharper disable once UnusedMember.Local
        private IEnumerable<CashFlowWithSepa> GetByEntities(object _, IQueryable<CashFlowWithSepa> __)
        {
            // Reached for a sequence whose elements are not CashFlowWithSepa, such as a list of
            // another ISelectByEntity type.
            throw new System.ArgumentException("Current entity is not supported");
        }

        #endregion

        #region Filter by Single

        // ReSharper disable once UnusedMember.Local
        private IEnumerable<CashFlowWithSepa> GetBySingleEntity(CashFlowWithSepa sepaInfo, IQueryable<CashFlowWithSepa> _)
        {
            // Wraps the entity in a one-item list.
            return new List<CashFlowWithSepa>(1) {sepaInfo};
        }

        // ReSharper disable once UnusedMember.Local
        private IEnumerable<CashFlowWithSepa> GetBySingleEntity(object _, IQueryable<CashFlowWithSepa> __)
        {
            // Catches every runtime type other than CashFlowWithSepa, since binding prefers the
            // more specific overload above.
            throw new System.ArgumentException("Current entity is not supported");
        }

        private IEnumerable<CashFlowWithSepa> GetByEntity<TEntity>(TEntity entity, IQueryable<CashFlowWithSepa> queryable)
        {
            // The dynamic cast defers the overload choice to runtime, so the concrete type rather
            // than TEntity selects the target.
            return GetBySingleEntity((dynamic) entity, queryable);
        }

        #endregion

        #endregion

        #endregion
    }
}
