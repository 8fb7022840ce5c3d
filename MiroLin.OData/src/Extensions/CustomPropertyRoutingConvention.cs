/*
 * Routes a GET of one property of a keyed record, whether a navigation or a structural property,
 * to the controller's GetProperty action, and puts the key and the property name into the route
 * values. Requests that don't match, and controllers without GetProperty, go to the base
 * navigation convention.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http.Controllers;
using Microsoft.AspNet.OData.Routing;
using Microsoft.AspNet.OData.Routing.Conventions;
using Microsoft.OData;
using Microsoft.OData.UriParser;
using ODataPath = Microsoft.AspNet.OData.Routing.ODataPath;

namespace MiroLin.OData.Extensions
{
    /// <summary>
    /// Takes the place of the navigation convention: a GET of one property of a record
    /// (~/entityset/key/navigation or ~/entityset/key/property) goes to the controller's
    /// GetProperty(key, propertyName); every other navigation request is routed as before.
    /// </summary>
    public class CustomPropertyRoutingConvention : NavigationRoutingConvention
    {
        private const string ACTION = "GetProperty";

        public override string SelectAction(ODataPath odataPath, HttpControllerContext controllerContext, ILookup<string, HttpActionDescriptor> actionMap)
        {
            // Any null argument, another HTTP method or another path template falls through to the
            // base convention.
            if (odataPath != null && controllerContext != null && actionMap != null
                && controllerContext.Request.Method == HttpMethod.Get && actionMap.Contains(ACTION)
                && (odataPath.PathTemplate == "~/entityset/key/navigation" || odataPath.PathTemplate == "~/entityset/key/property"))
            {
                var keySegment = (KeySegment)odataPath.Segments[1];
                var last = odataPath.Segments.Last();
                // The key is written back as an OData v4 URI literal, so a string key keeps its
                // quotes.
                controllerContext.RouteData.Values[ODataRouteConstants.Key] = ODataUriUtils.ConvertToUriLiteral(keySegment.Keys.Single().Value, ODataVersion.V4);
                // The last segment names the property, whether it is a navigation or a structural
                // one.
                controllerContext.RouteData.Values["propertyName"] = last is NavigationPropertySegment nav
                    ? nav.NavigationProperty.Name
                    : ((PropertySegment)last).Property.Name;
                return ACTION;
            }

            return base.SelectAction(odataPath, controllerContext, actionMap);
        }
    }
}
