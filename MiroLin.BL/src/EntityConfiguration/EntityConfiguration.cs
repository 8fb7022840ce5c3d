/*
 * Holds a per-entity list of configuration attributes that derived configurations fill in their
 * Initialize override, through Define or AddCustomAttribute, and answers queries on that list.
 * Entity-level queries filter the list by attribute type. Property-level queries look only at the
 * extending attributes of each defined EntityPropertyAttribute and match them against a property
 * name or a selector expression. When T is an entity with extenders, that matching strips the
 * extender entity's name from the text. Overloads that take another entity type either look up
 * that type's configuration and rewrite the selector onto T, or go through this instance when it
 * is configured for that type.
 */
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MiroLin.BL.EntityConfiguration
{
    /// <summary>
    /// Represents a entity configuration. Richt klasse waar je andere configuraties van kunt afleiden.
    /// </summary>
    public class EntityConfiguration<T> : IEntityConfiguration where T : class
    {
        /// <summary>
        /// Created on first use; attributes keep the order they were added in and duplicates are
        /// kept, so GetEntityAttribute returns the earliest added match.
        /// </summary>
        private IList<EntityConfigurationAttribute> _mCustomAttributes;
        /// <summary>
        /// Null until IsEntityWithExtenders first runs, after which the reflection check is not
        /// repeated for this instance.
        /// </summary>
        private bool? _mIsEntityWithExtenders;

        public EntityConfiguration()
        {
            // Initialize is virtual and runs inside the base constructor, so an override executes
            // before the derived constructor body; anything that body assigns is not yet set while
            // attributes are being defined.
            Initialize();
        }

        /// <summary>
        /// Calls into the klasses that derive from this one so you can declared your attributes there.
        /// </summary>
        protected virtual void Initialize()
        { }

        /// <summary>
        /// Gets a list of custom attributes.
        /// </summary>
        /// <value>The custom attributes.</value>
        private IList<EntityConfigurationAttribute> CustomAttributes => _mCustomAttributes ?? (_mCustomAttributes = new List<EntityConfigurationAttribute>());

        /// <summary>
        /// Gets if the entity is an EntityWithExtenders.
        /// </summary>
        private bool IsEntityWithExtenders =>
            _mIsEntityWithExtenders ?? (_mIsEntityWithExtenders = GetIsEntityWithExtenders()).Value;

        /// <summary>
        /// Determines whether the entity is an EntityWithExtenders.
        /// </summary>
        private static bool GetIsEntityWithExtenders()
        {
            // True when the lookup finds a closed EntityWithExtenders<,> for T, and this flag then
            // switches property matching to the extender form.
            return typeof(T).GetGenericSubclassLike(typeof(EntityWithExtenders<,>)) != null;
        }

        /// <summary>
        /// Defines a property level attribute.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="getProperty">The predicate to retrieve the property.</param>
        public EntityPropertyAttribute Define<TProperty>(Expression<System.Func<T, TProperty>> getProperty)
        {
            // The returned attribute is kept in the list as well, so the caller can chain
            // AddExtendingAttribute on it and the additions are seen by later queries.
            var ret = new EntityPropertyAttribute(getProperty);
            CustomAttributes.Add(ret);
            return ret;
        }

        /// <summary>
        /// Adds a custom attribute.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        public void AddCustomAttribute(EntityConfigurationAttribute attribute)
        {
            CustomAttributes.Add(attribute);
        }

        /// <summary>
        /// Gets an entity attribute.
        /// </summary>
        public TAttribute GetEntityAttribute<TAttribute>()
        {
            // Returns default(TAttribute), null for reference types, when no attribute of that
            // type was added.
            return CustomAttributes.OfType<TAttribute>().FirstOrDefault();
        }

        /// <summary>
        /// Gets the property attributes.
        /// </summary>
        /// <param name="property">The property.</param>
        public IReadOnlyCollection<EntityPropertyAttribute> GetPropertyAttributes(string property)
        {
            var attributes = new List<EntityPropertyAttribute>();
            // The attributes returned by Define only group others: matches come from their
            // ExtendingAttributes, which returns a copy on each call, so a defined attribute with
            // no extending attributes never matches.
            foreach (var attr in CustomAttributes.OfType<EntityPropertyAttribute>().SelectMany(a => a.ExtendingAttributes))
            {
                if (attr.IsPropertyAttribute(property, IsEntityWithExtenders))
                    attributes.Add(attr);
            }

            return attributes;
        }

        public IReadOnlyCollection<EntityPropertyAttribute> GetPropertyAttributes<TEntity, TPropertyType>(Expression<System.Func<TEntity, TPropertyType>> propertyExpression) where TEntity : class
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(nameof(propertyExpression));
            }

            // For an extenders entity, the configuration is taken from the helper for TEntity, and
            // the selector is rebuilt against T before matching.
            if (typeof(TEntity).IsGenericSubclassLike(typeof(EntityWithExtenders<,>)))
            {
                // The configuration found for TEntity must be an EntityConfiguration<T>, or the
                // cast throws InvalidCastException.
                var entityConfiguration = (EntityConfiguration<T>)EntityConfigurationHelper.GetConfiguration(typeof(TEntity));
                return entityConfiguration.GetPropertyAttributes<TPropertyType>(ConvertExpression(propertyExpression));
            }

            // A configuration for a different entity type has nothing to say about TEntity, so the
            // result is empty and not an error.
            if (!(this is EntityConfiguration<TEntity> thisTEntity))
            {
                return Array.Empty<EntityPropertyAttribute>();
            }

            return thisTEntity.GetPropertyAttributes<TPropertyType>(propertyExpression);

        }

        /// <summary>
        /// Gets the property attributes.
        /// </summary>
        public IReadOnlyCollection<EntityPropertyAttribute> GetPropertyAttributes<TPropertyType>(Expression<System.Func<T, TPropertyType>> propertyExpression)
        {
            var attributes = new List<EntityPropertyAttribute>();
            foreach (var attr in CustomAttributes.OfType<EntityPropertyAttribute>().SelectMany(a => a.ExtendingAttributes))
            {
                // Null entries in an extending list are skipped here, while the string overload
                // above passes them on to IsPropertyAttribute.
                if (attr != null && attr.IsPropertyAttribute(propertyExpression, IsEntityWithExtenders))
                    attributes.Add(attr);
            }

            return attributes;
        }

        /// <summary>
        /// Determines whether an entity has an entity attribute.
        /// </summary>
        public bool HasEntityAttribute<TAttribute>()
        {
            return CustomAttributes.OfType<TAttribute>().Any();
        }

        /// <summary>
        /// Determines whether a property has a property attribute.
        /// </summary>
        public bool HasPropertyAttribute<TAttribute>(string property) where TAttribute : EntityPropertyAttribute
        {
            return GetPropertyAttributes(property).OfType<TAttribute>().Any();
        }

        /// <summary>
        /// Determines whether a property has a property attribute.
        /// </summary>
        public bool HasPropertyAttribute<TAttribute, TPropertyType>(Expression<System.Func<T, TPropertyType>> propertyExpression) where TAttribute : EntityPropertyAttribute
        {
            return this.GetPropertyAttributes<TPropertyType>(propertyExpression).OfType<TAttribute>().Any();
        }

        public bool HasPropertyAttribute<TAttribute, TEntity, TPropertyType>(Expression<System.Func<TEntity, TPropertyType>> propertyExpression) where TAttribute : EntityPropertyAttribute where TEntity : class
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(nameof(propertyExpression));
            }

            if (typeof(TEntity).IsGenericSubclassLike(typeof(EntityWithExtenders<,>)))
            {
                var entityConfiguration = (EntityConfiguration<T>)EntityConfigurationHelper.GetConfiguration(typeof(TEntity));
                // With TEntity replaced by T, this call only reaches the check below when T does
                // not itself pass the extenders test, and that check then resolves to the
                // two-argument overload.
                return entityConfiguration.HasPropertyAttribute<TAttribute, T, TPropertyType>(ConvertExpression(propertyExpression));
            }

            return (this is EntityConfiguration<TEntity> thisTEntity) && thisTEntity.HasPropertyAttribute<TAttribute, TPropertyType>(propertyExpression);
        }

        /// <summary>
        /// Rebuilds a selector on TEntity as a selector on T from the text of its body. For
        /// example, a body printed as "e.Base.Name" splits into "e", "Base" and "Name". The loop
        /// starts at index 2, so the parameter and the first member are dropped, and the result is
        /// t =&gt; t.Name. Each remaining part must be a property reachable from T, or
        /// Expression.Property throws.
        /// </summary>
        private static Expression<System.Func<T, TPropertyType>> ConvertExpression<TEntity, TPropertyType>(Expression<System.Func<TEntity, TPropertyType>> expr)
        {
            var paramExpr = Expression.Parameter(typeof(T));
            var exprStr = expr.Body.ToString();
            var exprList = exprStr.Split('.');
            var result = (Expression)paramExpr;
            for (var i = 2; i < exprList.Length; i++)
            {
                result = Expression.Property(result, exprList[i]);
            }

            return Expression.Lambda<System.Func<T, TPropertyType>>(result, paramExpr);
        }

        public static IEntityConfiguration GetConfiguration()
        {
            var configType = typeof(T);
            return EntityConfigurationHelper.GetConfiguration(configType);
        }

        /// <summary>
        /// The tree exclusion is registered against typeof(T) in EntityTreeHelper and is not added
        /// to this configuration's attribute list.
        /// </summary>
        public void ExcludeFromTreeConditional<TProperty>(Expression<Func<T, TProperty>> property, EntityTreeRootCategory rootCategory = EntityTreeRootCategory.All)
        {
            EntityTreeHelper.ExcludeFromTreeConditional(typeof(T), property, rootCategory);
        }
    }
}
