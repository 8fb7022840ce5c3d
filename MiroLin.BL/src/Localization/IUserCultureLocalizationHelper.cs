using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace MiroLin.BL.Localization
{
	/// <summary>
	/// Resolves the user's culture and the formats that follow from it.
	/// </summary>
	public interface IUserCultureLocalizationHelper
	{
		IDictionary<string, string> LangSynonyms { get; }

		IDictionary<string, string> GetResInAllLangs(Func<CultureInfo, string> resGetter);

		CultureInfo GetCookiesCulture();

		bool IsEnabled { get; }

		/// <summary>
		/// When defaultIfNotSpecified is true, the default culture is used if the user has none
		/// set.
		/// </summary>
		CultureInfo GetCurrentCulture(bool defaultIfNotSpecified = true);

		int GetCurrentLCID();

		/// <summary> Обертка для LCID когда он вычисляет LCID региональных настроек
		/// </summary>
		/// <returns></returns>
		int GetCurrentRegionalLCID();

		CultureInfo GetDefaultCultureInfo();

		/// <summary>
		/// Кэширует результат для подряд идущих вызовов
		/// </summary>
		/// <param name="langCode"></param>
		/// <returns></returns>
		CultureInfo GetCultureInfoFromString(string langCode);

		string ShortDateFormat { get; }

		string SortDayMonthFormat { get; }

		string ShortTimeFormat { get; }

		string ShortDateWithTimeFormat { get; }

		/// <summary>
		/// Clears the cached regional settings so they are resolved again.
		/// </summary>
		void ClearRegionaSettingsCache();

		CultureInfo GetDateNumberCulture();

		/// <summary>
		/// decimalsNumber gives the number of decimals in the string.
		/// </summary>
		string GetDecimalString(decimal amount, byte decimalsNumber);
	}
}
