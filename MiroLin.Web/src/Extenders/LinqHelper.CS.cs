/*
 * Turns a member-access lambda such as x => x.A.B into the dotted path "A.B". It collects member
 * expressions from the outermost inward until it reaches a node that is not a member access, then
 * reverses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Web.Extenders
{
    public static class LinqHelper
    {
		public static string GetFullPropertyNameFromExpression<TEntity, TId, TRes>(
			Expression<Func<EntityWithExtenders<TEntity, TId>, TRes>> expr)
			where TEntity : class, IEntity<TId>
			where TId : IEquatable<TId>
		{
			if (expr == null)
				throw new ArgumentNullException("expr");

			// A body that is not a member expression gives an empty string.
			return String.Join(".", GetExpression(expr.Body as MemberExpression)
				.Select(e => e.Member.Name).Reverse().ToArray());
		}

		private static IEnumerable<MemberExpression> GetExpression(MemberExpression expr)
		{
			while (expr != null)
			{
				yield return expr;
				expr = expr.Expression as MemberExpression;
			}
		}
    }
}
