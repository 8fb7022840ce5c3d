/*
 * Declares an editor widget that renders the _WidgetEditor partial view with no model and takes a
 * single string parameter named widgetToEdit.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Widgets;
namespace ALRIMEX.Web.Main.Controllers.Widgets
{   

    public class WidgetEditorHandler : IxnedorBaseController, IWidgetHandler
    {
        /// <summary>
        /// The parameter dictionary and URL helper are ignored, so the view receives no model and
        /// no parameter values from this method.
        /// </summary>
        public PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
        {
            return PartialView("_WidgetEditor");
        }

        public IList<WidgetParameter> GetWidgetParameters()
        {
            return new List<WidgetParameter>()
            {
               new WidgetParameter { Name = "widgetToEdit", ParamType = WidgetParameter.ParameterType.String }
            };
        }
   

        public string DisplayName => SR.WidgetEditorHandlerDisplayName;
        public string Description => SR.WidgetEditorHandlerDescription;
        public string WidgetGroupDisplayName => "";
        public bool NeededRightsGranted => true;
        public WidgetTypeEnum WidgetType => WidgetTypeEnum.Editor;
    }
}
