using System;

namespace MiroLin.Tools
{
    public static class NullableExtensions
    {
        /// <summary>
        /// Checks a nullable value type to see if it's null or it's value is equal to the default for the underlying value type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val"></param>
        /// <returns>True if null, or if non-null and value equals the default value of type T, or False when non-null and value other than default for type T.</returns>
        public static bool IsNullOrDefault<T>(this T? val)
            where T : struct
        {
            // A non-null value is also treated as empty when it equals default(T), e.g. 0 for int
            // or false for bool.
            if (val.HasValue)
            {
                return val.Value.Equals(default(T));
            }

            return true;
        }

        /// <summary>
        /// Checks if a type matches T or Nullable&lt;T&gt;
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="compareType"></param>
        /// <returns>True when a non-nullable or nullable type is passed.</returns>
        public static bool IsOfTypeOrItsNullable<T>(this Type compareType)
            where T : struct
        {
            if (compareType is null)
            {
                throw new ArgumentNullException(nameof(compareType));
            }

            // Only T and Nullable<T> match exactly; derived or convertible types never do.
            return compareType == typeof(T) || compareType == typeof(Nullable<T>);
        }
    }
}
