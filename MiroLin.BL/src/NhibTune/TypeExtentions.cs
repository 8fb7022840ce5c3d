/*
 * Type and object helpers for NHibernate entities. They detect and strip NHibernate proxies, force
 * lazy properties to load, read entity ids and id types, build repository types and decide whether
 * an entity is new. The id helpers rely on IEntity and IEntity<>, and a type or object that
 * implements neither yields null, default or false, except that GetEntityKeyType throws on a null
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Castle.Windsor;
using NHibernate.Intercept;
using NHibernate.Proxy;
using System.Reflection;
using System.Collections.Concurrent;
using MiroLin.Tools;

namespace MiroLin.BL.NhibTune
{
    /// <summary>
    /// Probably, it will be better to make extension methods in Tools project, 
    /// but it requires ploughing NHibernate binaries into the tools project
    /// </summary>
    public static class TypeExtentions
    {
        /// <summary>
        /// Detects both proxy kinds: ordinary lazy proxies by their interface, and
        /// field-interceptor proxies by their interface plus the generated type-name suffix.
        /// </summary>
        public static bool IsNHibProxy(this Type typeToCheck)
        {
            if (typeToCheck == null)
            {
                throw new ArgumentNullException("typeToCheck");
            }//I know the second check is obscure a bit. 
            //But it the only way I found to detect the type even there is no actual factory instance present.
            return typeToCheck.IsImplementInterface(typeof(INHibernateProxy))
                || (typeToCheck.IsImplementInterface(typeof(IFieldInterceptorAccessor))
                && typeToCheck.Name.EndsWith("ProxyForFieldInterceptor", StringComparison.InvariantCulture));
        }

        //I totally agree, that this method returns incorrect value for the proxies that were initialized for field mode only
        //      However, it is fault of IFieldInterceptor infractructure, as it does not initialize the real inheritor to whom we can refer
        public static Type GetNHibUnProxyType(this object valueTypeToCheck)
        {
            if (valueTypeToCheck == null)
            {
                return null;
            }

            var type = valueTypeToCheck.GetType();
            if (!type.IsNHibProxy())
            {
                return type;
            }
            // An abstract base type cannot be the real class, so NHibernate is asked for the
            // instance's class instead. Otherwise the proxy's direct base type is used.
            return type.BaseType.IsAbstract
                ? NHibernate.NHibernateUtil.GetClass(valueTypeToCheck)
                : type.BaseType;
        }
        public static Type NHibUnProxyType(this Type type)
        {
            // A type-only variant without the abstract-base handling, so it can return an abstract
            // base type.
            return type.IsNHibProxy() ? type.BaseType : type;
        }

        public static object UnProxy(this object entity)
        {
            object unproxied = entity;
            INHibernateProxy p = entity as INHibernateProxy;
            if (p != null)
            {
                // Fetches the real entity behind a lazy proxy, loading it first if it was not
                // loaded yet.
                unproxied = p.HibernateLazyInitializer.GetImplementation();
            }
            IFieldInterceptorAccessor proxy1 = unproxied as IFieldInterceptorAccessor;
            if (proxy1 != null)
            {
                // The result may itself intercept fields, so its unloaded lazy properties are
                // loaded next; the same object is returned.
                unproxied = InitLazyProps(unproxied, proxy1);
            }
            return unproxied;
        }
        private static object InitLazyProps(object entity, IFieldInterceptorAccessor proxy1)
        {
            var interceptor = proxy1.FieldInterceptor;
            if (interceptor.IsInitialized)
            {
                return entity;
            }
            // Each public instance property that the interceptor does not report as initialized is
            // loaded one at a time through the entity's persister, using the interceptor's
            // session.
            foreach (var lazyProp in entity.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy).Select(i => i.Name).Where(i => !interceptor.IsInitializedField(i)))
            {
                ((ILazyPropertyInitializer)interceptor.Session.Factory.GetEntityPersister(interceptor.EntityName)).InitializeLazyProperty(lazyProp, entity, interceptor.Session);
            }
            return entity;
        }

        public static IEnumerable<T> UnProxyCollection<T>(this IEnumerable<T> entities) where T : IEntity
        {
            // Deferred: items are unproxied only when the result is enumerated, and again on every
            // enumeration.
            return entities.Select(item => (T)UnProxy(item));
        }

        public static bool IsEntityWithExtenders(this Type type)
        {
            return type.IsImplementInterface(typeof(IEntityWithExtenders));
        }

        public static bool IsEntityUnderXEye(this Type type)
        {
            return type.IsImplementInterface(typeof(MiroLin.BL.XEye.IEntityWithXEye));
        }

        public static IEntity<TId> GetEntityFromEntityWithExtenders<TId>(this Type type, object ewe)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (!IsEntityWithExtenders(type))
            {
                return null;
            }
            // Reads the wrapped entity from the property whose name BasePropertyHelper supplies. A
            // missing property, or a value that is not an IEntity<TId>, gives null.
            var propinfo = type.GetProperty(BasePropertyHelper.GetEntityNameOfEntityWithExtenders());
            return (propinfo == null) ? null : propinfo.GetValue(ewe, null) as IEntity<TId>;
        }


        public static Type GetRepositoryType(Type entityType)
        {
            Type keyType = GetEntityKeyType(entityType);
            // Closes IRepository<,> over the entity type and its key type, e.g. a type Order
            // implementing IEntity<long> gives IRepository<Order, long>.
            return keyType != null ? typeof(IRepository<,>).MakeGenericType(entityType, keyType) : null;
        }

        public static Type GetEntityKeyType(this Type entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException("entityType");
            }
            // The interface is found by its generic name IEntity`1, so its first generic argument
            // is the key type.
            var typeInterface = entityType.GetInterface(typeof(IEntity<>).Name);
            if (typeInterface == null)
            {
                return null;
            }
            return typeInterface.GenericTypeArguments[0];
        }

        public static bool TryGetEntityIdType(this Type entityType, out Type idType)
        {
            var entityIntf = TypeExts.ExtractGenericInterface(entityType, typeof(IEntity<>));
            if (entityIntf != null)
            {
                idType = (from iarg in entityIntf.GetGenericArguments() select iarg).FirstOrDefault();
                return true;
            }
            else
            {
                idType = null;
                return false;
            }
        }

        public static TId GetEntityId<TId>(this object entity)
        {
            if (entity is IEntity)
            {
                var entityCast = entity as IEntity;
                return (TId) entityCast.Id;
            }
            else
            {
                // Any non-entity, including null, gives default(TId).
                return default(TId);
            }
        }

        public static object GetEntityId(this object entity)
        {
            if (entity is IEntity)
            {
                var entityCast = entity as IEntity;
                return entityCast.Id;
            }
            else
            {
                return null;
            }
        }

     

        public static bool IsNewEntity(this object entityObj)

        {
            var entity = entityObj as IEntity;
            if (entity == null)
            {
                return false;
            }
            // The id type comes from MappingConvention, not from IEntity<>. Value-type ids are
            // compared with the boxed default's Equals, and reference ids with static Equals,
            // which also handles a null default.
            var idType = MappingConvention.GetIdType(entity.GetType());
            var isValueType = idType.IsValueType;
            var defaultIdValue = idType.GetDefault();
            // For example, if GetDefault yields 0 for a long id, an entity with Id 0 counts as new
            // and one with Id 5 does not.
            return (isValueType && defaultIdValue.Equals(entity.Id)) || (!isValueType && Equals(defaultIdValue, entity.Id));
        }
    }
}
