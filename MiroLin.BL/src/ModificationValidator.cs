/*
 * Resolves a validation manager for an entity type from the IoC container, unwrapping NHibernate
 * proxy types first and switching off optional validation when the operation context asks for
 * that. It also defines a per-property validation override.
 */
using System;
using NHibernate.Envers;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.BL
{
    public static class EntityValidationManagerHelper
    {
        public static IEntityValidationManager GetEntityValidationManager(Type entityType, Type idType)
        {
            // A proxy type subclasses the mapped entity, so the closed generic interface is built
            // from the base type rather than from the proxy.
            if (entityType.IsNHibProxy())
                entityType = entityType.BaseType;

            IEntityValidationManager entityValidator = (IEntityValidationManager) IocContainer.Get(
                typeof (IEntityValidationManager<,>).MakeGenericType(entityType, idType));

            if (IocContainer.Get<IOprnContext>()
                .IsContextActive(Validation.EntityValidationContext.SkipOptionalValidation))
                entityValidator.SetSkipOptionalValidation(true);

            return entityValidator;
        }

        public static IEntityValidationManager GetEntityValidationManager(Type entityType)
        {
            // The id type is the single generic argument of the IEntity<> interface the type
            // implements; a type that does not implement it gets null instead of a manager.
            var idType = entityType.GetImplementedGenericInterface(typeof (IEntity<>));
            if (idType != null)
                return GetEntityValidationManager(entityType, idType.GetGenericArguments()[0]);
            return null;
        }
    }

    public class ValidationOverride
    {
        public PropertyPathInfo Property { get; set; }
        /// <summary>
        /// A new override starts as Ignore, not as the enum's first member Default.
        /// </summary>
        public ValidationOverrideRuleBehavior ValidationOverrideRule { get; set; } = ValidationOverrideRuleBehavior.Ignore;

        public enum ValidationOverrideRuleBehavior : byte
        {
            Default,
            Ignore,
            Validate,
        }
    }
}
