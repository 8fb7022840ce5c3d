using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Web.Widgets;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
	public class CashBnkFlowRcnKpiWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
	{
		public const string BASE_WIDGET_HANDLER_NAME = "CashBnkFlowRcn";
		public const string HANDLER_SUFFIX = "Handler";

		public IWidgetHandler GetVirtualWidget(string widgetName)
		{
			if (widgetName == null)
			{
				throw new ArgumentNullException(nameof(widgetName));
			}

			// Names take the form "FactoryTypeName#HandlerPart", and only a split into exactly two
			// parts is accepted.
			var widgetInfo = widgetName.Split('#');
			//Do not process, if widget does not belong this factory
			if (widgetInfo.Length != 2 || widgetInfo[0] != GetType().Name)
			{
				// Returning null lets other providers claim names that are not this factory's.
				return null;
			}
			// Every accepted name gets a reconciliation handler, whatever the part after '#' says.
			return new CashFlowReconciledKpiVirtualWidgetHandler(widgetInfo[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
		}

		public IReadOnlyList<string> GetVirtualWidgetsNames()
		{
			return new List<string>
			{
				//Where # is a delimiter for handler name and parameters in identifier. So, handler name shouldn't be empty.
				GetType().Name + "#CashBnkFlowRcnAutoRcnHandler",
				GetType().Name + "#CashBnkFlowRcnManualRcnHandler",
				GetType().Name + "#CashBnkFlowRcnNotRcnHandler"
			};
		}

		public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
		{
			// Each name is passed back through GetVirtualWidget, so listed names must pass its
			// type-name check to get a non-null handler.
			return GetVirtualWidgetsNames().
				Select((widgetName) => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName))
				.ToList();
		}
	}
}
