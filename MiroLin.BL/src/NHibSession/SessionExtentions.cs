/*
 * Looks up NHibernate entity persisters for entity instances or types, and finds an entity already
 * loaded in a session by its identifier. Only a null session throws; a null entity or type returns
 * null, and so does a lookup that finds nothing.
 */
using System;
using System.Linq;
using NHibernate.Engine;
using NHibernate.Persister.Entity;
using NHibernate.Proxy;
using NHibernate.Type;
using NHibernate.Tuple.Entity;
using NHibernate;
using MiroLin.BL.NhibTune;

namespace MiroLin.BL.NHibSession
{
    public static class SessionExtentions
    {
        public static IEntityPersister GetEntityPersister(this ISessionImplementor sessionImpl, IEntity entity)
        {
            if (sessionImpl == null)
            {
                throw new ArgumentNullException("sessionImpl");
            }
            if (entity == null)
            {
                return null;
            }
            var factory = sessionImpl.Factory;
            var entityType = entity.GetType();
            // For a proxy, the lookup uses the mapped class rather than the generated proxy type.
            if (entityType.IsNHibProxy())
            {
                entityType = entity.GetNHibUnProxyType();
            }
            var persisterEarly = new NHibernate.Hql.Util.SessionFactoryHelper(factory).FindEntityPersisterUsingImports(entityType.AssemblyQualifiedName);//may get when mock is used
            if (persisterEarly != null)
            {
                return persisterEarly;
            }
            // Otherwise the entity name recorded in the persistence context is preferred, falling
            // back to the type's full name when the entity is not in this session.
            var entrEntry = sessionImpl.PersistenceContext.GetEntry(entity);
            var entityName = entrEntry is null ? entityType.FullName : entrEntry.EntityName;
            var persister = factory.TryGetEntityPersister(entityName);

            return persister;
        }

        public static IEntityPersister GetEntityPersister(this ISessionImplementor sessionImpl, Type entityType)
        {
            if (sessionImpl == null)
            {
                throw new ArgumentNullException("sessionImpl");
            }
            if (entityType == null)
            {
                return null;
            }
            var factory = sessionImpl.Factory;

            // Only the full name is tried, so a type mapped under a different entity name yields
            // null.
            string entityName = entityType.FullName;
            var persister = factory.TryGetEntityPersister(entityName);

            return persister;
        }

        public static object TryGetPersistedEntityById(this ISessionHelper session, object id)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            // Scans loaded entities of every type and returns the first whose identifier equals
            // id. Boxed Equals is type-strict, so an int 5 does not match a long 5. No match gives
            // null.
            return session.GetSessionImplementation().PersistenceContext.EntitiesByKey.FirstOrDefault(e => e.Key.Identifier.Equals(id)).Value;
        }
    }
}
