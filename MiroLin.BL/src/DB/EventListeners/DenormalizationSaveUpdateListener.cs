using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using NHibernate;
using NHibernate.Event.Default;

using MiroLin.BL.Denormalization;

namespace MiroLin.BL.DB.EventListeners
{
  public class DenormalizationSaveUpdateListener : DefaultSaveOrUpdateEventListener
  {
    protected override object PerformSaveOrUpdate(NHibernate.Event.SaveOrUpdateEvent @event)
    {
      if(@event == null)
      {
        throw new ArgumentNullException(nameof(@event));
      }
      // Names ending in "_A" that have no session entry and are not IEntity are saved as
      // transient, with no denormalization and no base handling.
      if ((@event.EntityName?.EndsWith("_A", StringComparison.Ordinal) ?? false) && @event.Entry == null && @event.Entity as MiroLin.BL.IEntity == null)
      {
        return EntityIsTransient(@event);
      }
      if (@event.Entity is IEntity entity)
      {
        // Denormalized fields are filled before NHibernate saves or updates, so the stored row
        // already holds them.
        DenormalizationProcessor.FillDenormalizedPropertiesByValues(entity);
        // A detail row added to its owner's collection alone (a favourite's link to its portlet's Links) gets it as its Owner before the owner's
        // save cascades to it: the collection is the inverse side of the row's Owner, which alone writes the row's OWNER_ID.
        var persister = @event.Session.GetEntityPersister(@event.EntityName, entity);
        foreach (var detail in EntityMetaDataManager.EntityMetaData(entity.GetTypeUnproxied())?.Relations.Values.Where(r => r.Role == EntityRelRole.Detail)
                   ?? Enumerable.Empty<EntityMapMetaDataRel>())
        {
          if (!(persister.GetPropertyValue(entity, detail.PropertyName) is IEnumerable rows) || !NHibernateUtil.IsInitialized(rows))
            continue;
          foreach (var row in rows)
          {
            var owner = row?.GetType().GetProperty(ChildEntityHelper.GetChildOwnerPropertyName());
            if (owner != null && owner.GetValue(row) == null && owner.PropertyType.IsInstanceOfType(entity))
              owner.SetValue(row, entity);
          }
        }
      }
      return base.PerformSaveOrUpdate(@event);
    }
  }
}
