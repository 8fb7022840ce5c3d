/*
 * Holds the settings that tell apart variations of one view model configuration (insert mode and a
 * controller parameter name prefix), with value equality over those two. It also offers static
 * helpers that build composite key strings joined by the "]].[[" delimiter. ToString returns the
 * hash code as invariant text, so it is a short label that different values can share.
 */
using System;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class BaseViewModelVariationParameters : IEquatable<BaseViewModelVariationParameters>
    {
        public const string Delimiter = "]].[[";
        /// <summary>
        /// Not part of equality or hashing; IsNotOwnedExtender in ViewModelFactory compares it with
        /// the configurator type to tell an owned extender.
        /// </summary>
        internal Type CurrentOwnedExtenderType { get; set; }

        public bool IsForInsert { get; set; }

        public string ControllerParameterNamePrefix { get; set; }

        public bool Equals(BaseViewModelVariationParameters other)
        {
            // The prefix compares with string ==, which is ordinal and case-sensitive;
            // CurrentOwnedExtenderType is ignored.
            return other != null
                   && IsForInsert == other.IsForInsert
                   && ControllerParameterNamePrefix == other.ControllerParameterNamePrefix;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var vmvArgs = obj as BaseViewModelVariationParameters;
            return vmvArgs != null && Equals(vmvArgs);
        }

        public static bool operator ==(BaseViewModelVariationParameters vmvParams1, BaseViewModelVariationParameters vmvParams2)
        {
            if ((object)vmvParams1 != null && (object)vmvParams2 != null)
            {
                return vmvParams1.Equals(vmvParams2);
            }
            return Equals(vmvParams1, vmvParams2);
        }

        public static bool operator !=(BaseViewModelVariationParameters vmvParams1, BaseViewModelVariationParameters vmvParams2)
        {
            if ((object)vmvParams1 != null && (object)vmvParams2 != null)
            {
                return !vmvParams1.Equals(vmvParams2);
            }

            return !Equals(vmvParams1, vmvParams2);
        }

        public override int GetHashCode()
        {
            // Example: IsForInsert true with no prefix gives 1 and false gives 0; with a prefix,
            // the prefix's string hash is added to that 1 or 0.
            return ControllerParameterNamePrefix == null
                ? GetIntFromBool(IsForInsert)
                : GetIntFromBool(IsForInsert) + ControllerParameterNamePrefix.GetHashCode();
        }

        public override string ToString()
        {
            return GetHashCode().ToStringInvariant();
        }

        public static int GetIntFromBool(bool isTrue)
        {
            return isTrue ? 1 : 0;
        }

        public static string GetTypeLongName(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // For a type T the result is T.AssemblyQualifiedName, then "]].[[", then T.FullName; a
            // null name concatenates as nothing.
            return type.AssemblyQualifiedName + Delimiter + type.FullName;
        }

        public static string GetKeyString(string[] strings)
        {
            if (strings == null)
            {
                throw new ArgumentNullException(nameof(strings));
            }

            var stringsCount = strings.Length;
            // An empty array returns the empty string without renting a builder.
            if (stringsCount <= 0)
            {
                return String.Empty;
            }

            var sb = PooledLargeStringBuilder.Get(1024);
            for (var stringsIndx = 0; stringsIndx < stringsCount; stringsIndx++)
            {
                // A null element appends nothing, so ["a", null] gives "a]].[[".
                sb.Append(strings[stringsIndx]).Append(Delimiter);
            }
            // Drops the delimiter after the last element: ["a", "b"] builds "a]].[[b]].[[" and
            // ends as "a]].[[b".
            sb.Length -= Delimiter.Length;

            // The builder goes back to the pool here, so sb must not be touched afterwards.
            return PooledLargeStringBuilder.GetStringAndRelease(sb);
        }

    }
}
