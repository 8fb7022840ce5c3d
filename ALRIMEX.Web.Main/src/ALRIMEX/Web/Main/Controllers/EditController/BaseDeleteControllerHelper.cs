/*
 * Serves the delete controller by giving it a lazy repository for the entity type. It loads an
 * entity with its extenders by id and deletes it through that repository.
 */
using MiroLin.BL;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;
using MiroLin.BL.WindsorTools;

namespace ALRIMEX.Web.Main.Controllers.EditController
{
    public class BaseDeleteControllerHelper<TEntity, TVMEntity, TId> :
        BaseGridControllerHelper<TVMEntity, TId>, IBaseDeleteControllerHelper<TEntity, TVMEntity, TId>
        where TEntity : class, IEntity<TId>, new()
        where TVMEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
    {
        #region .Initialises & configures.

        private Lazy<IRepository<TEntity, TId>> _repository;

        protected IRepository<TEntity, TId> Repository
        {
            get { return _repository.Value; }
        }

        public BaseDeleteControllerHelper(Lazy<ISessionHelper> sessionHelper,
            Lazy<IMvcSessionStorage> mvcSessionStorage, Lazy<IRepository<TEntity, TId>> repo)
            : base(sessionHelper, mvcSessionStorage)
        {
            _repository = repo;
        }

        /// <summary>
        /// Only drops the repository reference and does not dispose the repository.
        /// </summary>
        public override void Dispose()
        {
            _repository = null;
            base.Dispose();
        }

        #endregion

        #region .Service Methods.

        public virtual bool TryDeleteEntity(EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            // A null wrapper or null entity returns false without touching the repository.
            if ((entityWithExtenders?.Entity) == null)
                return false;

            Repository.Delete(entityWithExtenders);
            return true;
        }

        #endregion

        /// <summary>
        /// Eager loading defaults to none, but the delete controller asks for first-level
        /// relations.
        /// </summary>
        public EntityWithExtenders<TEntity, TId> GetDBEntityWithExtenders(TId id,
            EagerLoadingMode eagerLoading = EagerLoadingMode.None)
        {
            return Repository.GetWithExtenders(id, eagerLoading);
        }
    }
}
