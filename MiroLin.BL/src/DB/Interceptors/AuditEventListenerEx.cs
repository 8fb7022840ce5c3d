/*
 * Extends the Envers audit listener for partially audited entities. An update whose only dirty
 * properties are excluded from audit writes no audit entry. At insert, when the entity asks for
 * it, byte-array values in the event state are nulled before the base listener audits it.
 */
using System;

using NHibernate.Envers.Event;
using NHibernate.Event;

namespace MiroLin.BL.DB.Interceptors
{
    class AuditEventListenerEx : AuditEventListener
    {
      public override void OnPostUpdate(PostUpdateEvent evt)
      {
        var entityPartiallyAudited = evt.Entity as IPartiallyAuditedEntity;
        if (entityPartiallyAudited != null && entityPartiallyAudited.IsOnlyAuditExcludedPropertiesDirty())
        {
          return;
        }

        base.OnPostUpdate(evt);
      }

      public override void OnPostInsert(PostInsertEvent evt)
      {
        var entityPartiallyAudited = evt.Entity as IPartiallyAuditedEntity;
        if (entityPartiallyAudited != null && entityPartiallyAudited.IsAuditFSTOREContentExcludedAtCreation())
        {
          for (int i = 0; i < evt.State.Length; i++)
          {
            // Every byte array in the state is cleared, whatever property it belongs to.
            if (evt.State[i] is Byte[])
            {
              evt.State[i] = null;
            }
          }
        }

        base.OnPostInsert(evt);
      }
    }
}
