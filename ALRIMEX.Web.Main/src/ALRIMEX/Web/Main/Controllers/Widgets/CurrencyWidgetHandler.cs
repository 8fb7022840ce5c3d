/*
 * Implements IWidgetHandler for a widget with no settings. GetWidgetParameters offers an empty
 * list, so the editor has nothing to configure. GetWidgetView returns the _CurrencyWidget partial
 * view whatever it is given.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Widgets;

namespace ALRIMEX.Web.Main.Controllers.Widgets
{   

    /// <summary>
    /// Parameterless widget that only renders its partial view.
    /// </summary>
    public class CurrencyWidgetHandler : IxnedorBaseController, IWidgetHandler
    {
        public PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            // Parameters are ignored; the partial view supplies all content.
            return PartialView("_CurrencyWidget");
        }

        /// <summary>
        /// A new empty list on each call, so a caller that adds to it changes no other call.
        /// </summary>
        public IList<WidgetParameter> GetWidgetParameters()
        {
            return new List<WidgetParameter>();
        }
   

        /// <summary>
        /// Display name and description are localized texts from the SR resources.
        /// </summary>
        public string DisplayName => SR.CurrencyWidgetHandlerDisplayName;
        public string Description => SR.CurrencyWidgetHandlerDescription;
        public string WidgetGroupDisplayName => "";
        /// <summary>
        /// Returns true unconditionally; no right is checked here.
        /// </summary>
        public bool NeededRightsGranted => true;
        /// <summary>
        /// Generic, unlike the Editor and Hidden types used by the editor and no-rights handlers.
        /// </summary>
        public WidgetTypeEnum WidgetType => WidgetTypeEnum.Generic;
    }
}
