/*
 * Renders a partial view to a string: it finds the view through the registered engines, renders it
 * into a StringWriter, releases the view, and returns the text.
 */
using System;
using System.IO;
using System.Web.Mvc;

namespace MiroLin.Web
{
    public static class ControllerContextExtensions
    {
        /// <summary>Renders the partial view with the model to a string.</summary>
        public static string RenderViewToString(this ControllerContext context, string viewName, object model, ViewDataDictionary viewData = null)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            var result = ViewEngines.Engines.FindPartialView(context, viewName);
            if (result.View == null)
                throw new InvalidOperationException("View '" + viewName + "' not found: " + string.Join(", ", result.SearchedLocations));
            // A viewData passed by the caller has its Model overwritten in place; otherwise the
            // controller's ViewData is copied.
            viewData = viewData ?? new ViewDataDictionary(context.Controller?.ViewData);
            viewData.Model = model;
            using (var sw = new StringWriter())
            {
                // TempData falls back to an empty dictionary when the context has no controller.
                var viewContext = new ViewContext(context, result.View, viewData, context.Controller?.TempData ?? new TempDataDictionary(), sw);
                result.View.Render(viewContext, sw);
                result.ViewEngine.ReleaseView(context, result.View);
                return sw.ToString();
            }
        }
    }
}
