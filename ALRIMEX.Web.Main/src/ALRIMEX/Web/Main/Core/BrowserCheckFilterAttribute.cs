/*
 * Sends browsers below a configured minimum version to the UnsupportedBrowser route;
 * BrowserCompatibility holds the minimums, which SetCompatibleBrowsers loads from configuration.
 */
using System;
using System.Globalization;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.Tech.BL.Config;

namespace ALRIMEX.Web.Main.Core
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BrowserCheckFilterAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));
			// The skip attribute is looked for only on the action. The UnsupportedBrowser action
			// needs it, or an old browser is redirected again and again.
			if (filterContext.ActionDescriptor.GetCustomAttributes(typeof(SkipBrowserCheckAttribute), false).Length > 0)
				return;

			var browser = filterContext.HttpContext.Request.Browser;

			if (!BrowserCompatibility.IsSupported(browser.Browser, browser.Version))
			{
				filterContext.Result = new RedirectToRouteResult(
					"UnsupportedBrowser",
					new RouteValueDictionary());
			}
		}
	}

	public static class BrowserCompatibility
	{
		public static bool IsSupported(string name, string version)
		{
			decimal d;

			// A version that fails to parse with the invariant culture, or a browser name missing
			// from the map, counts as unsupported. Example: with "Chrome" mapped to 80, version
			// "79.0" gives 80 <= 79, which is false.
			return decimal.TryParse(version, NumberStyles.Number, CultureInfo.InvariantCulture, out d) &&
				   Browsers.ContainsKey(name) &&
				   Browsers[name] <= d;
		}

		/// <summary>
		/// Dictionary.Add throws on a name that is already present, so loading the same
		/// configuration twice, or listing a name twice, fails.
		/// </summary>
		public static void SetCompatibleBrowsers(BrowserElementCollection browsers)
		{
			if (browsers == null) throw new ArgumentNullException(nameof(browsers));

			foreach (BrowserElement browser in browsers)
				Browsers.Add(browser.Name, browser.Version);
		}

		#region Browsers

		/// <summary>
		/// The dictionary is static, shared by all requests, and uses the default case-sensitive
		/// string comparer for browser names.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, decimal> Browsers { get; } = new System.Collections.Generic.Dictionary<string, decimal>();

		#endregion Browsers
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class SkipBrowserCheckAttribute : Attribute
	{
	}
}
