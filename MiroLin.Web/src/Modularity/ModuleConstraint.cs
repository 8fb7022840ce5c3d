/*
 * Route constraint that passes a segment only when, lowercased, it equals no AreaName of the
 * IWebRepository instances in the container.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Routing;
using MiroLin.BL;

namespace MiroLin.Web.Modularity
{
    public class ModuleConstraint : IRouteConstraint
    {
        private static string[] _predefinedAreas;

        /// <summary>
        /// Built once on first use and cached in a static field, so repositories registered later
        /// are not seen.
        /// </summary>
        private static string[] PredefinedAreas => _predefinedAreas ?? (_predefinedAreas = IocContainer.GetAll<IWebRepository>().Select(t => t.AreaName.ToLowerInvariant()).ToArray());

        public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            if (values == null)
            {
                throw new ArgumentNullException(nameof(values));
            }

            var value = ((string)values[parameterName]).ToLowerInvariant();

            return PredefinedAreas.Contains(value) == false;
        }
    }
}
