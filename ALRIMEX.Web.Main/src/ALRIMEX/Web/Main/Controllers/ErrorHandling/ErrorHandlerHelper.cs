/*
 * Sends an unhandled exception to ErrorController.HttpError from the application level, outside
 * normal MVC routing. It builds route data naming that controller, its action and the action's
 * argument, then runs a new ErrorController directly against the current response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Controllers.ErrorHandling
{
    public static class ErrorHandlerHelper
    {
        public static void RedirectToErrorPage(HttpApplication application, Exception exception)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));

            var errorControllerRouteData = GetErrorControllerRoutData(exception);

            // The response is cleared and set to 500 text/html before the controller writes to it,
            // whatever view HttpError later picks.
            application.Response.Clear();
            application.Response.StatusCode = 500;
            application.Response.ContentType = "text/html";

            // The controller is created per call and disposed once Execute has rendered into the
            // response.
            using (var errorController = new ErrorController())
            {
                var requestContext = new RequestContext(new HttpContextWrapper(application.Context), errorControllerRouteData);
                ((IController)errorController).Execute(requestContext);
            }
        }

        public static RouteData GetErrorControllerRoutData(Exception exception)
        {
            var type = typeof(ErrorController);
            // Action and parameter names are read through reflection, so the route values follow
            // any rename of HttpError or its argument. The exception is stored under that
            // parameter's name so it lines up with the action's argument.
            var httpErrorMethodName = TypeReflection.GetMethodName<ErrorController>(c => c.HttpError(null));
            var httpErrorMethodArgName = TypeReflection.GetMethodOrRaise(type, httpErrorMethodName).GetParameters().First().Name;

            var erorRouteData = new RouteData
                                {
                                    Values =
                                    {
                                        ["controller"] = type.Name.TrimEnd("Controller"),
                                        ["action"] = httpErrorMethodName,
                                        [httpErrorMethodArgName] = exception
                                    }
                                };
            return erorRouteData;
        }
    }
}
