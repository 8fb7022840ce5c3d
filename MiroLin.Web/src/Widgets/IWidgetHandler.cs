/*
 * Widget handler contract: renders a partial view from string parameters and a UrlHelper, lists
 * its parameters, and exposes display texts, a rights flag and its WidgetTypeEnum.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace MiroLin.Web.Widgets
{
   /// <summary>
   /// Provides a common interface for all widget handlers
   /// </summary>
   public interface IWidgetHandler
   {
      PartialViewResult GetWidgetView(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper);
      IList<WidgetParameter> GetWidgetParameters();
      string DisplayName { get; }
      string Description { get; }
      string WidgetGroupDisplayName { get; }
      bool NeededRightsGranted { get; }
      WidgetTypeEnum WidgetType { get; }
   }
}
