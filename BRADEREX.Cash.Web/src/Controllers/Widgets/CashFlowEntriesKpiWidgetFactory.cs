/*
 * Publishes four virtual KPI widgets for cash flow entries, one per CashFileState value:
 * GeneratedToday, UpdatedToday, RejectedEntries and PostedFlowsToday. Each widget name is this
 * factory's type name, a '#', then the base name, the state's enum string and the suffix.
 * GetVirtualWidgets pairs every name with the handler that GetVirtualWidget builds from that same
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Widgets;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Controllers.Widgets;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    /// <summary>
    /// Фабрика виртуальных виджетов Kpi
    /// </summary>
    public class CashFlowEntriesKpiWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
    {
        public const string BASE_WIDGET_HANDLER_NAME = "CashFlowEntries";
        public const string HANDLER_SUFFIX = "Handler";

        /// <summary>
        /// Возвращает виртуальные виджеты, которые должны быть в системе, в текущий момент
        /// </summary>
        public IReadOnlyList<String> GetVirtualWidgetsNames()
        {
            // The part after '#' (base name + state string + "Handler") is what GetVirtualWidget
            // later hands to the handler's constructor.
            return new List<String>
            { 
                this.GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + CashFileState.GeneratedToday.ToStringEnum() + HANDLER_SUFFIX,
                this.GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + CashFileState.UpdatedToday.ToStringEnum() + HANDLER_SUFFIX,
                this.GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + CashFileState.RejectedEntries.ToStringEnum() + HANDLER_SUFFIX,
                this.GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + CashFileState.PostedFlowsToday.ToStringEnum() + HANDLER_SUFFIX
            };
        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            return this.GetVirtualWidgetsNames()
                       .Select(widgetName => new KeyValuePair<IWidgetHandler, string>(this.GetVirtualWidget(widgetName), widgetName))
                       .ToList();
        }

        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null) throw new ArgumentNullException("widgetName");

            var widgetHandlerRes = widgetName.Split('#');

            // A name from another factory, or one with zero or several '#' separators, yields null
            // rather than an exception; only null input throws.
            if (widgetHandlerRes.Length != 2 || widgetHandlerRes[0] != this.GetType().Name)
                return null;

            return new CashFlowEntriesKpiVirtualWidgetHandler(widgetHandlerRes[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
        }
    }
}
