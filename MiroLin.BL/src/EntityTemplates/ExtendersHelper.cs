/*
 * Checks whether an object has any declared public instance property set to something other than
 * its default. IsInitializedEntity chooses the type at runtime by calling IsInitialized through
 * reflection. IsInitialized walks the selectors that GetProperties builds and compiles each one to
 * read the value.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.Tools;

namespace MiroLin.BL.EntityTemplates
{
    public static class ExtendersHelper
    {
        public static bool IsInitializedEntity(object entity, System.Type entityType)
        {
            var methodInfo = typeof(ExtendersHelper).GetMethod(nameof(IsInitialized), BindingFlags.Static | BindingFlags.Public);
            // The entity must be assignable to entityType or Invoke throws ArgumentException; a
            // missing method yields false.
            var isInitializedResult = methodInfo?.MakeGenericMethod(entityType).Invoke(null, new[] { entity });
            return isInitializedResult is bool result && result;
        }

        public static bool IsInitialized<TInterface>(TInterface entity)
        {
            // Returns true at the first property whose value differs from what GetDefaultGeneric
            // gives for it, and false when none do or when the type declares no properties. Each
            // selector is compiled again on every call.
            foreach (var property in GetProperties<TInterface>())
            {
                var value = property.Compile()(entity);
                var defaultValue = value.GetDefaultGeneric();
                if (value != defaultValue)
                {
                    return true;
                }
            }
            return false;
        }

        public static IEnumerable<Expression<System.Func<TEntity, object>>> GetProperties<TEntity>()
        {
            // DeclaredOnly leaves out inherited properties, so only members declared on TEntity
            // itself are checked.
            foreach (var property in typeof(TEntity).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                yield return GetPropertyExpression<TEntity>(property);
        }

        private static Expression<System.Func<TEntity, object>> GetPropertyExpression<TEntity>(this PropertyInfo property)
        {
            var parameterExpression = Expression.Parameter(typeof(TEntity));
            // Expression.Property returns the property's own type while the lambda returns object,
            // so the body converts the value to object.
            return Expression.Lambda<System.Func<TEntity, object>>(Expression.Convert(Expression.Property(parameterExpression, property), typeof(object)), parameterExpression);
        }
    }
}
