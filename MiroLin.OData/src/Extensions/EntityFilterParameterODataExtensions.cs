/*
 * Converts an EntityFilterParameter into a filter expression with
 * PredefinedFilterExpressionBuilder and applies it to an untyped IQueryable. It does this by
 * invoking Queryable.Where through reflection, closed over the element type that the caller passes
 * at runtime.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.OData.Expressions;
using MiroLin.Tools;

namespace MiroLin.OData.Extensions
{
    internal static class EntityFilterParameterODataExtensions
    {
        internal static System.Linq.IQueryable ApplyTo(this EntityFilterParameter parameter, IQueryable queryable, Type type)
        {
            var filter = PredefinedFilterExpressionBuilder.Build(parameter);

            return QueryableCachedMethods.WhereMethod.MakeGenericMethod(type).Invoke(null, new object[] { queryable, filter }) as IQueryable;
        }
    }

    internal static class QueryableCachedMethods
    {
        internal static System.Reflection.MethodInfo WhereMethod { get; }

        static QueryableCachedMethods()
        {
            // The lambda selects the Queryable.Where overload that takes Expression<Func<T,
            // bool>>. Its open generic definition is stored once, so ApplyTo only needs
            // MakeGenericMethod on each call.
            WhereMethod = TypeReflection.GetMethodInfo<object>(_ => Queryable.Where(default(IQueryable<int>), default(Expression<Func<int, bool>>))).GetGenericMethodDefinition();
        }
    }
}
