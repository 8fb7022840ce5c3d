/*
 * HTTP module that chooses each request's session state behavior after the handler is mapped, when
 * MvcSessionManager.UseCustomSessionBehavior is on. It acts only for requests with a handler and a
 * routed controller whose factory reports Default, so explicit controller settings are left
 * untouched. A request carrying the session cookie gets Required, and one without it gets
 * ReadOnly.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using MiroLin.BL.WindsorTools;

namespace MiroLin.Web.MvcCustomizations
{
    public class SessionModule : IHttpModule
    {
        public void Dispose()
        {
        }

        public void Init(HttpApplication context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // PostMapRequestHandler fires before session state is acquired, and
            // SetSessionStateBehavior must run before that point to take effect.
            context.PostMapRequestHandler += Context_PostMapRequestHandler;
        }

        private static void Context_PostMapRequestHandler(object sender, EventArgs e)
        {
            if (!MvcSessionManager.UseCustomSessionBehavior)
            {
                return;
            }

            var context = ((HttpApplication)sender).Context;
            if (context.CurrentHandler == null)
            {
                return;
            }

            // Looks for ASP.NET's default session cookie name, matched case-sensitively.
            var hasSessionCookie = context.Request.Cookies.AllKeys.Contains("ASP.NET_SessionId");
            var currentController = (string)context.Request.RequestContext.RouteData.Values["controller"];
            if (string.IsNullOrEmpty(currentController))
            {
                return;
            }

            var controllerSession = ControllerBuilder.Current.GetControllerFactory().GetControllerSessionBehavior(context.Request.RequestContext,
                                                                                                                  currentController);
            if (controllerSession != SessionStateBehavior.Default)
            {
                return;
            }

            context.SetSessionStateBehavior(hasSessionCookie ? SessionStateBehavior.Required : SessionStateBehavior.ReadOnly);
        }
    }
}
