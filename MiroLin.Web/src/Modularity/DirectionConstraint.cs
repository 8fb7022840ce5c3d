/*
 * Route constraint that ignores all route values and matches only the direction given at
 * construction, so a route applies either to incoming requests or to URL generation.
 */
using System.Web;
using System.Web.Routing;

namespace MiroLin.Web.Modularity
{
	public class DirectionConstraint : IRouteConstraint
	{
		private readonly RouteDirection _direction;

		public DirectionConstraint(RouteDirection direction)
		{
			_direction = direction;
		}

		public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
		{
			return routeDirection == _direction;
		}
	}
}
