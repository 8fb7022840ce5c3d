/*
 * Renders a hidden widget that shows a supplied message in the _WidgetNoRights partial view, and
 * declares one string parameter to carry that text.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Widgets;

namespace ALRIMEX.Web.Main.Controllers.Widgets
{
    public class WidgetNoRightsHandler : IxnedorBaseController, IWidgetHandler
    {
        private const string PARAM_NAME = "textToDisplay";
        /// <summary>
        /// Null parameters throw; a missing textToDisplay entry renders an empty string instead.
        /// </summary>
        public PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            var text = parameters.ContainsKey(PARAM_NAME) ? parameters[PARAM_NAME] : "";
            return PartialView("_WidgetNoRights", text);
        }

        public IList<WidgetParameter> GetWidgetParameters()
        {
            return new List<WidgetParameter> { new WidgetParameter { Name = PARAM_NAME, ParamType = WidgetParameter.ParameterType.String } };
        }

        /// <summary>
        /// It has no display name, description or group, requires no rights and is typed Hidden.
        /// </summary>
        public string DisplayName => "";
        public string Description => "";
        public string WidgetGroupDisplayName => "";
        public bool NeededRightsGranted => true;
        public WidgetTypeEnum WidgetType => WidgetTypeEnum.Hidden;
    }
}
