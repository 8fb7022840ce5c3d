/*
 * Route constraint that accepts a parameter when it is missing, empty, or starts with
 * "menu-filter-" in any letter case, since the value is lowercased first. For example,
 * "Menu-Filter-Top" passes and "top" fails.
 */
using System;
using System.Web;
using System.Web.Routing;

namespace MiroLin.Web.Modularity
{
	public class MenuFilterConstraint : IRouteConstraint
	{
		public const string FilterPrefix = "menu-filter-";

		public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
		{
			if (values == null)
			{
				throw new ArgumentNullException(nameof(values));
			}
			var value = (values[parameterName]?.ToString() ?? string.Empty).ToLowerInvariant();
			return string.IsNullOrEmpty(value) || value.StartsWith(FilterPrefix, StringComparison.InvariantCulture);
		}
	}
}
