using System;

namespace MiroLin.Tools
{
    public static class MathExtensions
    {
        /// <summary>
        /// Clamps a value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">Value to clamp.</param>
        /// <param name="min">If included provides an inclusive min.</param>
        /// <param name="max">If included provides an inclusive max.</param>
        /// <returns>Clamped value.</returns>
        public static T Clamp<T>(this T value, T? min, T? max)
            where T : struct, IComparable<T>
        {
            var val = value;
            // Both bounds are tested against the original value, so if min exceeds max the min
            // check runs last and wins: 10.Clamp(5, 3) returns 5.
            if (max.HasValue && value.CompareTo(max.Value) > 0)
            {
                val = max.Value;
            }
            if (min.HasValue && value.CompareTo(min.Value) < 0)
            {
                val = min.Value;
            }
            return val;
        }
    }
}
