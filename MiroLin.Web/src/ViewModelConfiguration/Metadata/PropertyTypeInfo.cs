/*
 * Pairs a Type with a nesting level and gives instances value equality over both. CompareTo
 * returns only 0 or 1, so the ordering operators mostly reduce to equality and null checks.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
    public class PropertyTypeInfo : IComparable
    {
        public Type Type { get; }
        public int Level { get; }

        private PropertyTypeInfo()
        {
        }

        public PropertyTypeInfo(int level, Type type)
        {
            Level = level;
            Type = type ?? throw new ArgumentNullException(nameof(type));
        }

        public PropertyTypeInfo(string ownerName, Type type)
        {
            // Level is the dot-separated segment count of the owner name plus one, so "A.B" gives
            // 3; a null owner gives 0.
            Level = ownerName?.Split(new char[] { '.' }).Length + 1 ?? 0;
            Type = type ?? throw new ArgumentNullException(nameof(type));
        }


        public int CompareTo(object obj)
        {
            // The exact type check makes instances of derived types compare as unequal (1).
            if (obj == null || obj.GetType() != typeof(PropertyTypeInfo))
            {
                return 1; // No comparation
            }

            if (obj is PropertyTypeInfo other)
            {
                if (Type != other.Type || Level != other.Level)
                {
                    return 1; // Can't compare
                }

                return 0; // Equal
            }

            throw new ArgumentException("obj is not a PropertyTypeInfo");
        }

        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            // Equal instances share Type and Level, so their hashes match; level 0 hashes every
            // type to 0.
            return Type.GetHashCode() * Level;
        }

        public static bool operator ==(PropertyTypeInfo left, PropertyTypeInfo right)
        {
            return left is null ? right is null : left.Equals(right);
        }

        public static bool operator !=(PropertyTypeInfo left, PropertyTypeInfo right)
        {
            return !(left == right);
        }

        public static bool operator <(PropertyTypeInfo left, PropertyTypeInfo right)
        {
            // CompareTo never returns a negative value, so this is true only when left is null and
            // right is not.
            return left is null ? right is object : left.CompareTo(right) < 0;
        }

        public static bool operator <=(PropertyTypeInfo left, PropertyTypeInfo right)
        {
            return left is null || left.CompareTo(right) <= 0;
        }

        public static bool operator >(PropertyTypeInfo left, PropertyTypeInfo right)
        {
            // True for a non-null left whenever right is null or differs in Type or Level.
            return left is object && left.CompareTo(right) > 0;
        }

        public static bool operator >=(PropertyTypeInfo left, PropertyTypeInfo right)
        {
            return left is null ? right is null : left.CompareTo(right) >= 0;
        }
    }
}
