using System;
using System.Globalization;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Helpers
{
    /// <summary>
    /// Helper class to search a value within string type property value by string to search.
    /// </summary>
    public static class StringToSearchResolver
    {
        /// <summary>
        /// Check whether entity contains property value to search by string to search
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <typeparam name="TId">Entity identifier type.</typeparam>
        /// <param name="entityWithExtenders">Entity with joined extenders.</param>
        /// <param name="propertyPath">Property path.</param>
        /// <param name="stringToSearch">String to search.</param>
        /// <param name="isSubstring">Use substring mode.</param>
        /// <param name="startPosition">Position to start substring.</param>
        public static bool IsPropertyContainsStringToSearch<TEntity, TId>(EntityWithExtenders<TEntity, TId> entityWithExtenders, string propertyPath,
            string stringToSearch, bool isSubstring, int startPosition)
            where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException("entityWithExtenders");

            var propertyPathInfo = new PropertyPathInfo(propertyPath);
            var entity = entityWithExtenders.Entity as IEntity;

            // When the path is rooted in an extender type rather than the entity type, the value
            // is read from that extender. If no extender matches, the main entity is used.
            if (propertyPathInfo.RootEntityType != typeof(TEntity))
            {
                foreach (var extender in entityWithExtenders.Extenders)
                {
                    if (propertyPathInfo.RootEntityType == extender.Key)
                    {
                        entity = extender.Value;
                        break;
                    }
                }
            }

            
            var value = GetPropertyValue(entity, propertyPath) as string;
            // A missing or non-string value counts as no match.
            if (value == null)
                return false;

            return ContainsStringToSearch(value, stringToSearch, isSubstring, startPosition);
        }

        /// <summary>
        /// Check whether string value contains another string.
        /// </summary>
        /// <param name="value">String value to search in.</param>
        /// <param name="stringToSearch">String to search.</param>
        /// <param name="isSubstring">Use substring mode.</param>
        /// <param name="startPosition">Position to start substring.</param>
        public static bool ContainsStringToSearch(this string value, string stringToSearch, bool isSubstring, int startPosition)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (!isSubstring)
            {
                // Without substring mode the match is exact and case-sensitive, and a null search
                // string never matches.
                return value == stringToSearch;
            }

            // startPosition is 1-based. A value of 0 or less, or one more than two past the end,
            // makes IndexOf throw. A null stringToSearch also throws.
            return value.IndexOf(stringToSearch, startPosition - 1, StringComparison.Ordinal) != -1;
        }

        /// <summary>
        /// The text of the entity's property to search by: the whole value, or in substring mode the
        /// part from the one-based start position (empty when the value is shorter).
        /// </summary>
        public static string GetStringToSearch<TEntity>(TEntity entity, string propertyPath, bool isSubstring, int startPosition) where TEntity : IEntity
        {
            var value = Convert.ToString(GetPropertyValue(entity, propertyPath), CultureInfo.InvariantCulture) ?? string.Empty;
            if (!isSubstring)
                return value;
            return startPosition - 1 < value.Length ? value.Substring(Math.Max(startPosition - 1, 0)) : string.Empty;
        }

        /// <summary>
        /// Get value of entity property.
        /// </summary>
        /// <param name="entity">Entity with property.</param>
        /// <param name="propertyPath">Path to property.</param>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        public static object GetPropertyValue<TEntity>(TEntity entity, string propertyPath) where TEntity : IEntity
        {
            var propertyPathInfo = new PropertyPathInfo(propertyPath);
            return GetPropertyValue(entity, propertyPathInfo);
        }

        #region Основные методы
        private static object GetPropertyValue<TEntity>(TEntity entity, PropertyPathInfo propertyPathInfo) where TEntity : IEntity
        {
            try
            {
                // Any failure reading the path is wrapped in a BLException that names the
                // property, the entity type and the Id.
                return propertyPathInfo.GetPropertyValueForEntityObject(entity, false);
            }
            catch (Exception ex)
            {
                throw new BLException(string.Format("Cannot get value of property {0} in {1} with Id = {2}", propertyPathInfo.PropertyName,
                    MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(typeof (TEntity)), entity.Id), ex);
            }
        }

        #endregion
    }
}
