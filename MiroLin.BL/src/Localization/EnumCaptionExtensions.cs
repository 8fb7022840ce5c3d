using System;

namespace MiroLin.BL.Localization
{
    public static class EnumCaptionExtensions
    {
        /// <summary>The localized caption of an enum value (see LocalizationHelper.GetEnumElementCaption).</summary>
        public static string GetEnumElementCaption<TEnum>(this TEnum enumVal) where TEnum : struct, Enum =>
            LocalizationHelper.GetEnumElementCaption<TEnum>(enumVal);
    }
}
