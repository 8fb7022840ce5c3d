using System;
using NHibernate;

using MiroLin.BL;

namespace MiroLin.BL.DB.Interceptors
{
    /// <summary>
    /// Decorator that, before a dirty flush is passed inward, lets a partially audited entity
    /// record whether only its audit-excluded properties changed.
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
            return base.OnFlushDirty(entity, id, currentState, previousState, propertyNames, types);
        }
    }
}
