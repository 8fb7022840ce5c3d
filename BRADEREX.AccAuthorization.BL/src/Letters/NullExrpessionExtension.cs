/*
 * Joins boolean predicate lambdas into one AND-ed lambda. Parameters are rewritten so that every
 * part refers to one shared ParameterExpression instance. ParameterRebinder does the rewrite by
 * swapping one exact parameter object for another.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    internal static class NullExrpessionExtension
    {
        /// <summary>
        /// f's body is rebound to q's parameter, so the two lambdas may be written apart.
        /// </summary>
        public static Expression<Func<T, bool>> CombineExpression<T>(this Expression<Func<T, bool>> q, Expression<Func<T, bool>> f)
        {
            // Rebinding is needed because a lambda body may only use its own parameter object;
            // otherwise f's parameter would be unbound and compiling would fail. Example: q = a =>
            // a.X > 1 and f = b => b.Y < 2 give a => a.X > 1 && a.Y < 2.
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(q.Body, new ParameterRebinder(f.Parameters[0], q.Parameters[0]).Visit(f.Body)), q.Parameters[0]);
        }

        /// <summary>
        /// Null parts are skipped. With no non-null parts, or none at all, the result is x =&gt;
        /// true.
        /// </summary>
        public static Expression<Func<T, bool>> CombineExpression<T>(params Expression<Func<T, bool>>[] queryParts)
        {
            Expression<Func<T, bool>> where = x => true;
            Expression body = where.Body;
            ParameterExpression param = where.Parameters.Single();

            foreach (Expression<Func<T, bool>> queryPart in queryParts)
            {
                if (queryPart == null)
                    continue;

                ParameterExpression previous = param;
                // Parameter choice follows the last non-null part, and the combined body and each
                // part's body are rebound to that parameter instance.
                param = queryPart.Parameters[0].Name.Equals("x", StringComparison.InvariantCulture)
                            ? queryPart.Parameters[0]
                            : Expression.Parameter(queryPart.Parameters[0].Type, "x");
                // Example: for parts (p => p.A, null, x => x.B), p is rebound to a new x and the
                // null part is skipped. The third part's own x is then adopted and the earlier
                // body is rebound onto it, giving x => true && x.A && x.B with one parameter.
                body = Expression.AndAlso(new ParameterRebinder(previous, param).Visit(body),
                                          new ParameterRebinder(queryPart.Parameters[0], param).Visit(queryPart.Body));
            }

            return Expression.Lambda<Func<T, bool>>(body, param);
        }

        private sealed class ParameterRebinder : ExpressionVisitor
        {
            private readonly ParameterExpression from;
            private readonly ParameterExpression to;

            public ParameterRebinder(ParameterExpression from, ParameterExpression to)
            {
                this.from = from;
                this.to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                // Matching is by reference, so a different parameter that only shares the name is
                // left unchanged.
                return node == from ? to : base.VisitParameter(node);
            }
        }
    }
}
