/*
 * Defines the four transfer states and a base factory that derives one virtual KPI widget per
 * state. Each name is the factory's runtime type name, '#', the entity type name, the state text
 * and "Handler". GetVirtualWidget splits a name at '#', checks the factory part and hands the rest
 * to the derived class to build the handler. GetVirtualWidgets pairs each generated name with that
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MiroLin.Tools;
using MiroLin.Web.Widgets;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    /// <summary>
    /// Transfer states a payment KPI widget counts.
    /// </summary>
    public enum PaymentTransferState
    {
        /// <summary>
        /// Display names are looked up in BL.SR by member name, and the values 0 to 3 are explicit.
        /// </summary>
        [Display(Name = nameof(BL.SR.ToComplete), ResourceType = typeof(BL.SR))]
        ToComplete = 0,
        [Display(Name = nameof(BL.SR.Ready), ResourceType = typeof(BL.SR))]
        Ready = 1,
        [Display(Name = nameof(BL.SR.Error), ResourceType = typeof(BL.SR))]
        Error = 2,
        [Display(Name = nameof(BL.SR.Sent), ResourceType = typeof(BL.SR))]
        Sent = 3
    }

    /// <summary>
    /// Offers one virtual KPI widget per transfer state of TEntity, named "factory#entity state Handler".
    /// </summary>
    public abstract class PaymentKpiWidgetFactoryBase<TEntity, THandler> : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
        where THandler : IWidgetHandler
    {
        /// <summary>
        /// Ends every generated name and is also passed to handler creation.
        /// </summary>
        public const string HANDLER_SUFFIX = "Handler";

        /// <summary>
        /// TEntity's short type name, without namespace.
        /// </summary>
        protected static string BaseWidgetHandlerName => typeof(TEntity).Name;

        protected abstract THandler CreateKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName, string handlerSuffix);

        public IReadOnlyList<string> GetVirtualWidgetsNames()
        {
            // GetValues orders by numeric value, so the names run from ToComplete to Sent. GetType
            // gives the derived factory's name, so each factory gets its own prefix.
            return ((PaymentTransferState[])Enum.GetValues(typeof(PaymentTransferState)))
                .Select(state => GetType().Name + "#" + BaseWidgetHandlerName + state.ToStringEnum() + HANDLER_SUFFIX)
                .ToList();
        }

        public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
        {
            return GetVirtualWidgetsNames()
                .Select(widgetName => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName))
                .ToList();
        }

        public IWidgetHandler GetVirtualWidget(string widgetName)
        {
            if (widgetName == null) throw new ArgumentNullException(nameof(widgetName));

            var widgetHandlerRes = widgetName.Split('#');
            // Names with no '#' or more than one, or with a different factory prefix, give null.
            // For example, "A#B#C" splits into three parts.
            if (widgetHandlerRes.Length != 2 || widgetHandlerRes[0] != GetType().Name)
                return null;

            // The state is not parsed here; the derived class gets the whole text after '#'.
            return CreateKpiVirtualWidgetHandler(widgetHandlerRes[1], BaseWidgetHandlerName, HANDLER_SUFFIX);
        }
    }
}
