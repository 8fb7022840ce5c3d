/*
 * Hooks NHibernate's save-or-update event to fill the denormalized properties of IEntity instances
 * before the default handling saves them.
 */
using System;
using System.Diagnostics.CodeAnalysis;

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
      // Handled as transient at once, skipping denormalization and the default path, when the
      // entity name ends in "_A", the entity has no session entry and it is not an IEntity.
      if ((@event.EntityName?.EndsWith("_A", StringComparison.Ordinal) ?? false) && @event.Entry == null && @event.Entity as MiroLin.BL.IEntity == null)
      {
        return EntityIsTransient(@event);
      }
      if (@event.Entity is IEntity entity)
      {
        DenormalizationProcessor.FillDenormalizedPropertiesByValues(entity);
      }
      return base.PerformSaveOrUpdate(@event);
    }
  }
}
