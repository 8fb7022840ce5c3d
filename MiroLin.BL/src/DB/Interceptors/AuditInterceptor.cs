using System;
using NHibernate;

using MiroLin.BL;

namespace MiroLin.BL.DB.Interceptors
{
    /// <summary>
    /// Decorator that, before a dirty flush is passed inward, lets a partially audited entity
    /// record whether only its audit-excluded properties changed; and stamps the creation and modification times.
    /// </summary>
    internal class AuditInterceptor : BaseInterceptorDecorator
    {
        public AuditInterceptor(IInterceptor innerInterceptor) : base(innerInterceptor)
        { }

        public override Boolean OnFlushDirty(Object entity, Object id, Object[] currentState, Object[] previousState,
            String[] propertyNames, NHibernate.Type.IType[] types)
        {
            IPartiallyAuditedEntity propsEntity = entity as IPartiallyAuditedEntity;
            if (propsEntity != null)
            {
                var entityWithPropsType = propsEntity.GetTypeUnproxied();
                // Only types registered with excluded properties are checked; other partially
                // audited entities go straight to the inner interceptor.
                if (MappingConvention._typesPropertiesToExcludeFromAudit.ContainsKey(entityWithPropsType))
                {
                    propsEntity.SetOnlyAuditExcludedPropertiesDirty(currentState, previousState, propertyNames);
                }
            }
            return base.OnFlushDirty(entity, id, currentState, previousState, propertyNames, types) | Stamp(entity, currentState, previousState ?? currentState, propertyNames);
        }

        public override bool OnSave(object entity, object id, object[] state, string[] propertyNames, NHibernate.Type.IType[] types) =>
            base.OnSave(entity, id, state, propertyNames, types) | Stamp(entity, state, null, propertyNames);

        /// <summary>Creation time on insert (then the stored one), modification time on insert and update, in UTC: what was posted for them is not kept.</summary>
        private static bool Stamp(object entity, object[] state, object[] loadedState, string[] propertyNames)
        {
            if (!(entity is Envers.IModificationTimeStamps))
                return false;
            var (now, creation, modification) = (Localization.DateTimeHelper.UtcNow, Array.IndexOf(propertyNames, "CreationDateTime"), Array.IndexOf(propertyNames, "ModificationDateTime"));
            if (creation >= 0)
                state[creation] = loadedState?[creation] ?? now;
            if (modification >= 0)
                state[modification] = now;
            return true;
        }
    }
}
