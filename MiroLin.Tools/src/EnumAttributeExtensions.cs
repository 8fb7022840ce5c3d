using System;
using System.Reflection;

namespace MiroLin.Tools
{
    public static class EnumAttributeExtensions
    {
        /// <summary>The attribute of type TAttribute on the enum member's field; null when it has none.</summary>
        public static TAttribute GetAttribute<TAttribute, TEnum>(this TEnum value) where TAttribute : Attribute where TEnum : struct, Enum
            => typeof(TEnum).GetField(value.ToString())?.GetCustomAttribute<TAttribute>();
    }
}
