/*
 * Typed conversion; constraints tie the model to an activable entity with an equatable id.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Web.ViewModels
{
    public interface IDeativationViewModel2DeactivationBlModel<TBlModel, TEntity, TId> :
        IDeativationViewModel2DeactivationBlModel
        where TBlModel : BaseDeativationModel<TEntity, TId>
        where TEntity : Entity<TId>, IEntityActivableModel
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// new hides the untyped Convert2BlModel, so calls through this interface return TBlModel.
        /// </summary>
        new TBlModel Convert2BlModel();
    }
}
