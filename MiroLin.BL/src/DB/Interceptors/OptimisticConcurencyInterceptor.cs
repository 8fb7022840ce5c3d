using System;

using NHibernate;
using NHibernate.Proxy;
using NHibernate.Type;

namespace MiroLin.BL.DB.Interceptors
{
  /// <summary>
  /// Rejects a flush when the version in the loaded state differs from the version now held by the
  /// entity.
  /// </summary>
  class OptimisticConcurencyInterceptor : BaseInterceptorDecorator
  {
    private ISession _session;

    public OptimisticConcurencyInterceptor(IInterceptor innerInterceptor) : base(innerInterceptor)
    { }

    public override void SetSession(ISession session)
    {
      _session = session;
      base.SetSession(session);
    }

    /// <summary>
    /// A record at version 0 is new by its key, as without a version: a reference given by its key alone (a card's lookup,
    /// an OData client's) is the stored record of a generated key, and of an assigned key the database holds.
    /// </summary>
    public override bool? IsTransient(object entity)
    {
      if (!(entity is IEntityVersioned versioned) || versioned.Ver != 0)
        return base.IsTransient(entity);
      var session = IocContainer.Get<ISessionHelper>().GetSessionImplementation();
      var persister = session.GetEntityPersister(null, entity);
      var id = persister.GetIdentifier(entity);
      return id == null || (persister.EntityMetamodel.IdentifierProperty.UnsavedValue.IsUnsaved(id) ?? session.PersistenceContext.GetDatabaseSnapshot(id, persister) == null);
    }

    public override bool OnFlushDirty(object entity, object id, object[] currentState, object[] previousState,
    string[] propertyNames, IType[] types)
    {
      EntityMapMetaData metadata;

      EntityMetaDataManager.InstByTp.TryGetValue(entity.GetType(), out metadata);

      // Proxies, unversioned maps and types without metadata are skipped; the metadata lookup uses
      // the exact runtime type.
      if (previousState != null && metadata != null && !(entity is INHibernateProxy) && metadata.NhibMap.IsVersioned)
      {
        // IndexOf gives -1 if the version property is not in the list, and previousState[-1] would
        // then throw.
        int index = Array.IndexOf(propertyNames, metadata.NhibMap.Version.Name);
        if (previousState[index] != null)
        {
          var prevVersion = metadata.NhibMap.Version.GetGetter(entity.GetType()).Get(entity);

          if (!previousState[index].Equals(prevVersion))
          {
            // Raised before the UPDATE is sent, so a version changed on the object itself fails
            // here instead of in the database.
            throw new StaleObjectStateException(metadata.NhibMap.EntityName, id);
          }
        }
      }
      return base.OnFlushDirty(entity, id, currentState, previousState, propertyNames, types);
    }
  }
}
