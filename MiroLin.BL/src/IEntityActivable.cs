/*
 * Activation contracts: an activable entity reports whether it can be activated or deactivated,
 * returning messages through an out list, and an activator performs either change from a model and
 * loads the entity it refers to.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.BL
{
    public interface IEntityActivable : IEntityActivableModel
    {
        bool CanDeactivate(out IList<string> reasonMessages);

        bool CanActivate(out IList<string> reasonMessages);
    }

    public interface IEntityActivatorDeactivator
    {
        bool Activate(IEntityActivableModel model);

        bool Deactivate(IEntityActivableModel model);

        IEntity GetEntityFromDB(IEntityActivableModel model);
    }

    /// <summary>
    /// Typed variant binding the model, entity and id types together.
    /// </summary>
    public interface IEntityActivatorDeactivator<TDeactivationModel, TEntity, TId> : IEntityActivatorDeactivator
        where TDeactivationModel : BaseDeativationModel<TEntity, TId>
        where TEntity : Entity<TId>, IEntityActivable
        where TId : IEquatable<TId>
    {
        bool Activate(TDeactivationModel model);

        bool Deactivate(TDeactivationModel model);

        TEntity GetEntityFromDB(TDeactivationModel model);
    }
}
