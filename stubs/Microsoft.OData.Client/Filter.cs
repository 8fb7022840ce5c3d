// Stand-in for Microsoft.OData.Client: turns LINQ predicates and keys into OData v4 $filter/$orderby text and literals.
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.OData.Client
{
    internal static class Filter
    {
        public static string Translate(Expression e)
        {
            if (!Uses(e, typeof(ParameterExpression))) return ODataLiteral.Format(Evaluate(e));
            switch (e)
            {
                case BinaryExpression b when Operators.ContainsKey(b.NodeType):
                    return "(" + Translate(b.Left) + " " + Operators[b.NodeType] + " " + Translate(b.Right) + ")";
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return "not (" + Translate(u.Operand) + ")";
                case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked:
                    return Translate(u.Operand);
                case MemberExpression m when m.Expression is ParameterExpression:
                    return Name(m.Member);
                case MemberExpression m:
                    return Translate(m.Expression) + "/" + Name(m.Member);
            }
            // Method calls such as string Contains or StartsWith, and arithmetic, end here,
            // whereas the library turns them into OData functions (contains, startswith) and
            // operators (add, sub).
            throw new NotSupportedException("Not translatable to $filter: " + e);
        }

        private static readonly System.Collections.Generic.Dictionary<ExpressionType, string> Operators = new System.Collections.Generic.Dictionary<ExpressionType, string>
        {
            { ExpressionType.Equal, "eq" }, { ExpressionType.NotEqual, "ne" }, { ExpressionType.GreaterThan, "gt" }, { ExpressionType.GreaterThanOrEqual, "ge" },
            { ExpressionType.LessThan, "lt" }, { ExpressionType.LessThanOrEqual, "le" }, { ExpressionType.AndAlso, "and" }, { ExpressionType.OrElse, "or" },
        };

        private static string Name(MemberInfo m) => m.GetCustomAttribute<OriginalNameAttribute>()?.OriginalName ?? m.Name;

        public static object Evaluate(Expression e) => e is ConstantExpression c ? c.Value : Expression.Lambda(e).Compile().DynamicInvoke();

        private static bool Uses(Expression e, Type nodeType)
        {
            var found = false;
            new Finder(x => found |= nodeType.IsInstanceOfType(x)).Visit(e);
            return found;
        }

        private sealed class Finder : ExpressionVisitor
        {
            private readonly Action<Expression> _seen;
            public Finder(Action<Expression> seen) { _seen = seen; }
            public override Expression Visit(Expression node) { if (node != null) _seen(node); return base.Visit(node); }
        }
    }

    internal static class ODataLiteral
    {
        public static string Format(object v)
        {
            switch (v)
            {
                case null: return "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "true" : "false";
                // A DateTimeOffset comes out in the invariant general pattern and an enum as its
                // bare name, whereas OData v4 and the library write ISO 8601 and
                // Namespace.Type'Name'.
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
            }
            return v.ToString();
        }
    }
}
