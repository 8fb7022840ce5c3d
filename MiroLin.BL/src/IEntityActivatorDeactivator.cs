/*
 * Generic activation and deactivation of entities, plus a validator for active flags and close
 * dates. Each operation loads the entity by the model's id inside a session transaction and checks
 * CanActivate or CanDeactivate. It then sets Active and CloseDate and lets an optional
 * deactivation repository refuse the change. The entity is updated only when every step succeeded,
 * and the untyped overloads cast the model and delegate.
 */
using MiroLin.BL.Validation;
using System;

namespace MiroLin.BL
{
    public class BaseEntityActivatorDeactivator<TDeactivationModel, TEntity, TId> : IEntityActivatorDeactivator<TDeactivationModel, TEntity, TId> where TDeactivationModel : BaseDeativationModel<TEntity, TId> where TEntity : Entity<TId>, IEntityActivable where TId : IEquatable<TId>
    {
        /// <summary>
        /// Resolved from the container on every access, not stored.
        /// </summary>
        protected IRepository<TEntity, TId> Repo => IocContainer.Get<IRepository<TEntity, TId>>();
        /// <summary>
        /// Null when the resolved repository does not implement IDeactivationRepository, in which
        /// case the extra step is skipped.
        /// </summary>
        protected IDeactivationRepository<TDeactivationModel, TEntity, TId> DeactivationRepo => Repo as IDeactivationRepository<TDeactivationModel, TEntity, TId>;

        public IEntity GetEntityFromDB(IEntityActivableModel model)
        {
            // Throws InvalidCastException when the model is not a TDeactivationModel.
            return GetEntityFromDB((TDeactivationModel)model);
        }

        public TEntity GetEntityFromDB(TDeactivationModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            return Repo.Get(model.Id);
        }

        public bool Activate(IEntityActivableModel model)
        {
            return Activate((TDeactivationModel)model);
        }

        /// <inheritdoc />
        public bool Activate(TDeactivationModel model)
        {
            var ses = IocContainer.Get<ISessionHelper>();
            var result = false;
            ses.DoInTransaction(() =>
            {
                var tEnt = Repo.Get(model.Id);
                // A refused activation returns false without changing the entity.
                if (!tEnt.CanActivate(out var values))
                {
                    result = false;
                    return;
                }
                // The previous values are kept so that a refusal by the repository can restore the
                // loaded entity before false is returned.
                var previousActive = tEnt.Active;
                var previousCloseDate = tEnt.CloseDate;
                tEnt.Active = true;
                tEnt.CloseDate = null;

                result = true;
                if (DeactivationRepo != null)
                {
                    // A false result here restores the old values and skips Update.
                    result = DeactivationRepo.Activate(model, tEnt);
                }
                //if activation fails - there'll be no UPDATE execue, therefore it's not worth checking it even
                if (!result)
                {
                    tEnt.Active = previousActive;
                    tEnt.CloseDate = previousCloseDate;
                    return;
                }
                Repo.Update(tEnt);
            });

            return result;
        }

        public bool Deactivate(IEntityActivableModel model)
        {
            return Deactivate((TDeactivationModel)model);
        }

        /// <inheritdoc />
        public bool Deactivate(TDeactivationModel model)
        {
            var ses = IocContainer.Get<ISessionHelper>();
            var result = false;
            ses.DoInTransaction(() =>
            {
                var tEnt = Repo.Get(model.Id);
                if (!tEnt.CanDeactivate(out var values))
                {
                    result = false;
                    return;
                }
                var previousActive = tEnt.Active;
                var previousCloseDate = tEnt.CloseDate;
                tEnt.Active = false;
                // Unlike Activate, the close date is taken from the model. ActivationValidator
                // rejects an inactive IEntityActivableModel whose close date is null.
                tEnt.CloseDate = model.CloseDate;

                result = true;
                if (DeactivationRepo != null)
                {
                    result = DeactivationRepo.Deactivate(model, tEnt);
                }
                //if activation fails - there'll be no UPDATE execue, therefore it's not worth checking it even
                if (!result)
                {
                    tEnt.Active = previousActive;
                    tEnt.CloseDate = previousCloseDate;
                    return;
                }
                Repo.Update(tEnt);
            });

            return result;
        }
    }

    public class ActivationValidator : ValidationDefEx<IEntityActivableModel>
    {
        public ActivationValidator()
        {
            ValidateInstance.By((activable, validationContext) =>
            {
                bool result = true;
                // Active and CloseDate must disagree: an active object needs a null close date and
                // an inactive one a set date. For example, Active false with CloseDate null fails
                // with InvalidEmptyCloseDate.
                if (activable.Active) // actived *now*
                    if (activable.CloseDate != null)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.InvalidNotEmptyCloseDate, nameof(IEntityActivableModel.CloseDate));
                    }

                if (!activable.Active) // deactivate *now*
                    if (activable.CloseDate == null)
                    {
                        result = false;
                        validationContext.AddInvalid(SR.InvalidEmptyCloseDate, nameof(IEntityActivableModel.CloseDate));
                    }
                return result;
            });
        }
    }
}
