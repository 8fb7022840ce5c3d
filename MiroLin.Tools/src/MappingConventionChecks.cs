/*
 * Convention checks on property metadata. GetPropertyName pulls a property name out of a
 * description string. The IsDateWithTime overloads decide whether a date member carries a time.
 * They go first by a display format string, read from the member's DisplayFormatAttribute or
 * passed in, and otherwise by whether the name ends in "DateTime". The rest test fixed names or
 * look a type up in fixed lists of numeric types.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace MiroLin.Tools
{
    public static class MappingConventionChecks
    {
        static readonly Type[] _idIntegrals = new Type[] { typeof(short), typeof(int), typeof(long) };
        static readonly Type[] _integrals = new Type[] { typeof(sbyte), typeof(short), typeof(int), typeof(long), typeof(byte), typeof(ushort), typeof(uint), typeof(ulong) };
        static readonly Type[] _numberTypes = new Type[] { typeof(sbyte), typeof(short), typeof(int), typeof(long), typeof(byte), typeof(ushort), typeof(uint), typeof(ulong), typeof(float),
            typeof(double), typeof(decimal) };

        public static string GetPropertyName(string propertyDescription)
        {
            // Takes the last word after a '#' that ends the string, skipping any dotted prefixes:
            // "Order#Customer.Name" gives "Name". Without a match, the result is an empty string.
            var match = Regex.Match(propertyDescription, @"#(\w+\.)*(\w+)$", RegexOptions.Compiled);
            if (!match.Success) return string.Empty;
            return match.Groups[2].Value;
        }

        static bool IsDateWithTimeByAttribute(String displayFormatString)
        {
            // Any 'h' or 'H', a lowercase 'm' or 's', or "zz" counts as a time part. So
            // "dd.MM.yyyy" gives false and "dd.MM.yyyy HH:mm" gives true; an uppercase 'M' alone
            // does not count.
            if (displayFormatString.IndexOf("h", StringComparison.OrdinalIgnoreCase) != -1 || displayFormatString.Contains("m") || displayFormatString.Contains("s") || displayFormatString.Contains("zz"))
                return true;
            return false;
        }

        public static bool IsDateWithTime(String displayFormatString, String propertyName)
        {
            // A blank format falls back to the name rule, and a null name becomes an empty one,
            // which gives false.
            if (string.IsNullOrWhiteSpace(displayFormatString))
                return IsDateWithTime(propertyName ?? string.Empty);
            return IsDateWithTimeByAttribute(displayFormatString);
        }

        public static bool IsDateWithTime(this MemberInfo dateProperty)
        {
            if (dateProperty == null)
                throw new ArgumentNullException(nameof(dateProperty));

            // Only a DisplayFormatAttribute with a non-null format decides here; an empty format
            // string yields false rather than falling back to the name.
            if (dateProperty.GetCustomAttributes(typeof(DisplayFormatAttribute)).FirstOrDefault() is DisplayFormatAttribute attr
                && attr.DataFormatString != null)
                return IsDateWithTimeByAttribute(attr.DataFormatString);

            return IsDateWithTime(dateProperty.Name);
        }

        public static bool IsDateWithTime(this Type entityType, String propertyName)
        {
            // A null type or a name with no member gives false; the first member of that name is
            // checked, whatever kind of member it is.
            var entityPropertyInfo = entityType?.GetMember(propertyName).FirstOrDefault();
            return entityPropertyInfo != null && IsDateWithTime(entityPropertyInfo);
        }

        static bool IsDateWithTime(String propertyName)
        {
            if (propertyName == null)
                throw new ArgumentNullException(nameof(propertyName));
            return propertyName.EndsWith("DateTime", StringComparison.InvariantCulture);
        }

        public static bool IsStringClob(MemberInfo property)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));
            return property.Name == "Notes";
        }

        public static bool IsFilteredAsString(Type entityType, String propertyName)
        {
            return entityType?.FullName == "BRADEREX.GeneralSetup.BL.AccountIdentifier"
                && new string[] { "Iban", "FreeForm", "Local" }.Contains(propertyName);
        }

        public static bool IsIdIntegral(Type propertyType)
        {
            // Exact type match, so unlike IsNumber a Nullable<int> is not accepted; IsIntegral
            // behaves the same way.
            return _idIntegrals.Contains(propertyType);
        }

        public static bool IsIntegral(Type propertyType)
        {
            return _integrals.Contains(propertyType);
        }

        public static bool IsNumber(Type propertyType)
        {
            var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            return _numberTypes.Contains(type);
        }



    }
}
