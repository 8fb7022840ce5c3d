// Stand-in for FastEnum: enum values, names, members and strict parsing, cached per enum type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FastEnumUtility
{
    /// <summary>
    /// Member here carries only Value and Name; the library's member also exposes the field's
    /// FieldInfo and its EnumMember attribute.
    /// </summary>
    public sealed class Member<T> where T : struct, Enum
    {
        internal Member(T value) { Value = value; Name = value.ToString(); }
        public T Value { get; }
        public string Name { get; }
    }

    public static class FastEnum
    {
        static class Cache<T> where T : struct, Enum
        {
            public static readonly T[] Values = (T[])Enum.GetValues(typeof(T));
            public static readonly string[] Names = Enum.GetNames(typeof(T));
            public static readonly Member<T>[] Members = Values.Select(v => new Member<T>(v)).ToArray();
        }

        public static IReadOnlyList<T> GetValues<T>() where T : struct, Enum => Cache<T>.Values;
        public static IReadOnlyList<string> GetNames<T>() where T : struct, Enum => Cache<T>.Names;
        public static IReadOnlyList<Member<T>> GetMembers<T>() where T : struct, Enum => Cache<T>.Members;
        public static Type GetUnderlyingType<T>() where T : struct, Enum => Enum.GetUnderlyingType(typeof(T));
        public static string GetName<T>(T value) where T : struct, Enum => Enum.GetName(typeof(T), value);

        /// <summary>Parses a member name or a number (as System.Enum does, a number need not name a member, e.g. a flags combination); anything else throws.</summary>
        public static T Parse<T>(string value) where T : struct, Enum => Parse<T>(value, false);

        public static T Parse<T>(string value, bool ignoreCase) where T : struct, Enum
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            if (TryParse(value, ignoreCase, out T result)) return result;
            throw new ArgumentException($"'{value}' is not a member of {typeof(T).Name}", nameof(value));
        }

        public static bool TryParse<T>(string value, out T result) where T : struct, Enum => TryParse(value, false, out result);

        public static bool TryParse<T>(string value, bool ignoreCase, out T result) where T : struct, Enum
        {
            if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value, ignoreCase, out result) && (char.IsDigit(value[0]) || value[0] == '-' || Enum.IsDefined(typeof(T), result)))
                return true;
            result = default;
            return false;
        }
    }
}
