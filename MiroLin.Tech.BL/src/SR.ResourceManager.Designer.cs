namespace MiroLin.Tech.BL
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Localized strings
    /// </summary>
    public partial class SR
    {
        public partial class Keys_SR
        {
            public static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("MiroLin.Tech.BL.SR.srt", typeof(SR).Assembly);

            public static global::System.String GetString(global::System.String key)
            {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0)
                {
                    return resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
                }
                return "l:" + key;
            }
            public static global::System.String GetString(global::System.String key, params Object[] args)
            {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() != 0)
                {
                    return "l:" + key;
                }
                return String.Format(resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
            }
        }
    }
}
