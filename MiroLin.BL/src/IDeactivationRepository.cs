using System;

namespace MiroLin.BL
{
    /// <summary>
    /// Repository that can activate and deactivate records. Both methods work on an entity already
    /// open in the current session, so NHibernate tracks the change.
    /// </summary>
    public interface IDeactivationRepository<TDeactivationModel, TEntity, TId>
    : IRepository<TEntity, TId> 
        where TDeactivationModel : BaseDeativationModel<TEntity, TId>
        where TEntity : Entity<TId>, IEntityActivable
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Деактивировать объект
        /// </summary>
        /// <param name="model">Входная модель необходимая для деактивации</param>
        /// <param name="entity">Карточка объекта открытая в текушей сессии для обеспечения работы Hibernate</param>
        bool Deactivate(TDeactivationModel model, TEntity entity);

        /// <summary>
        /// Активировать объект
        /// </summary>
        /// <param name="model">Входная модель необходимая для деактивации</param>
        /// <param name="entity">Карточка объекта открытая в текушей сессии для обеспечения работы Hibernate</param>
        bool Activate(TDeactivationModel model, TEntity entity);
    }
}
