/*
 * Compares two values by their public fields, read through reflection, so that Distinct and
 * similar operations treat separate instances with equal field values as the same; GetHashCode
 * combines those same fields so that equal values hash alike.
 */
using System.Collections.Generic;

namespace MiroLin.Tools
{
    public class FieldComparer<T> : IEqualityComparer<T>
    {
        public bool Equals(T x, T y)
        {
            // Two nulls are equal, and a null against a value is not.
            if (x == null || y == null)
            {
                return x == null && y == null;
            }

            foreach (var field in x.GetType().GetFields())
            {
                var firstValue = field.GetValue(x);
                var secondValue = field.GetValue(y);

                if (firstValue == null && secondValue == null)
                {
                    continue;
                }
                    
                if (firstValue == null || secondValue == null)
                {
                    return false;
                }

                if (!firstValue.Equals(secondValue))
                {
                    return false;
                }
            }
            return true;
        }

        public int GetHashCode(T obj)
        {
            int? hash = null;
            // XORs the hash of each field and counts a null field as 0, so field hashes 5 and 3
            // give 6, and a type with no public fields gives 0.
            foreach (var field in obj.GetType().GetFields())
            {
                var value = field.GetValue(obj);
                var valueHash = value?.GetHashCode() ?? 0;
                if (hash != null)
                {
                    hash = hash ^ valueHash;
                }
                else
                {
                    hash = valueHash;
                }
            }
            return hash.GetValueOrDefault();

        }
    }
}
