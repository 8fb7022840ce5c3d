/*
 * Builds combined predicate expressions: OR joins both bodies under q's first parameter, while AND
 * keeps q's parameters and calls f through an Invoke node.
 */
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
  internal static class RecExrpessionExtension
  {
    public static Expression<Func<T, bool>> CombineORIdExpression<T>(this Expression<Func<T, bool>> q, Expression<Func<T, bool>> f)
    {
      return Expression.Lambda<Func<T, bool>>(
        Expression.OrElse(q.Body, f.Body),
        q.Parameters[0]);
    }

    public static Expression<Func<T, bool>> CombineANDIdExpression<T>(this Expression<Func<T, bool>> q, Expression<Func<T, bool>> f)
    {
      // Invoke applies f to q's own parameters, so f's lambda parameter does not have to be the
      // same object as q's.
      var invokedExpr = Expression.Invoke(f, q.Parameters);
      return Expression.Lambda<Func<T, bool>>
        (Expression.AndAlso(q.Body, invokedExpr), q.Parameters);
    }
  }
}
