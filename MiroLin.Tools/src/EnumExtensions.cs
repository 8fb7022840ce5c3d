using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MiroLin.Tools
{
    public static class EnumExtensions
    {
        /// <summary>The enum member's name.</summary>
        public static string ToStringEnum(this Enum value) => value.ToString();

        /// <summary>The enum member's number, invariant, e.g. for SQL text.</summary>
        public static string ToStringEnumVal(this Enum value) => Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>The number of a boxed value of <paramref name="enumType"/>; null stays null.</summary>
        public static string ToStringEnumVal(this object value, Type enumType) => value == null ? null : ((Enum)Enum.ToObject(enumType, value)).ToStringEnumVal();

        /// <summary>True when every bit of <paramref name="flags"/> is set, like Enum.HasFlag.</summary>
        public static bool HasFlags<T>(this T value, T flags) where T : struct, Enum
            => (Convert.ToInt64(value) & Convert.ToInt64(flags)) == Convert.ToInt64(flags);

        public static IReadOnlyList<object> GetAvailableEnumValues(this Type enumType)
            => Enum.GetValues(enumType).Cast<object>().ToList();
    }

    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();

        public static bool NotContains<T>(this IEnumerable<T> source, T item) => !source.Contains(item);

        /// <summary>An untyped sequence as IEnumerable&lt;object&gt;; null for null or a non-sequence.</summary>
        public static IEnumerable<object> MakeTypedEnumerable(this object source) => (source as IEnumerable)?.Cast<object>();

        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TKey, TValue> create)
        {
            if (!dict.TryGetValue(key, out var value))
                dict[key] = value = create(key);
            return value;
        }

        public static TKey GetFirstKeyByValue<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> dict, TValue value)
            => dict.First(p => EqualityComparer<TValue>.Default.Equals(p.Value, value)).Key;
    }

    public static class ObjectExtensions
    {
        /// <summary>Value of a public instance property, read along a dotted path; null when a step is null.</summary>
        public static object GetPropertyValue(this object obj, string propertyPath)
        {
            foreach (var name in propertyPath.Split('.'))
            {
                if (obj == null) return null;
                obj = obj.GetType().GetPropertyOrRaise(name).GetValue(obj);
            }
            return obj;
        }

        public static bool IsNotNullOrEmptyString(this string s) => !string.IsNullOrEmpty(s);
    }

    public static class ExpressionPathExtensions
    {
        /// <summary>"x => x.A.B" gives "A.B" (a boxing conversion is looked through).</summary>
        public static string MemberWithoutInstance(this LambdaExpression expression) => expression.GetPropertyExpressionStringWithSkiped(1);

        public static string GetPropertyPathString<T, TProperty>(this Expression<Func<T, TProperty>> expression) => expression.MemberWithoutInstance();

        /// <summary>The dotted chain "x.A.B" of the lambda body without its first <paramref name="skip"/> parts.</summary>
        public static string GetPropertyExpressionStringWithSkiped(this LambdaExpression expression, int skip)
        {
            var parts = new List<string>();
            var e = expression.Body is UnaryExpression u ? u.Operand : expression.Body;
            for (; e is MemberExpression m; e = m.Expression)
                parts.Insert(0, m.Member.Name);
            if (e is ParameterExpression p)
                parts.Insert(0, p.Name);
            return string.Join(".", parts.Skip(skip));
        }
    }
}
