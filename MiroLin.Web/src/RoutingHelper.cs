/*
 * Turns a controller's full type name, or an entity type, into MVC route values. Both name-based
 * methods resolve the type through FindType and read its area from ModuleDataAttribute. An
 * unresolved type gives a null area. The entity overload gets both values from ControllerTools
 * instead.
 */
using System;
using System.Linq;
using System.Web.Routing;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;

namespace MiroLin.Web
{
    /// <summary>Route values (area, controller) of controllers.</summary>
    public static class RoutingHelper
    {
        /// <summary>The area of the controller type, found by its full name among the loaded assemblies.</summary>
        public static string GetControllerArea(string controllerTypeName)
        {
            var type = FindType(controllerTypeName);
            return type == null ? null : ModuleDataAttribute.GetCurrentModuleAreaName(type);
        }

        public static RouteValueDictionary GetControllerRouteValues(string controllerTypeName, string controllerNamespace = null, string controllerName = null)
        {
            var type = FindType(controllerTypeName);
            // An explicit controllerName wins over the type's name. If neither is available, the
            // controller value is null.
            var name = controllerName ?? type?.Name;
            // A generic type name carries a backtick and its arity, so "GridController`1" is cut
            // to "GridController" before the suffix is trimmed. A backtick at index 0 is left
            // alone.
            if (name != null && name.IndexOf('`') > 0) name = name.Substring(0, name.IndexOf('`'));
            var values = new RouteValueDictionary
            {
                { "area", type == null ? null : ModuleDataAttribute.GetCurrentModuleAreaName(type) },
                { "controller", name?.TrimEnd("Controller") }
            };
            // The namespaces entry is added only when a namespace is given.
            if (!string.IsNullOrEmpty(controllerNamespace)) values.Add("namespaces", new[] { controllerNamespace });
            return values;
        }

        /// <summary>Route values of the main controller of the entity type.</summary>
        public static RouteValueDictionary GetControllerRouteValues(Type entityType) => new RouteValueDictionary
        {
            { "area", ControllerTools.GetEntityAreaName(entityType) },
            { "controller", ControllerTools.GetEntityControllerName(entityType) }
        };

        /// <summary>
        /// A null name returns null without searching. Otherwise Type.GetType is tried first, then
        /// every loaded assembly in turn, and the first match wins.
        /// </summary>
        private static Type FindType(string fullName) =>
            fullName == null ? null : Type.GetType(fullName) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
    }
}
