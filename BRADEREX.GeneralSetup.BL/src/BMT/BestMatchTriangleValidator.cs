/*
 * Rejects an entity when a matching record already exists: the constructor registers a
 * business-logic-only rule that calls CheckExisting, which by default asks the repository resolved
 * from the IoC container.
 */
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.BL.Validation;
using System;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    public abstract class BestMatchTriangleValidator<TEntity, TId, TAccount> : ValidationDefEx<TEntity>
        where TEntity : class, IEntity<TId>, IBMTWithCompany<TAccount>
        where TId : IEquatable<TId>
        where TAccount : EntityVersioned<long>, IEntityExtender
    {
        protected BestMatchTriangleValidator() : base()
        {
            ValidateInstance.ByForBusinessLogicOnly((entity, validationContext) =>
            {
                if (CheckExisting(entity))
                {
                    validationContext.AddInvalid(SR.BestMatchTriangleEntityAlreadyExists);
                    // Returning false after adding the message reports this rule as failed.
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Subclasses can override this to change how a duplicate is detected.
        /// </summary>
        protected virtual bool CheckExisting(TEntity entity)
        {                        
            return IocContainer.Get<IBestMatchTriangleRepository<TEntity, TId, TAccount>>().CheckExisting(entity);
        }
    }
}
