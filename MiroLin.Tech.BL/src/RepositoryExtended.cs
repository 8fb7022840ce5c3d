using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Filtering;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL
{
    /// <summary>Repository that also reads by saved filters.</summary>
    public class RepositoryExtended<T, TId> : Repository<T, TId>, IRepositoryExtended<T, TId>
        where T : class, IEntity<TId>, new() where TId : IEquatable<TId>
    {
        /// <summary>The entities the saved filter's conditions select (through the HQL data loader), all of them without a filter.</summary>
        public virtual IReadOnlyCollection<T> GetByFilter(EntityFilterParameters filter)
        {
            if (filter == null || filter.Filters.Count == 0)
                return Queryable.ToList();
            var ids = IocContainer.Get<IFilterHqlDataLoader>().WithMaster(typeof(T))
                .Column(new ColumnParameter(PropertyPathInfo.New<T, TId>(e => e.Id)))
                .FilterBy(filter.GetFilterParameters()).List().Cast<object>()
                .Select(r => (TId)(r is object[] row ? row[0] : r)).ToList();
            return ids.Count == 0 ? new List<T>() : Queryable.Where(e => ids.Contains(e.Id)).ToList();
        }

        public virtual IReadOnlyCollection<T> GetByFilter(long filterId)
        {
            return GetByFilter(IocContainer.Get<IRepository<EntityFilterParameters, long>>().Get(filterId, EagerLoadingMode.None));
        }

        public virtual ICollection GetProjection(EntityFilterParameters filter, EntityViewParameters view, int pageNum)
        {
            var res = GetByFilter(filter);
            var size = view?.PageSize ?? 0;
            return (size > 0 && !(view?.PagingDisabled ?? false) ? res.Skip(pageNum * size).Take(size) : res).ToList();
        }

        IEnumerable IRepositoryExtended.GetByFilter(EntityFilterParameters filter) => GetByFilter(filter);
        IEnumerable IRepositoryExtended.GetByFilter(long filterId) => GetByFilter(filterId);

        /// <summary>The reviews (XEye tickets) of changed entities.</summary>
        protected XEye.IXEyeTicketRepository XEyeRepo => IocContainer.Get<XEye.IXEyeTicketRepository>();

        /// <summary>Whether a change of the entity starts a review (an XEye policy condition matches it).</summary>
        protected virtual bool IsXEyeActivationNeeded(MiroLin.BL.XEye.IEntityWithXEye entity) =>
            IocContainer.Get<XEye.IXEyeTicketRepository>().IsXEyeActivationNeedDetected(entity);

        /// <summary>A saved entity whose change the rights check found under a four-eyes policy gets its ticket (its approvers are notified).</summary>
        protected override void AfterSaveEntityToDb(T entity, bool isNew, bool isPrevStateDeclineCreation)
        {
            base.AfterSaveEntityToDb(entity, isNew, isPrevStateDeclineCreation);
            if (entity is MiroLin.BL.XEye.IEntityWithXEye entityWithXEye && IsXEyeActivationNeeded(entityWithXEye))
                XEyeRepo.ActivateDetected(entityWithXEye, null, isPrevStateDeclineCreation);
        }

        /// <summary>Called once a shadow copy of the entity's stored state is made (for a review of its change).</summary>
        protected virtual void AfterShadowCopyCreate(T oldState, T shadowCopy)
        {
        }
    }

    /// <summary>Repository whose reads and writes need the rights of the entity's rights container.</summary>
    public class RepositorySecured<T, TId> : RepositoryExtended<T, TId>
        where T : class, IEntity<TId>, new() where TId : IEquatable<TId>
    {
        private IFunctionalRightProcessor _frp;
        protected IFunctionalRightProcessor FunctionalRightProcessor => _frp ?? (_frp = IocContainer.Get<IFunctionalRightProcessor>());

        /// <summary>Throws NoFunctionalRightException unless the right is granted on the entity.</summary>
        protected virtual void Demand(Type right, object entity = null)
        {
            var cnt = GetFunctionalRightsContainer(entity as T);
            if (cnt != null && !FunctionalRightProcessor.IsRightGranted(cnt.GetType(), right, entity).Granted)
                throw new NoFunctionalRightException(SR.FR_FailedMessage);
        }

        /// <summary>The rights container checked for this entity type (the one declared for T unless overridden).</summary>
        public virtual FunctionalRightsContainer GetFunctionalRightsContainer() => FunctionalRightsContainer.GetFunctionalRightsContainerForEntity(typeof(T));

        /// <summary>The rights container checked when the entity is changed.</summary>
        protected virtual FunctionalRightsContainer GetFunctionalRightsContainer(T entity2BeChanged) => GetFunctionalRightsContainer();

        protected override T SaveOrUpdateImpl(T entity)
        {
            Demand(entity.IsTransient() ? typeof(CreateRight) : typeof(UpdateRight), entity);
            return base.SaveOrUpdateImpl(entity);
        }
    }
}
