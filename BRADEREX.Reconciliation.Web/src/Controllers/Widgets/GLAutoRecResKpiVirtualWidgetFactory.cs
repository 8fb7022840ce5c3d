/*
 * Exposes a single virtual KPI widget for GL auto-reconciliation results, named by the runtime
 * type name followed by "#GLAutoRecResHandler". GetVirtualWidgetsNames supplies that name, and
 * GetVirtualWidgets maps it through GetVirtualWidget. GetVirtualWidget turns a matching name into
 * a GLAutoRecResKpiVirtualWidgetHandler built from the part after '#'.
 */
using System.Linq;
using System.Web;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.BL.Localization;

using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using System.Collections.Generic;
using System;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
	public class GLAutoRecResKpiVirtualWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
	{
		private const string BASE_WIDGET_HANDLER_NAME = "GLAutoRecRes";
		private const string HANDLER_SUFFIX = "Handler";

		public IWidgetHandler GetVirtualWidget(string widgetName)
		{
			if (widgetName is null)
				throw new ArgumentNullException("widgetName");

			// A name is accepted only when it splits into exactly two parts and the first part
			// equals this runtime type name; "Other#X" or "A#B#C" gives null.
			var nameParts = widgetName.Split('#');

			if (nameParts.Length != 2 || nameParts[0] != GetType().Name)
				return null;

			return new GLAutoRecResKpiVirtualWidgetHandler(nameParts[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
		}

		/// <summary>
		/// The names come from GetVirtualWidgetsNames, which builds them with the same type name,
		/// so each pair returned here carries a non-null handler.
		/// </summary>
		public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
		{
			return GetVirtualWidgetsNames()
				.Select(widgetName =>
				{
					return new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName);
				})
				.ToList();
		}

		public IReadOnlyList<string> GetVirtualWidgetsNames()
		{
			return new List<string>
			{
				GetType().Name + "#GLAutoRecResHandler"
			};
		}
	}
}
