/*
 * Resolves the name of the member or method that a lambda body reads or calls, unwrapping
 * conversions such as the boxing in Func<T, object> lambdas.
 */
using System;
using System.Linq.Expressions;

namespace MiroLin.Tools
{
    /// <summary>Names the member a lambda such as x => x.Prop reads (a boxing conversion is looked through).</summary>
    public static class StaticReflection
    {
        public static string GetMemberName<T>(this Expression<Func<T, object>> expression) => GetMemberName(expression.Body);
        public static string GetMemberName<T, TValue>(this Expression<Func<T, TValue>> expression) => GetMemberName(expression.Body);

        private static string GetMemberName(Expression body)
        {
            switch (body)
            {
                case MemberExpression m: return m.Member.Name;
                case MethodCallExpression c: return c.Method.Name;
                // A unary node, e.g. Convert(x.Id) for an int Id boxed to object, is unwrapped
                // recursively to reach the member.
                case UnaryExpression u: return GetMemberName(u.Operand);
                default: throw new ArgumentException("Not a member access: " + body, nameof(body));
            }
        }
    }
}
