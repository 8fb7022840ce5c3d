/*
 * Extension helpers that join boolean lambda expressions with AndAlso into one predicate
 * expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    internal static class NullExrpessionExtension
    {
        public static Expression<Func<T, bool>> CombineExpression<T>(this Expression<Func<T, bool>> q, Expression<Func<T, bool>> f)
        {
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(q.Body, f.Body), q.Parameters[0]);
        }

        public static Expression<Func<T, bool>> CombineExpression<T>(params Expression<Func<T, bool>>[] queryParts)
        {
            // Seeded with x => true, so with no parts, or only null parts, the result accepts
            // every element; for parts p1 and p2 the body becomes true && p1 && p2, and null parts
            // are skipped.
            Expression<Func<T, bool>> where = x => true;
            Expression body = where.Body;
            ParameterExpression param = where.Parameters.Single();

            foreach (Expression<Func<T, bool>> queryPart in queryParts)
            {
                if (queryPart == null)
                    continue;

                body = Expression.AndAlso(body, queryPart.Body);
                param = queryPart.Parameters[0].Name.Equals("x", StringComparison.InvariantCulture)
                            ? queryPart.Parameters[0]
                            : Expression.Parameter(queryPart.Parameters[0].Type, "x");
            }

            return Expression.Lambda<Func<T, bool>>(body, param);
        }
    }
}
