/*
 * Publishes three virtual KPI widgets, one each for auto-reconciled, manually reconciled and
 * unreconciled bank entries, and builds a handler for any name it issued. GetVirtualWidgets lists
 * the names, then parses each one back through GetVirtualWidget, so the naming format and the
 * parser must stay in step.
 */
using MiroLin.Web.Widgets;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{

    public class CashBnkEntriesRcnKpiWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        public const string BASE_WIDGET_HANDLER_NAME = "CashBnkEntriesRcn";
        public const string HANDLER_SUFFIX = "Handler";
        /// <summary>
        /// The handler compares its KPIBy against these three constants to choose its filter and
        /// header.
        /// </summary>
        public const string AutoRcnStr = "AutoRcn";
        public const string ManualRcnStr = "ManualRcn";
        public const string NotRcnStr = "NotRcn";

        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null)
            {
                throw new System.ArgumentNullException(nameof(widgetName));
            }

            // Names have the form "FactoryTypeName#HandlerName"; anything else, or a name for
            // another factory type, yields null rather than an error.
            string[] parts = widgetName.Split(new char[] { '#' });
            if (parts.Length != 2 || parts[0] != GetType().Name)
            {
                return null;
            }

            // parts[1] is the full handler name, e.g. CashBnkEntriesRcnAutoRcnHandler, as built by
            // GetVirtualWidgetsNames.
            return new CashBnkEntriesRcnKpiVirtualWidgetHandler(parts[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);

        }

        /// <summary>
        /// Each name round-trips through GetVirtualWidget, so the prefix must stay GetType().Name.
        /// </summary>
        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            return new List<string>()
            {
                GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + AutoRcnStr + HANDLER_SUFFIX,
                GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + ManualRcnStr + HANDLER_SUFFIX,
                GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + NotRcnStr + HANDLER_SUFFIX
               
            };

        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            // Pairs each handler with its name; a name that failed the parse would be paired with
            // null.
            return GetVirtualWidgetsNames().Select((widgetName) => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
        }
    }
}
