/*
 * Extension helpers for strings and primitive values: trimming runs of one character, trimming a
 * suffix, changing the case of the first letter, SHA-1 hashing, hex output of bytes, and
 * converting text into a value of a runtime Type. Parse is the core. The one-argument and generic
 * overloads both reach the out-bool overload, which unwraps Nullable, maps enum display names,
 * switches on the full type name for primitives and falls back to Json.NET for anything else. The
 * ToStringInvariant family formats numbers and dates with the invariant culture, while
 * ToStringCurrentC uses the current culture. No state is kept between calls.
 */
using System.Text;
using MiroLin.Tools;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace MiroLin.Tools {
    public static class StringExtentions {

        /// <summary>
        /// Removes every trailing copy of ch by walking l back from the last index; "ab--" with '-'
        /// stops at l = 1 and returns "ab". Null stays null.
        /// </summary>
        public static string TrimEndChar(this string str, char ch) {
            if (str == null)
                return null;

            var l = str.Length - 1;

            // The l >= 0 test comes first, so a string made only of ch ends at l = -1 and
            // Substring(0, 0) returns an empty string instead of reading before the start.
            while (l >= 0 && str[l] == ch)
                l--;

            return str.Substring(0, l + 1);
        }

        /// <summary>
        /// Counts leading copies of ch into s and returns the rest; len is the last index, so len -
        /// s + 1 equals Length - s. For "--ab" with '-' s is 2 and the result is "ab", and an
        /// all-ch string gives s = Length and an empty result.
        /// </summary>
        public static string TrimStartChar(this string str, char ch) {
            if (str == null)
                return null;

            var len = str.Length - 1;
            if (len < 0)
                return str;
            int s;
            for (s = 0; s < str.Length && str[s] == ch; s++) { }

            return str.Substring(s, len - s + 1);
        }

        /// <summary>
        /// Strips ch from both ends: s moves forward over leading copies, then e moves back but
        /// never below s, so the two never cross. For "-ab-" s = 1 and e = 2, giving "ab"; for "--"
        /// s ends at 2, the second loop does not run and Substring(2, 0) gives an empty string.
        /// </summary>
        public static string TrimChar(this string str, char ch) {
            if (str == null)
                return null;

            var e = str.Length - 1;

            if (e < 0)
                return str;

            var s = 0;
            while (s < str.Length && str[s] == ch)
                s++;

            while (e >= s && str[e] == ch)
                e--;

            return str.Substring(s, e - s + 1);
        }

        /// <summary>
        /// Null input is treated as empty. The suffix is matched with invariant-culture comparison
        /// and the text is cut at its last occurrence, so "file.txt.txt" with ".txt" gives
        /// "file.txt" and only one copy goes per call.
        /// </summary>
        public static string TrimEnd(this string str, string suffix) {
            str = str ?? string.Empty;
            return !str.EndsWith(suffix, StringComparison.InvariantCulture)
                ? str
                : str.Substring(0, str.LastIndexOf(suffix, StringComparison.InvariantCulture));
        }

        public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);

        /// <summary>
        /// Hex digits of the bytes, fit for a file or folder name.
        /// </summary>
        public static string ToSafeString(this byte[] bytes) => BitConverter.ToString(bytes).Replace("-", string.Empty);

        /// <summary>
        /// Hashes the UTF-8 bytes of the string into a 20-byte SHA-1 digest, which ToSafeString
        /// turns into 40 uppercase hex characters. A new hasher is created and disposed on each
        /// call, and a null string makes Encoding.UTF8.GetBytes throw.
        /// </summary>
        public static byte[] GetSHA1(this string str) {
            using (var sha1 = SHA1.Create()) 
                return sha1.ComputeHash(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Null or empty text returns null without an attempt. The success flag is dropped, so a
        /// failed primitive parse comes back as the type's default value, for example 0 for Int32.
        /// </summary>
        public static object Parse(this string str, Type type) {
            return !string.IsNullOrEmpty(str) ? Parse(str, type, out var ok) : null;
        }

        /// <summary>
        /// Converts text to a value of type, with ok telling whether that worked. Null or empty
        /// text returns null with ok false. Primitive failures return the boxed default with ok
        /// false, while enum and JSON failures surface as exceptions instead.
        /// </summary>
        public static object Parse(this string str, Type type, out bool ok) {
            ok = false;
            if (string.IsNullOrEmpty(str))
                return null;

            // Nullable<T> is unwrapped and parsed as T, and a failed inner parse becomes null, so
            // "abc" as int? gives null rather than 0.
            if (type.IsGenericTypeOf(typeof(Nullable<>))) {
                type = type.GetGenericArguments()[0];
                var a = Parse(str, type, out ok);
                return !ok ? null : a;
            }

            // Enum text may be a member name, a number, or the Name of a DisplayAttribute on a
            // member. Display names are compared after trimming and invariant upper-casing; on a
            // match str is swapped for the member name so Enum.Parse can resolve it.
            if (type.IsEnum) {
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static)) {
                    var fieldAttribute = field.GetCustomAttribute<DisplayAttribute>(false);
                    if (fieldAttribute == null || fieldAttribute.Name == null || fieldAttribute.Name.ToUpperInvariant().Trim() != str.ToUpperInvariant().Trim())
                        continue;

                    str = field.Name;
                    break;
                }
                // ok is set before Enum.Parse, which throws on text it cannot resolve rather than
                // returning. Enum.Parse is case-sensitive here, so only display names get the
                // case-insensitive match.
                ok = true;
                return Enum.Parse(type, str);
            }


            // Dispatch is by exact full type name, so only the listed types take these branches,
            // and types such as Single or Int16 fall through to the JSON branch. The numeric
            // TryParse calls use the current culture.
            var typeName = type.ToString();
            switch (typeName) {
                case "System.Boolean":
                    ok = bool.TryParse(str, out var bPrs);
                    return bPrs;
                case "System.Int32":
                    ok = int.TryParse(str, out var iPrs);
                    return iPrs;
                case "System.Decimal":
                    ok = decimal.TryParse(str, out var dPrs);
                    return dPrs;
                case "System.Double":
                    ok = double.TryParse(str, out var dbPrs);
                    return dbPrs;
                case "System.Int64":
                    ok = long.TryParse(str, out var lPrs);
                    return lPrs;
                case "System.Guid":
                    ok = Guid.TryParse(str, out var gPrs);
                    return gPrs;
                // Strings always succeed: they are trimmed, and whitespace-only input becomes an
                // empty string.
                case "System.String":
                    ok = true;
                    if (!string.IsNullOrWhiteSpace(str))
                        return str.Trim();

                    return string.Empty;
                case "System.DateTime":
                    // Every date and time pattern of the current culture is tried with
                    // TryParseExact, and AllowInnerWhite lets extra spaces appear inside the text.
                    ok = DateTime.TryParseExact(str, DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns(), CultureInfo.CurrentCulture, DateTimeStyles.AllowInnerWhite, out var dtPrs);
                    return dtPrs;
                case "System.Byte":
                    ok = byte.TryParse(str, out var bytePrs);
                    return bytePrs;
                default:
                    // Any other type is read as JSON, so a List<int> can come from "[1,2]". Any
                    // exception from deserialization is replaced by an ApplicationException that
                    // names the type.
                    try {
                        var jPrs = JsonConvert.DeserializeObject(str, type);
                        ok = true;
                        return jPrs;
                    }
                    catch (Exception) {
                        throw new ApplicationException($"Don't know how to parse '{type}'.");
                    }
            }
        }

        /// <summary>
        /// Null or empty text returns default(T); otherwise the boxed result is cast to T, so a
        /// failed int parse gives 0 and a failed int? parse gives null.
        /// </summary>
        public static T Parse<T>(this string str) {
            return !string.IsNullOrEmpty(str) ? (T)Parse(str, typeof(T)) : default;
        }
        /// <summary>
        /// Returns the text after the last divider, or an empty string when the input is null,
        /// empty or has no divider; "a.b.c" with '.' gives "c" and "a." gives an empty string.
        /// </summary>
        public static string LastPart(this string str, char divider) {
            var res = string.Empty;
            if (!string.IsNullOrEmpty(str) && str.Contains(divider)) res = str.Split(divider).LastOrDefault();

            return res;
        }

        /// <summary>
        /// Cuts to at most length characters. A negative length makes Substring throw for any
        /// non-null input, because the Length &lt;= length test then always fails.
        /// </summary>
        public static string TruncateMessage(this string srcString, int length) {
            if (srcString == null)
                return null;

            return srcString.Length <= length ? srcString : srcString.Substring(0, length);
        }

        /// <summary>
        /// Changes only the first character, with invariant casing, so "Name" becomes "name"; null
        /// and empty strings pass through unchanged.
        /// </summary>
        public static string LowerFirst(this string s) {
            if (s.IsNullOrEmpty())
                return s;
            var ss = s.ToCharArray();
            ss[0] = char.ToLowerInvariant(ss[0]);
            return new string(ss);
        }
        /// <summary>
        /// Mirror of LowerFirst: "name" becomes "Name".
        /// </summary>
        public static string UpperFirst(this string s) {
            if (s.IsNullOrEmpty())
                return s;
            var ss = s.ToCharArray();
            ss[0] = char.ToUpperInvariant(ss[0]);
            return new string(ss);
        }

        /// <summary>
        /// Wraps string.IsNullOrWhiteSpace so that it can be called on a null reference in
        /// extension-method form.
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string s) => string.IsNullOrWhiteSpace(s);

        #region toStringInvariant
        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this byte b)
            => b.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this byte b, string format)
            => b.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this sbyte sb)
            => sb.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this sbyte sb, string format)
            => sb.ToString(format, CultureInfo.InvariantCulture);

        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this short s)
            => s.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this short s, string format)
            => s.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this ushort us)
            => us.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this ushort us, string format)
            => us.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this long l)
            => l.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this long l, string format)
            => l.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this ulong ul)
            => ul.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this ulong ul, string format)
            => ul.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this int i)
            => i.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this int i, string format)
            => i.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this uint ui)
            => ui.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this uint ui, string format)
            => ui.ToString(format, CultureInfo.InvariantCulture);

        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this bool b)
            => b.ToString(CultureInfo.InvariantCulture);

        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this float f)
            => f.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this float f, string format)
            => f.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this double d)
            => d.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this double d, string format)
            => d.ToString(format, CultureInfo.InvariantCulture);

        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this decimal d)
            => d.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this decimal d, string format)
            => d.ToString(format, CultureInfo.InvariantCulture);

        /// <summary>ToString(CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this DateTime d)
            => d.ToString(CultureInfo.InvariantCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.InvariantCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringInvariant(this DateTime d, string format)
            => d.ToString(format, CultureInfo.InvariantCulture);


        /// <summary>ToString(CultureInfo.CurrentCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringCurrentC(this DateTime d)
            => d.ToString(CultureInfo.CurrentCulture);
        /// <summary>ToString(<paramref name="format"/>, CultureInfo.CurrentCulture)</summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string ToStringCurrentC(this DateTime d, string format)
            => d.ToString(format, CultureInfo.CurrentCulture);
        #endregion

    }
}
