/*
 * Copies data between entities and their templates, including each attached extender. The two
 * object-typed methods use reflection to find a public method named GetEntityFromTemplate or
 * GetTemplateFromEntity on the template's runtime type, then invoke it with the entity. The two
 * extender-aware methods apply that to the main entity first and then to every extender. Each
 * template extender type is paired with its entity extender type through the first generic
 * argument of IEntityTemplateBase<,>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tools;
using System.Reflection;

#region Using Directives

#endregion

namespace MiroLin.BL.EntityTemplates;

public static class EntityTemplateHelper
{
    #region Static Methods

    public static object GetEntityFromTemplate(object template, object entity)
    {
        if (template == null)
        {
            throw new ArgumentNullException(nameof(template));
        }

        // Without such a public method the call yields null instead of throwing; Type.GetMethod
        // throws AmbiguousMatchException if the name is overloaded.
        MethodInfo method = template.GetType().GetMethod("GetEntityFromTemplate");
        return method?.Invoke(template, new[] { entity });
    }

    public static object GetTemplateFromEntity(object entity, object template)
    {
        if (template == null)
        {
            throw new ArgumentNullException(nameof(template));
        }

        MethodInfo method = template.GetType().GetMethod("GetTemplateFromEntity");
        return method?.Invoke(template, new[] { entity });
    }

    public static IEntityWithExtenders GetEntityWithExtendersFromTemplate(IEntityWithExtenders template, IEntityWithExtenders entity)
    {
        if (template == null)
        {
            throw new ArgumentNullException(nameof(template));
        }

        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        entity.Entity = (IEntity)GetEntityFromTemplate(template.Entity, entity.Entity);

        foreach (KeyValuePair<Type, IEntityExtender> item in template.Extenders)
        {
            if (item.Value != null)
            {
                // The dictionary key is the template extender type; the first type argument of its
                // IEntityTemplateBase<,> interface is the entity extender type used as the key in
                // entity.Extenders.
                Type entityType =
                    item.Key.GetImplementedGenericInterface(typeof(IEntityTemplateBase<,>)).GetGenericArguments()[0];
                // A missing entity extender is created with its parameterless constructor before
                // it is filled.
                entity.Extenders[entityType] = entity.Extenders[entityType] ?? (IEntityExtender)Activator.CreateInstance(entityType);
                // The return value is discarded, so the template's method must fill the passed
                // extender in place.
                GetEntityFromTemplate(item.Value, entity.Extenders[entityType]);
            }
        }

        return entity;
    }

    public static IEntityWithExtenders GetTemplateFromEntityWithExtenders<TEntityTemplate, TEntity, TId>(IEntityWithExtenders<TEntity> entity,
                                                                                                         IEntityWithExtenders<TEntityTemplate> template)
        where TEntityTemplate : class, IEntityTemplateBase<TEntity, TId>, IEntity
        where TEntity : class, IEntity<TId>
        where TId : IEquatable<TId>
    {
        if (template == null)
        {
            throw new ArgumentNullException(nameof(template));
        }

        if (entity == null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        // The result is ignored: template.Entity is filled in place from entity.Entity.
        template.Entity.GetTemplateFromEntity(entity.Entity);

        // Iterates a snapshot because the loop writes back into template.Extenders.
        foreach (KeyValuePair<Type, IEntityExtender> item in template.Extenders.ToList())
        {
            Type entityType = item.Key.GetImplementedGenericInterface(typeof(IEntityTemplateBase<,>)).GetGenericArguments()[0];

            // A null template slot gets a fresh instance of the key type to be filled.
            object template2 = item.Value ?? Activator.CreateInstance(item.Key);
            GetTemplateFromEntity(entity.Extenders[entityType], template2);
            // The filled template is kept only when ExtendersHelper.IsInitializedEntity accepts
            // it; otherwise the slot is set to null.
            template.Extenders[item.Key] = (IEntityExtender)(ExtendersHelper.IsInitializedEntity(template2, item.Key) ? template2 : null);
        }

        return template;
    }

    #endregion
}
