/*
 * Applies a user's language and drops per-user cached data tied to it.
 * TrySwitchCultureBasedOnHeaders takes the first Accept-Language entry, or the default culture
 * when the header is absent, and passes it with the current user name to
 * TrySwitchCultureAndClearCache. That method switches the culture, removes the TASKS_ALLOWED
 * session entry under the storage lock, resets the user's tree cache and clears cached predefined
 * views. Failures during header handling are logged as warnings, not rethrown.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Mvc;
using Castle.Core.Logging;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Web
{
	public static class LanguageHelper
	{
		public static void TrySwitchCultureBasedOnHeaders(HttpContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			CultureInfo defaultCulture = UserCultureLocalizationHelper.GetDefaultCultureInfo();
			ILogger logger = LogTools.GetCurrentClassLogger();

			try
			{
				LocalCultureEnum langCode = UserCultureLocalizationHelper.GetCultureEnumByLCID(defaultCulture.LCID);

				if (context.Request.UserLanguages != null)
				{
					// Only the first listed language is used; an empty array throws here, and the
					// catch below turns that into a warning.
					langCode =
						UserCultureLocalizationHelper.GetCultureEnumByLCID(
							UserCultureLocalizationHelper.GetCultureInfoFromString(context.Request.UserLanguages[0]).LCID);
				}

                TrySwitchCultureAndClearCache(context.User.Identity.Name, langCode);
			}
			catch (Exception ex)
			{
				string[] userLanguages = context.Request.UserLanguages;
				logger.Warn("Failed to set lang on Accept-languages header: " + (userLanguages != null && userLanguages.Length > 0 ? userLanguages[0] : null), ex);
			}
		}
        public static void TrySwitchCultureAndClearCache(HttpContext context, LocalCultureEnum langCode)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            TrySwitchCultureAndClearCache(context.User.Identity.Name, langCode);
        }

        public static void TrySwitchCultureAndClearCache(string userName, LocalCultureEnum langCode)
        {
            UserCultureLocalizationHelper.TrySwitchCulture(langCode, userName, true);

            var mvcSessionStorage = IocContainer.Get<IMvcSessionStorage>();
            // SyncRoot is held around the removal so other users of the same session storage can't
            // interleave with it.
            lock (mvcSessionStorage.SyncRoot)
            {
                mvcSessionStorage.Remove("TASKS_ALLOWED");
            }

            TreeCacheReseter.ResetCacheForUser(userName);

            // clear predefined views
            EntityProjectionSettingsHelper.ClearPredefinedViewsCache();
        }

        /// <summary>
        /// Changes only the login page default; no user cache is cleared.
        /// </summary>
        public static void SetUserCultureForLoginPage(LocalCultureEnum langCode)
        {
            UserCultureLocalizationHelper.ChangeDefaultLocalizatoinForLoginPage(langCode);
        }
	}
}
