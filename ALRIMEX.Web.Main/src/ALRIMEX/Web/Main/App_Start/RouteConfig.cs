/*
 * Builds the route table, in which the first matching route wins, so the specific URLs come before
 * the catch-all Default route.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;

namespace ALRIMEX.Web.Main.App_Start
{
	public static class RouteConfig
	{
		public static void RegisterRoutes(RouteCollection routes)
		{
			if (routes == null)
				throw new ArgumentNullException(nameof(routes));

			// Requests for .axd handlers skip MVC routing.
			routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
			// Generated URLs come out lowercase; incoming URLs still match without regard to case.
			routes.LowercaseUrls = true;
			// BrowserCheckFilterAttribute redirects to this route name.
			routes.MapRoute(
				"UnsupportedBrowser",
				"UnsupportedBrowser",
				new { controller = "UserAccount", action = "UnsupportedBrowser" },
				new[] { "ALRIMEX.Web.Main.Controllers" }
			);
			// DBCheckFilterAttribute redirects to this route name; the URL matches what Default
			// would produce, but the name lets the filter redirect by name.
			routes.MapRoute(
				"DBVerIsObsolete",
				"UserAccount/LogOnToAdminPanel",
				new { controller = "UserAccount", action = "LogOnToAdminPanel" },
				new[] { "ALRIMEX.Web.Main.Controllers" }
			);
			// The language list's links (HtmlHelperExtension) name UserAccount/SwitchUserLanguage: the home page's action
			// answers them.
			routes.MapRoute(
				"SwitchUserLanguage",
				"UserAccount/SwitchUserLanguage",
				new { controller = "Home", action = "SwitchUserLanguage" },
				new[] { "ALRIMEX.Web.Main.Controllers" }
			);
			// An empty path falls to UserAccount/Logon, and each route looks for its controllers
			// only in ALRIMEX.Web.Main.Controllers.
			routes.MapRoute(
				"Default", // Route name
				"{controller}/{action}/{id}", // URL with parameters
				new { controller = "UserAccount", action = "Logon", id = UrlParameter.Optional },
				new[] { "ALRIMEX.Web.Main.Controllers" }
			);
		}
	}
}
