using System;
using System.Collections.Generic;
using System.Linq;

using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;

using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tools;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;

namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
	/// <summary>
	/// Publishes one virtual KPI tile per AccAuthStatus value, and rebuilds a tile's handler from
	/// its name.
	/// </summary>
	public class DelegationsBySatusKpiWidgetsFactory: BaseKpiChildWidgetHandler, IVirtualWidgetProvider
	{
/// <summary>
		///   Имя хендлера статистического виджета.
		///
		/// </summary>
		private const string BASE_WIDGET_HANDLER_NAME = "AccAuthByStatus";

		/// <summary>
		/// Appended after the status part, so every virtual widget name ends in "Handler".
		/// </summary>
		private const string HANDLER_SUFFIX = "Handler";

		/// <summary>
		///   Возвращает список имен KPI виджетов.
		///
		/// </summary>
		/// <returns>Список имен KPI виджетов.</returns>
		/// <remarks><para>Данные для полученного списка берутся из <see cref="AccAuthStatus" /></para></remarks>
		public IReadOnlyList<string> GetVirtualWidgetsNames()
		{
			// Each name is "<this class name>#AccAuthByStatus<status text>Handler", where the
			// status text comes from ToStringEnum. GetVirtualWidget splits on the single '#', so
			// the status part must never contain '#'.
			return FastEnumUtility.FastEnum.GetValues<AccAuthStatus>().Select(status => GetType().Name + '#' + BASE_WIDGET_HANDLER_NAME + status.ToStringEnum() + HANDLER_SUFFIX).
				ToList();
		}

		/// <summary>
		///   Возвращает список KPI виджетов с их именами.
		///
		/// </summary>
		/// <returns>Список KPI виджетов с их именами.</returns>
		/// <remarks><para>Данные для полученного списка берутся из <see cref="AccAuthStatus" /></para></remarks>
		public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
		{
			// Handlers are built from the same names this class publishes, so each pair holds a
			// matching handler and name.
			return GetVirtualWidgetsNames().Select(widgetName => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
		}

		public IWidgetHandler GetVirtualWidget(string widgetName)
		{
			if (widgetName == null)
			{
				throw new ArgumentNullException("widgetName");
			}

			// A name from another provider, or one with zero or several '#', yields null instead
			// of throwing; only a null name throws.
			string[] parts = widgetName.Split('#');
			if (parts.Length != 2 || parts[0] != GetType().Name)
			{
				return null;
			}

			return new AccAuthByStatusKpiVirtualWidgetHandler(parts[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
		}
	}
}
