/*
 * Resolves dashboard widget names of the form "TypeName#HandlerPart" to a bank auto-reconciliation
 * tile handler. GetVirtualWidgetsNames lists one name, and GetVirtualWidgets builds the handler by
 * passing that name back through GetVirtualWidget, so listing and lookup use the same string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;

namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
	/// <summary>
	/// Provides the single bank auto-reconciliation tile. Only the name
	/// "FactoryTypeName#BankAutoRecResHandler" resolves to a handler.
	/// </summary>
	public class BankAutoRecResKpiVirtualWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
	{
		private const string BASE_WIDGET_HANDLER_NAME = "BankAutoRecRes";
		private const string HANDLER_SUFFIX = "Handler";

		public IWidgetHandler GetVirtualWidget(string widgetName)
		{
			// A null name throws instead of returning null.
			if (widgetName == null) { throw new ArgumentNullException("widgetName"); }

			// Split on '#'; anything other than exactly two parts, or a prefix naming another
			// factory, yields null.
			var arr = widgetName.Split('#');
			if (arr.Length != 2)
			{
				return null;
			}
			// Both parts must match exactly, so "...#BankAutoRecRes5Handler" yields null.
			if (arr[0] != GetType().Name || arr[1] != BASE_WIDGET_HANDLER_NAME + HANDLER_SUFFIX)
			{
				return null;
			}
			return new BankAutoRecResKpiVirtualWidgetHandler(arr[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
		}

		public IReadOnlyList<string> GetVirtualWidgetsNames()
		{
			// This literal must equal BASE_WIDGET_HANDLER_NAME + HANDLER_SUFFIX; otherwise
			// GetVirtualWidget rejects it and GetVirtualWidgets pairs the name with a null
			// handler.
			return new List<string>
			{
				GetType().Name + "#BankAutoRecResHandler"
			};
		}

		public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
		{
			return GetVirtualWidgetsNames().Select(widgetName => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
		}
	}
}
