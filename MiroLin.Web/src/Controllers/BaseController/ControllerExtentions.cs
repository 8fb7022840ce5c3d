/*
 * Reads the "module" route value as a string; a missing key or null value gives null, and null
 * route data throws.
 */
using System;
using System.Web.Mvc;

namespace MiroLin.Web.Controllers.BaseController
{
    public static class ControllerExtentions
    {
        public static string GetCurrentModule(this System.Web.Routing.RouteData routeData)
        {
            if (routeData == null)
            {
                throw new ArgumentNullException(nameof(routeData));
            }

            return routeData.Values["module"]?.ToString();
        }
    }
}
