/*
 * Extracts member information from lambda expressions. ToMemberExpression reads the lambda body as
 * a member access, also looking through one unary node wrapping it. MemberWithoutInstance builds
 * on that result and returns the member path without the lambda parameter. IsBindable only checks
 * whether the body is a member access or the parameter itself.
 */
using System;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Extensions
{
    /// <summary>
    /// Expression Extensions
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// gets member from given expression
        /// </summary>
        /// <param name="expression">given expression</param>
        /// <returns></returns>
        public static string MemberWithoutInstance(this LambdaExpression expression)
        {
            var memberExp = ToMemberExpression(expression);
            if (memberExp == null) return null;

            // A single-level access such as x => x.Name returns just the member name.
            if (memberExp.Expression.NodeType != ExpressionType.MemberAccess)
                return memberExp.Member.Name;

            MemberExpression subExp = (MemberExpression)memberExp.Expression;
            // Walks down the chain to the innermost member access, whose target is then cast to
            // the parameter; for x => x.Address.City it stops at x.Address.
            while (subExp.Expression.NodeType == ExpressionType.MemberAccess)
                subExp = (MemberExpression)subExp.Expression;

            ParameterExpression innerParameter = (ParameterExpression)subExp.Expression;
            // Drops the parameter name plus the dot from the expression text, so x.Address.City
            // gives Address.City.
            return memberExp.ToString().Substring(innerParameter.Name.Length + 1);
        }

        /// <summary>
        /// checks if a given expression is bindable or not
        /// </summary>
        /// <param name="expression">given expression</param>
        /// <returns></returns>
        public static bool IsBindable(this LambdaExpression expression)
        {
            if (expression == null) throw new ArgumentNullException("expression");

            ExpressionType kind = expression.Body.NodeType;
            if (kind == ExpressionType.MemberAccess || kind == ExpressionType.Parameter)
                return true;

            return false;
        }

        /// <summary>
        /// converts expression to MemberExpression
        /// </summary>
        /// <param name="expression">given expression</param>
        public static MemberExpression ToMemberExpression(this LambdaExpression expression)
        {
            if (expression == null) throw new ArgumentNullException("expression");

            MemberExpression memberExpression = expression.Body as MemberExpression;
            if (memberExpression != null) return memberExpression;

            UnaryExpression unaryExpression = expression.Body as UnaryExpression;
            // Covers bodies like x => (object)x.Id, where a value-type member is wrapped in a
            // conversion node.
            if (unaryExpression != null) memberExpression = unaryExpression.Operand as MemberExpression;
            return memberExpression;
        }
    }
}
