using System;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.BL.Setup
{
	internal static class RecExrpessionExtension
	{
		/// <summary>
		/// The body of f is used as is with q's parameter, so both lambdas must share the same
		/// ParameterExpression, or the result refers to an unbound parameter.
		/// </summary>
		public static Expression<Func<T, bool>> CombineORIdExpression<T>(this Expression<Func<T, bool>> q, Expression<Func<T, bool>> f)
		{
			var resbody = Expression.OrElse(q.Body, f.Body);
			return Expression.Lambda<Func<T, bool>>(resbody, q.Parameters[0]);
		}

		/// <summary>
		/// Invoke rebinds f to q's parameter, so unlike the OR variant this works with
		/// independently built lambdas. The invocation node may not be supported by every LINQ
		/// provider.
		/// </summary>
		public static Expression<Func<T, bool>> CombineANDIdExpression<T>(this Expression<Func<T, bool>> q, Expression<Func<T, bool>> f)
		{
			//first we invoke body of the "f" lambda with actual parameters from "q" lambda
			var invokedExpr = Expression.Invoke(f, q.Parameters);
			//combine invocation result with "q" body
			var resultBody = Expression.AndAlso(q.Body, invokedExpr);
			//create new lambda with combined bodies and "q" lambda parameters
			return Expression.Lambda<Func<T, bool>>(resultBody, q.Parameters);
		}
	}
}
