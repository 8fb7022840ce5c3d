/*
 * Builds a predicate lambda from a stored filter setting. Build walks the property path from a
 * parameter of the root entity type, converts the filter text into a constant of the property's
 * type, and then picks a comparison, a string Contains call or a Like call. For comparisons, IsNot
 * swaps in the complementary operator instead of wrapping the result in Not, while Contains and
 * Like are wrapped in Not. Operators that are neither comparisons nor Contains or Like produce a
 * constant false.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using NHibernate.Linq;

namespace MiroLin.OData.Expressions
{
    /// <summary>
    /// Turns a stored filter setting into a lambda of the form entity =&gt; condition over the root
    /// entity type.
    /// </summary>
    internal static class PredefinedFilterExpressionBuilder
    {
        /// <summary>
        /// Build checks this table first, so any operator listed here takes the binary comparison
        /// path.
        /// </summary>
        private static readonly IReadOnlyDictionary<FilterOperator, ExpressionType> _filterOperatorMapping =
            new Dictionary<FilterOperator, ExpressionType>
            {
                { FilterOperator.Equal, ExpressionType.Equal },
                { FilterOperator.GreaterThan, ExpressionType.GreaterThan },
                { FilterOperator.GreaterThanOrEqual, ExpressionType.GreaterThanOrEqual },
                { FilterOperator.LessThan, ExpressionType.LessThan },
                { FilterOperator.LessThanOrEqual, ExpressionType.LessThanOrEqual },
            };

        /// <summary>
        /// Each operator's logical complement, used when IsNot is set. For example, NOT (x &gt; 5)
        /// becomes x &lt;= 5.
        /// </summary>
        private static readonly IReadOnlyDictionary<ExpressionType, ExpressionType> _oppositeTypeMap =
            new Dictionary<ExpressionType, ExpressionType>
            {
                { ExpressionType.Equal, ExpressionType.NotEqual },
                { ExpressionType.GreaterThan, ExpressionType.LessThanOrEqual },
                { ExpressionType.GreaterThanOrEqual, ExpressionType.LessThan },
                { ExpressionType.LessThan, ExpressionType.GreaterThanOrEqual },
                { ExpressionType.LessThanOrEqual, ExpressionType.GreaterThan },
            };

        /// <summary>
        /// The instance string.Contains(string) is looked up by exact signature, so the final
        /// property in the path must be a string, or Expression.Call throws.
        /// </summary>
        private static readonly MethodInfo _containsMethod = typeof(String).GetMethod(
            "Contains",
            BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null,
            new Type[] { typeof(String) }, null);

        /// <summary>
        /// Like is static, so GetCallExpression passes the selector as its first argument and the
        /// pattern as its second.
        /// </summary>
        private static readonly MethodInfo _likeMethod = typeof(SqlMethods).GetMethod(
            "Like",
            BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly,
            null,
            new Type[] { typeof(string), typeof(string) }, null);

        internal static LambdaExpression Build(EntityFilterParameter parameter)
        {
            // The dotted path is walked one member at a time. For example, "Owner.Name" gives
            // entity.Owner.Name.
            string[] propertyNames = parameter.GetPropertyPathInfo().PropertyPathFromRoot.Split('.');

            ParameterExpression pe = Expression.Parameter(parameter.GetPropertyPathInfo().RootEntityType, "entity");
            Expression propertyAccess = pe;
            // Split always returns at least one element, so the loop runs at least once and
            // selector ends up holding the last member access.
            MemberExpression selector = null;
            foreach (string propertyName in propertyNames)
            {
                selector = Expression.PropertyOrField(propertyAccess, propertyName);
                propertyAccess = selector;
            }

            // The constant is typed as the property's declared type, so both operands match when
            // MakeBinary or Expression.Call combines them.
            Expression constExpr = GetConvertedFilterValue(parameter.GetPropertyPathInfo().PropertyType, parameter.FilterPropertyValue);

            Expression binaryExpression = null;
            Expression callMethod = null;

            // Contains and Like are built only when a value was given. Any case that builds
            // nothing yields a constant false, which matches no rows.
            if (_filterOperatorMapping.ContainsKey(parameter.Operator))
                binaryExpression = GetBinaryExpression(parameter.Operator, parameter.IsNot, selector, constExpr);
            else if (parameter.Operator == FilterOperator.Contains && !(constExpr is DefaultExpression))
                callMethod = parameter.IsNot ? Expression.Not(GetCallExpression(selector, _containsMethod, constExpr)) : GetCallExpression(selector, _containsMethod, constExpr);
            else if (parameter.Operator == FilterOperator.Like && !(constExpr is DefaultExpression))
                callMethod = parameter.IsNot ? Expression.Not(GetCallExpression(selector, _likeMethod, constExpr)) : GetCallExpression(selector, _likeMethod, constExpr);

            // A comparison wins over a call, and the constant false is used only when neither was
            // built.
            return Expression.Lambda(binaryExpression ?? callMethod ?? Expression.Constant(false), pe);
        }

        private static Expression GetCallExpression(MemberExpression selector, MethodInfo method, Expression constExpr)
        {
            // For a static method the selector becomes the first argument. For an instance method
            // it becomes the target of the call.
            if (method.IsStatic)
                return Expression.Call(method, selector, constExpr);

            return Expression.Call(selector, method, constExpr);
        }

        private static Expression GetConvertedFilterValue(Type type, string filterValue)
        {
            // A missing value becomes default(T), for example 0 for int or null for string.
            if (string.IsNullOrEmpty(filterValue))
                return Expression.Default(type);

            // Convert.ChangeType cannot target Nullable<T>, so the value is converted to the
            // underlying type, for example int for int?, and then typed back as the nullable type.
            Type valueType = Nullable.GetUnderlyingType(type) ?? type;
            // A DateTime value must contain '#', and only the text between the first and second
            // '#' is converted. Without '#', indexing [1] throws. Conversion uses the current
            // culture.
            return Expression.Constant(
                    Convert.ChangeType(
                        valueType == typeof(DateTime) ? filterValue.Split('#')[1] : filterValue,
                        valueType),
                    type);
        }

        private static Expression GetBinaryExpression(FilterOperator @operator, bool isNot, Expression selector, Expression constExpr)
        {
            // Only the operators in the mapping above are supported here.
            if (!_filterOperatorMapping.TryGetValue(@operator, out ExpressionType type))
                throw new NotImplementedException($"Operation {@operator.ToStringEnum()} is not implemented");

            // With IsNot, Equal becomes NotEqual through the complement table. MakeBinary throws
            // if the property type does not define the operator.
            return Expression.MakeBinary(isNot ? _oppositeTypeMap[type] : type, selector, constExpr);
        }
    }
}
