using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.Tools;

namespace MiroLin.BL.EntityConfiguration
{
    /// <summary>
    /// Base class for entity configuration attributes.
    /// </summary>
    public abstract class EntityConfigurationAttribute : Attribute
    {
        #region Private Methods

        /// <summary>
        /// Finds the most derived declaration of the property.
        /// </summary>
        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (p != null)
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Determines whether this instance is a complex property.
        /// </summary>
        private static bool IsComplexProperty(string property)
        {
            // Names that contain a path or an indexer are treated as complex and yield no
            // attributes.
            return property.IndexOf(".", StringComparison.Ordinal) >= 0
                   || property.IndexOf("[", StringComparison.Ordinal) >= 0;
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Gets an entity attribute using reflection.
        /// </summary>
        public static EntityConfigurationAttribute GetEntityAttribute<TEntity>(Type attrType = null)
        {
            // for all classes... climb up that ladder
            for (var cType = typeof(TEntity); cType != null && (!cType.IsGenericType || cType.GetGenericTypeDefinition() == typeof(Entity<>)); cType = cType.BaseType)
            {
                // For All Attributes that have been placed on this entity that inherit form EntityConfigurationAttribute.
                var attributes = cType.GetCustomAttributes(false).OfType<EntityConfigurationAttribute>().ToList();

                if (attrType == null)
                {
                    if (attributes.Count > 0)
                    {
                        return attributes[0];
                    }
                }
                else
                    // Test if we can find the attribute we need in our custom attribute list.
                    foreach (var arr in attributes)
                    {
                        var type = arr.GetType();
                        // A subclass of the requested attribute type also counts as a match.
                        if (type == attrType || type.IsSubclassOf(attrType))
                        {
                            return arr;
                        }
                    }
                // If not, search for it in the base class.
            }

            return null;
        }

        /// <summary>
        /// Determines whether a type has an entity attribute.
        /// </summary>
        public static bool HasEntityAttribute<TEntity, TAttribute>()
        {
            return GetEntityAttribute<TEntity>(typeof(TAttribute)) != null;
        }

        /// <summary>
        /// Gets the property attributes.
        /// </summary>
        public static IReadOnlyCollection<EntityPropertyAttribute> GetPropertyAttributes<TEntity>(string property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            if (IsComplexProperty(property))
            {
                return Array.Empty<EntityPropertyAttribute>();
            }

            var cType = typeof(TEntity);
            // For an entity with extenders, the attributes are read from the properties of its
            // first generic argument.
            if (cType.GetGenericSubclassLike(typeof(EntityWithExtenders<,>)) is {} config)
            {
                cType = config.GetGenericArguments()[0];
            }
            // The most derived declaration is used when several properties share the name,
            // for example when a property is hidden with new.
            return FindProperty(cType, property)?.GetCustomAttributes(typeof(EntityPropertyAttribute), false).OfType<EntityPropertyAttribute>().ToArray() ?? Array.Empty<EntityPropertyAttribute>();
        }

        /// <summary>
        /// Determines whether a property has a property attribute.
        /// </summary>
        public static bool HasPropertyAttribute<TEntity, TAttribute>(string property) where TAttribute : EntityPropertyAttribute
        {
            return GetPropertyAttributes<TEntity>(property).OfType<TAttribute>().Any();
        }

        /// <summary>
        /// Determines whether a property has a property attribute.
        /// </summary>
        public static bool HasPropertyAttribute<TEntity, TAttribute>(LambdaExpression propertyExpression) where TAttribute : EntityPropertyAttribute
        {
            if (propertyExpression == null)
            {
                throw new ArgumentNullException(nameof(propertyExpression));
            }

            var type = typeof(TEntity).GetGenericSubclassLike(typeof(EntityWithExtenders<,>));

            // The lambda text has the form "x => x.Prop", so everything up to and including the
            // first dot is the parameter prefix.
            var exprStr = propertyExpression.ToString();
            if (type == null)
            {
                var index1 = exprStr.IndexOf(".", StringComparison.Ordinal);
                exprStr = exprStr.Substring(index1 + 1);
                return HasPropertyAttribute<TEntity, TAttribute>(exprStr);
            }

            var name = BasePropertyHelper.GetEntityNameOfEntityWithExtenders();
            var index = exprStr.IndexOf(name, StringComparison.Ordinal);
            // When the name is missing from the text, the text is cut after the first dot.
            exprStr = index < 0
                ? exprStr.Substring(exprStr.IndexOf(".", StringComparison.Ordinal) + 1)
                : exprStr.Substring(index + name.Length + 1);
            return HasPropertyAttribute<TEntity, TAttribute>(exprStr);
        }

        #endregion
    }
}
