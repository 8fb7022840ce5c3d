using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace MiroLin.Tech.BL.Localization
{
    /// <summary>The current user's culture (LocalizationHelper.CurrentUserCultureInfo) and the formats that follow from it.</summary>
    public static class UserCultureLocalizationHelper
    {
        public static LocalCultureEnum[] SupportedLanguages { get; } = (LocalCultureEnum[])Enum.GetValues(typeof(LocalCultureEnum));

        /// <summary>The language can be chosen when more than one is supported.</summary>
        public static bool IsEnabled => SupportedLanguages.Length > 1;

        /// <summary>
        /// Switches the session's culture when userCode is the signed-in user; with save the choice is also stored on his
        /// personal profile.
        /// </summary>
        public static bool TrySwitchCulture(LocalCultureEnum culture, string userCode, bool save = false)
        {
            var user = IocContainer.Get<Users.IUserSession>().CurrentUser?.Entity;
            if (user == null || user.Code != userCode) return false;
            IocContainer.GetUserLocalization().CultureInfo = GetCultureInfoFromEnum(culture);
            ClearRegionaSettingsCache();
            if (save && user.PrivateProfile != null)
                IocContainer.Get<Settings.LocalCultureEnumSetting>().SetValueFor(culture, Settings.SettingDefLevel.User, user.PrivateProfile.Id);
            return true;
        }

        public static CultureInfo GetDefaultCultureInfo() => CultureInfo.GetCultureInfo("en-US");

        public static CultureInfo GetCurrentCulture(bool defaultIfNotSpecified = true) =>
            LocalizationHelper.CurrentUserCultureInfo ?? (defaultIfNotSpecified ? GetDefaultCultureInfo() : null);

        /// <summary>The culture dates and numbers are shown in.</summary>
        public static CultureInfo GetDateNumberCulture() => GetCurrentCulture();

        public static void ClearRegionaSettingsCache() => PerUsageOperationCache.ClearCurrentUserCultureInfoCache();

        public static string ShortDateFormat => GetDateNumberCulture().DateTimeFormat.ShortDatePattern;
        public static string ShortTimeFormat => GetDateNumberCulture().DateTimeFormat.ShortTimePattern;
        public static string ShortDateWithTimeFormat => ShortDateFormat + " " + ShortTimeFormat;
        public static string SortDayMonthFormat => GetDateNumberCulture().DateTimeFormat.MonthDayPattern;

        public static string GetDecimalString(decimal amount, byte decimalsNumber) =>
            amount.ToString("N" + decimalsNumber.ToString(CultureInfo.InvariantCulture), GetDateNumberCulture());

        public static CultureInfo GetCultureInfoFromString(string langCode) => CultureInfo.GetCultureInfo(langCode);

        /// <summary>Mono knows Spanish only by its modern sort (es-ES, 3082), not by 1034 (traditional sort).</summary>
        public static CultureInfo GetCultureInfoFromEnum(LocalCultureEnum culture) => culture == LocalCultureEnum.Spanish ? CultureInfo.GetCultureInfo("es-ES") : CultureInfo.GetCultureInfo((int)culture);

        /// <summary>The supported language of the LCID (Spanish also by es-ES's modern sort, the culture it is switched to), else the default one.</summary>
        public static LocalCultureEnum GetCultureEnumByLCID(int lcid) =>
            lcid == GetCultureInfoFromEnum(LocalCultureEnum.Spanish).LCID ? LocalCultureEnum.Spanish :
            Enum.IsDefined(typeof(LocalCultureEnum), lcid) ? (LocalCultureEnum)lcid : (LocalCultureEnum)GetDefaultCultureInfo().LCID;

        /// <summary>Cookie that keeps the language (its LCID) of a user not signed in.</summary>
        public const string LANG_COOKIE = "lang";

        /// <summary>The supported language of the "lang" cookie, else the default one.</summary>
        public static CultureInfo GetCookiesCulture() =>
            int.TryParse(System.Web.HttpContext.Current?.Request.Cookies.Get(LANG_COOKIE)?.Value, out var lcid) ? GetCultureInfoFromEnum(GetCultureEnumByLCID(lcid)) : GetDefaultCultureInfo();

        /// <summary>The language chosen on the login page: kept in the "lang" cookie and used for the session.</summary>
        public static void ChangeDefaultLocalizatoinForLoginPage(LocalCultureEnum culture)
        {
            IocContainer.Get<IHttpContextHelper>().AddCookieToResponse(LANG_COOKIE, ((int)culture).ToString(CultureInfo.InvariantCulture));
            IocContainer.GetUserLocalization().CultureInfo = GetCultureInfoFromEnum(culture);
            ClearRegionaSettingsCache();
        }

        /// <summary>The language's own name with its ISO 639 code, e.g. "français (fr)" for fr-FR.</summary>
        public static string GetFormatedToISO639(LocalCultureEnum culture, string cultureName)
        {
            var language = GetCultureInfoFromEnum(culture);
            return $"{(language.IsNeutralCulture ? language : language.Parent).NativeName} ({cultureName.Split('-')[0].ToLowerInvariant()})";
        }

        /// <summary>The resource in every supported language, by culture name.</summary>
        public static IDictionary<string, string> GetResInAllLangs(Func<CultureInfo, string> resGetter) =>
            SupportedLanguages.Select(GetCultureInfoFromEnum).ToDictionary(c => c.Name, resGetter);
    }
}
