/*
 * Reflection helpers over entity objects. HasLinkOn scans an object's public properties for
 * references, collections, extenders and extender collections that point at entities of a given
 * interface and satisfy a predicate, and it recurses into component properties. The two public
 * HasLinkOn variants plug in the XEye use-lock test and the deactivation test. The unproxy methods
 * replace NHibernate proxies with real instances through the persistence context of the registered
 * SessionHelper's session, so they need an open session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
#region Using Directives

using System.Reflection;

using NHibernate.Proxy;

using MiroLin.BL.XEye;
using MiroLin.Tools;

#endregion

namespace MiroLin.BL.Extensions;

public static class ObjectExtentions
{
    #region Static Methods

    /// <summary>
    /// Returns every matching property; HasLink is true exactly when that set is non-empty.
    /// Properties in props2ExcludFromCheck are skipped at this level and in every component reached
    /// by recursion.
    /// </summary>
    private static (bool HasLink, ISet<PropertyInfo> PropertyNames) HasLinkOn<T>(this T obj, Func<object, bool> hasLink, Type interfaceType,
                                                                                 IReadOnlyCollection<PropertyInfo> props2ExcludFromCheck = null)
    {
        props2ExcludFromCheck = props2ExcludFromCheck ?? new List<PropertyInfo>();
        var props = obj.GetType().GetPublicInstanceProperties().Where(p => props2ExcludFromCheck.NotContains(p)).ToList();
        // Properties typed as Cmp or a subtype are treated as components and are searched rather
        // than tested.
        var components = props.Where(p => typeof(Cmp).IsAssignableFrom(p.PropertyType));
        var properties = props.Where(p => p.PropertyType.IsImplementInterface(interfaceType));
        // A collection counts when the element type of its ICollection<> interface implements
        // interfaceType.
        var collections = props.Where(p => p.PropertyType.IsGenericInterfaceImplementation(typeof(ICollection<>)) &&
                                           p.PropertyType.GetImplementedGenericInterface(typeof(ICollection<>)).GetGenericArguments()[0]
                                            .IsImplementInterface(interfaceType));

        // An extender property counts when its type's Master property implements interfaceType;
        // the predicate is then applied to the extender's Master, not to the extender.
        var propsToExtenders = props.Where(p => p.PropertyType.IsImplementInterface(typeof(IEntityExtender)) &&
                                                p.PropertyType.GetPropertyOrRaise("Master").PropertyType.IsImplementInterface(interfaceType));
        var extenderCollections = props.Where(p => p.PropertyType.IsGenericInterfaceImplementation(typeof(ICollection<>)) && p.PropertyType
                                                   .GetImplementedGenericInterface(typeof(ICollection<>))
                                                   .GetGenericArguments()[0].IsImplementInterface(typeof(IEntityExtender)) &&
                                                   p.PropertyType.GetImplementedGenericInterface(typeof(ICollection<>))
                                                   .GetGenericArguments()[0].GetPropertyOrRaise("Master").PropertyType.IsImplementInterface(interfaceType));
        var summary = new HashSet<PropertyInfo>();
        foreach (var p in properties)
        {
            var prop = p.GetValue(obj);
            // The predicate also receives null for empty references, so it must handle null.
            if (hasLink(prop))
            {
                summary.Add(p);
            }
        }

        foreach (var p in propsToExtenders)
        {
            // A null extender passes null to the predicate.
            if (hasLink(((IEntityExtender)p.GetValue(obj))?.Master))
            {
                summary.Add(p);
            }
        }

        foreach (var p in collections)
        {
            // A null result of MakeTypedEnumerable is skipped; otherwise one matching element is
            // enough.
            var collection = p.GetValue(obj).MakeTypedEnumerable();
            if (collection != null && collection.Any(hasLink))
            {
                summary.Add(p);
            }
        }

        foreach (var p in extenderCollections)
        {
            var collection = p.GetValue(obj).MakeTypedEnumerable();
            if (collection != null && collection.Cast<IEntityExtender>().Any(e => hasLink(e.Master)))
            {
                summary.Add(p);
            }
        }

        foreach (var p in components)
        {
            var prop = p.GetValue(obj);
            if (prop != null)
            {
                // The properties returned here belong to the component's type, not to obj's type.
                var res = prop.HasLinkOn(hasLink, interfaceType, props2ExcludFromCheck);
                if (res.HasLink)
                {
                    foreach (var prop2 in res.PropertyNames)
                    {
                        summary.Add(prop2);
                    }
                }
            }
        }

        return (summary.Count > 0, summary);
    }

    public static (bool HasLink, ISet<PropertyInfo> PropertyNames) HasLinkOnEntityLockedByXEye<T>(this T obj)
    {
        // An object is locked when it implements IEntityWithXEye and its state is anything other
        // than the default or Approved; null and other types are not locked.
        bool IsUnderXEye(object o)
        {
            return o is IEntityWithXEye f && f.XEyeState.IsUseLocked();
        }

        // Excluding a UDF's Owner and an extender's Master means the object's own owner or master
        // is never reported as a link, however it is locked.
        var propsToEscape = new List<PropertyInfo>();

        var objType = obj.GetType();
        if (MappingConvention.IsUDF(objType))
        {
            var ownerProperty = objType.GetPropertyOrRaise("Owner");
            propsToEscape.Add(ownerProperty);
        }

        if (MappingConvention.IsExtender(objType))
        {
            var masterProperty = objType.GetPropertyOrRaise("Master");
            propsToEscape.Add(masterProperty);
        }

        return obj.HasLinkOn(IsUnderXEye, typeof(IEntityWithXEye), propsToEscape);
    }

    public static (bool HasLink, ISet<PropertyInfo> PropertyNames) HasLinkOnDeactivatedEntity<T>(this T obj)
    {
        bool IsDeactivated(object o)
        {
            // A non-null value counts as deactivated unless it is an IEntityActivableModel whose
            // Active is true; Active false or null counts.
            var entityActivatable = o as IEntityActivableModel;
            return o != null && entityActivatable?.Active != true;
        }

        // Only properties whose types implement IEntityActivable are scanned, with nothing
        // excluded.
        return obj.HasLinkOn(IsDeactivated, typeof(IEntityActivable));
    }

    public static bool IsEntityActivable(this Type type)
    {
        if (type == null)
        {
            throw new ArgumentNullException(nameof(type));
        }

        return type.IsImplementInterface(typeof(IEntityActivable));
    }

    public static bool CanBeUnderXEyesControl(this Type type)
    {
        if (type == null)
        {
            throw new ArgumentNullException(nameof(type));
        }

        if (type.IsImplementInterface(typeof(IEntityWithXEye)))
        {
            return true;
        }

        // A type also qualifies when the entity type it extends, as reported by
        // TryGetEntityToExtendType, implements IEntityWithXEye.
        return type.TryGetEntityToExtendType(out var entityType) &&
               entityType.IsImplementInterface(typeof(IEntityWithXEye));
    }

    public static object UnproxyObject(this object obj)
    {
        if (obj == null)
        {
            return null;
        }

        if (obj is not INHibernateProxy proxy)
        {
            return obj;
        }

        // The cast throws InvalidCastException if the registered ISessionHelper is not a
        // SessionHelper.
        var persistenceContext = ((SessionHelper)IocContainer.Get<ISessionHelper>()).NhibSession.GetSessionImplementation().PersistenceContext;

        // An uninitialized proxy is loaded and reassociated with the current session; an
        // initialized one yields its underlying instance.
        return proxy.HibernateLazyInitializer.IsUninitialized
                   ? persistenceContext.UnproxyAndReassociate(proxy)
                   : persistenceContext.Unproxy(proxy);
    }

    public static void UnproxyObjectProperties(this object obj, IReadOnlyCollection<string> propNames = null)
    {
        if (obj == null)
        {
            return;
        }

        var properties = obj.GetType().GetPublicInstanceProperties();

        var persistenceContext = ((SessionHelper)IocContainer.Get<ISessionHelper>()).NhibSession.GetSessionImplementation().PersistenceContext;

        // Names are matched exactly against property names; names with no matching property are
        // ignored.
        var propsToProceed = propNames != null ? properties.Where(x => propNames.Contains(x.Name)) : properties;
        foreach (var prop in propsToProceed)
        {
            // Value types and strings cannot be proxies, and read-only properties cannot take the
            // replacement.
            if (prop.PropertyType.IsValueType || prop.PropertyType == typeof(string) || !prop.CanWrite)
            {
                continue;
            }

            object value = prop.GetValue(obj);
            // Only proxied values are replaced; real instances and nulls are left as they are.
            if (value is not INHibernateProxy proxy)
            {
                continue;
            }

            value = proxy.HibernateLazyInitializer.IsUninitialized
                        ? persistenceContext.UnproxyAndReassociate(proxy)
                        : persistenceContext.Unproxy(proxy);
            prop.SetValue(obj, value);
        }
    }

    /// <summary>
    /// Unproxies the entity, its tables' rows (a refused card's posted rows are drawn back after its session has ended, as its
    /// own lookups are), each extender and any UDFs, and returns the same instance. UDFs may be null.
    /// </summary>
    public static IEntityWithExtenders UnproxyProperties(this IEntityWithExtenders entityWithExtenders)
    {
        // The main entity's own reference properties are unproxied first.
        entityWithExtenders.Entity.UnproxyObjectProperties();
        // Each public property holding IEnumerable<IEntity> is expanded into its rows. Null
        // collections drop out through OfType, and the rows stay in place while their own
        // properties are unproxied.
        foreach (var row in entityWithExtenders.Entity.GetType().GetPublicInstanceProperties().Where(p => typeof(IEnumerable<IEntity>).IsAssignableFrom(p.PropertyType))
                     .Select(p => p.GetValue(entityWithExtenders.Entity)).OfType<IEnumerable<IEntity>>().SelectMany(rows => rows))
            row.UnproxyObjectProperties();
        foreach (var extender in entityWithExtenders.Extenders)
        {
            // A null extender is tolerated because UnproxyObjectProperties returns at once on
            // null.
            extender.Value.UnproxyObjectProperties();
        }

        if (entityWithExtenders.UDFs != null)
        {
            foreach (var udf in entityWithExtenders.UDFs)
            {
                udf.UnproxyObjectProperties();
            }
        }

        return entityWithExtenders;
    }

    #endregion
}
