/*
 * Dashboard widget that lists delegations without letters. GetWidgetView asks LetterGenerator for
 * the count first, and loads the list and renders the "_AccAuthLetterWidget" partial view only
 * when the count is positive. Otherwise, or on any exception, it returns an empty partial result.
 * GetWidgetParameters exposes one string parameter, named through GetName, whose default points at
 * the module's GetWidget action. Visibility requires read rights on both delegations and letters.
 */
using System;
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
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Modularity;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;

namespace BRADEREX.AccAuthorization.Web.Controllers.Widgets
{
	/// <summary>
	///   Контроллер обработчика виджета делегаций без писем.
	///
	/// </summary>
	public class AccAuthLetterWidgetHandler: IxnedorBaseController, IWidgetHandler
	{

		/// <summary>Обработчик виджета.</summary>
		/// <param name="parameters">Параметры виджета.</param>
		/// <param name="urlHelper">Помощник для работы с url.</param>
		/// <returns>Отображение внешнего вида виджета.</returns>
		public PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			try
			{
				// The count is checked first so the full list is fetched only when there is
				// something to show.
				int accAuthWithNoLettersCnt = LetterGenerator.AccAuthWithNoLettersCnt();
				if (accAuthWithNoLettersCnt > 0)
				{
					List<AccAuth> accAuthwoLetterList = LetterGenerator.AccAuthWithNoLetters().AsList();
					return PartialView("_AccAuthLetterWidget", accAuthwoLetterList);
				}
				return new EmptyPartialViewResult();
			}
			catch
			{
				// Every exception ends here, so a failure hides the widget instead of breaking the
				// page that hosts it.
				return new EmptyPartialViewResult();
			}
		}

		/// <summary>Возвращает список параметров виджета.</summary>
		/// <returns>Список параметров виджета.</returns>
		public IList<WidgetParameter> GetWidgetParameters()
		{
			List<WidgetParameter> list = new List<WidgetParameter>();

			// The default URL is built from the module area name; for an area named Area the path
			// is "/Area/Widgets/GetWidget".
			string moduleName = ModuleDataAttribute.GetCurrentModuleAreaName(typeof(AccAuthLetterWidgetHandler));
			AccAuthLetterParams param =
				new AccAuthLetterParams("/" + moduleName + "/Widgets/GetWidget");

			// Only LoadUrl is added, so the returned list always has exactly one entry.
			list.Add(param.LoadUrl);


			return list;
		}

		public bool NeededRightsGranted
		{
			get
			{
				List<string> neededRights = new List<string>();
				neededRights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthRights>(typeof(ReadRight)));
				neededRights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccAuthLetterRights>(typeof(ReadRight)));
				// RequireAllFunctionalRightPolicy makes both read rights mandatory; a violation on
				// either one hides the widget.
				return !new RequireAllFunctionalRightPolicy(neededRights).Enforce(null, null).ViolationOccured;
			}
		}

		public string DisplayName
		{ get { return SR.AccAuthLetterWidgetHandlerDisplayName; } }

		public string Description
		{ get { return SR.AccAuthLetterWidgetHandlerDescription; } }

		public string WidgetGroupDisplayName
		{
			// Returns an empty string rather than null.
			get { return string.Empty; }
		}

		protected class AccAuthLetterParams
		{
			public AccAuthLetterParams(string path)
			{
				// Reading LoadUrl here creates the parameter on first access, so the default is
				// set on that newly created instance.
				LoadUrl.Default = path;
			}

			private WidgetParameter _accAuthLetterUrlParam;

			public WidgetParameter LoadUrl
			{
				get
				{
					// The parameter is created on first read and cached in the field. Its name
					// resolves to "LoadUrl".
					return _accAuthLetterUrlParam ?? (_accAuthLetterUrlParam = new WidgetParameter
					{
						Name = GetName((AccAuthLetterParams m) => m.LoadUrl),
						ParamType = WidgetParameter.ParameterType.String
					});
				}
				// Setting null clears the cache, so the next read builds a fresh parameter without
				// the default path.
				set { _accAuthLetterUrlParam = value; }
			}
		}

		public static string GetName<T, TU>(Expression<Func<T, TU>> expression)
		{
			if (expression == null)
			{
				throw new ArgumentNullException("expression");
			}

			// Works only when the body is a plain member access such as m => m.LoadUrl, which
			// yields "LoadUrl". Any other body, such as a method call or a boxing conversion,
			// throws InvalidCastException.
			return ((MemberExpression)expression.Body).Member.Name;
		}

		public WidgetTypeEnum WidgetType
		{
			get { return WidgetTypeEnum.Generic; }
		}
	}
}
