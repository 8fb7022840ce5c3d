namespace BRADEREX.Cash.BL {
    public partial class SR {


        public partial class Keys_SR {

            public static string GetString(string key) {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0) {
                    return resourceManager.GetString(key,
                        MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
                }

                return "l:" + key;
            }

            public static string GetString(string key, object[] args) {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() != 0) {
                    return "l:" + key;
                }

                return string.Format(resourceManager.GetString(key,
                    MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
            }

            public static System.Resources.ResourceManager resourceManager =
                new System.Resources.ResourceManager("BRADEREX.Cash.BL.SR.srt", typeof(SR).Assembly);
        }
    }
}
