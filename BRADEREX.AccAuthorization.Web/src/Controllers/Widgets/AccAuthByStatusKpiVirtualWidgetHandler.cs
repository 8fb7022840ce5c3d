/*
 * Virtual KPI widget that shows how many delegations are in one status. The public constructor
 * passes the widget name, the handler name parts and a FastEnum parser for AccAuthStatus to the
 * base. GetKpiModel counts delegations with the KPIBy status and puts the localized status caption
 * in the footer. Clicks lead to a URL built from the Status property.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;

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
	///   Реализует хендлер виртуального KPI-виджета статуса.
	///
	/// </summary>
	public class AccAuthByStatusKpiVirtualWidgetHandler: BaseKpiVirtualWidgetHandler<AccAuth, AccAuthStatus>
	{
		#region Constructors

		/// <summary>
		/// The parameterless form passes null for all four base arguments, so the instance has no
		/// widget name and no status parser.
		/// </summary>
		public AccAuthByStatusKpiVirtualWidgetHandler(): base(null, null, null, null)
		{
		}


		/// <summary>
		///   Инициализирует новый экземпляр <see cref="AccAuthByStatusKpiVirtualWidgetHandler" />.
		///
		/// </summary>
		/// <param name="widgetName">Имя виджета.</param>
		/// <param name="baseWidgetHandlerName">Базовое имя хендлера.</param>
		/// <param name="handlerSuffix">Окончание имени хендлера.</param>
		public AccAuthByStatusKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName, string handlerSuffix):
			base(widgetName, baseWidgetHandlerName, handlerSuffix, FastEnumUtility.FastEnum.Parse<AccAuthStatus>)
		{
		}

		#endregion
		
		/// <summary>
		///   Отображаемое имя.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				// Formats with the invariant culture, passing the group display name and KPIByStr
				// to the shared display-name template.
				return string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, KPIByStr);
			}
		}

		/// <summary>
		///   Описание.
		/// </summary>
		public override string Description
		{
			get
			{
				// The shared prefix is joined directly to DisplayName, with no separator added
				// here.
				return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;
			}
		}

		public override string WidgetGroupDisplayName
		{
			get
			{
				return SR.DelegationsByStatus;
			}
		}

		public override bool NeededRightsGranted
		{
			get
			{
				List<string> neededRights = new List<string>();
				neededRights.AddRange(
					FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthRights>(
						typeof(ReadRight)));
				// Only the read right on delegations is required. Enforce receives null for both
				// arguments, and access is granted only when no violation occurred.
				return !new RequireAllFunctionalRightPolicy(neededRights)
					.Enforce(null, null)
					.ViolationOccured;
			}
		}
		
		#region Helpers

		protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			KpiChildWidgetModel model = new KpiChildWidgetModel();

			model.Header  = WidgetGroupDisplayName;
			// Exactly one KPI value is shown: the count formatted as an invariant string.
			model.KPIs = new List<string> {  LetterGenerator.AccAuthByStatusCnt(KPIBy).ToStringInvariant()};
			model.Footer = LocalizationHelper.GetEnumElementCaption(KPIBy);
			// The click URL is derived from the Status member expression, tying the link to the
			// KPI's status.
			model.ClickUrl = GetUrl((AccAuth accauth) => accauth.Status);

			return model;
		}

		#endregion
	}
}
