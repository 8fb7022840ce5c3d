/*
 * Combines two predicate lambdas into one by rewriting the second lambda's parameter to the
 * first's and joining the two bodies with AndAlso or OrElse. Without the rewrite, the result would
 * reference a parameter that is outside the scope of the new lambda, so it could not be compiled
 * or translated.
 */
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL.BMT
{
    static class PredicateBuilder
    {
        public static Expression<System.Func<T, bool>> And<T>(this Expression<System.Func<T, bool>> a, Expression<System.Func<T, bool>> b)
        {
            var parameter = a.Parameters[0];

            var bodyB = new ParameterReplacer(parameter).Visit(b.Body);

            var andExp = Expression.AndAlso(a.Body, bodyB);

            return Expression.Lambda<System.Func<T, bool>>(andExp, parameter);
        }

        public static Expression<System.Func<T, bool>> Or<T>(this Expression<System.Func<T, bool>> a, Expression<System.Func<T, bool>> b)
        {
            var parameter = a.Parameters[0];
            
            var bodyB = new ParameterReplacer(parameter).Visit(b.Body);

            var orExp = Expression.OrElse(a.Body, bodyB);
            
            return Expression.Lambda<System.Func<T, bool>>(orExp, parameter);
        }      
    }

    class ParameterReplacer : ExpressionVisitor
    {
        private readonly ParameterExpression _parameter;

        protected override Expression VisitParameter(ParameterExpression node) {
            // Every parameter node visited is swapped for the stored one, so a lambda nested
            // inside the second body would lose its own parameter as well.
            return base.VisitParameter(_parameter);
        }

        internal ParameterReplacer(ParameterExpression parameter) {
            _parameter = parameter;
        }
    }
}
