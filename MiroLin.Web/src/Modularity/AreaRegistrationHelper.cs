/*
 * Registers two MVC routes for an area whose name comes from ModuleDataAttribute for the owning
 * type. Both routes are bound to a controllers namespace built from the owner's root namespace and
 * the module DLL name.
 */
using System;
using System.Reflection;
using System.Web.Mvc;

namespace MiroLin.Web.Modularity
{
    public class AreaRegistrationHelper
    {
        private readonly Type _ownerType;
        private string _areaName;

        private AreaRegistrationHelper()
        {
        }

        public AreaRegistrationHelper(Type type)
        {
            _ownerType = type ?? throw new ArgumentNullException(nameof(type));
        }

        /// <summary>
        /// Cached lazily, but a null or blank result is looked up again on every access.
        /// </summary>
        public string AreaName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_areaName))
                {
                    _areaName = ModuleDataAttribute.GetCurrentModuleAreaName(_ownerType);
                }

                return _areaName;
            }
        }

        public void RegisterArea(AreaRegistrationContext context, bool isLicenseGranted = true)
        {
            // Returns before the null check, so an unlicensed call with a null context does
            // nothing.
            if (!isLicenseGranted)
            {
                return;
            }

            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            var apiAttr = _ownerType.Assembly.GetCustomAttribute<ModuleDataAttribute>();

            // Without a ModuleDataAttribute on the assembly, the assembly name is used. For
            // example, owner namespace "Root.Sub" and assembly "Sub.Web" give
            // "Root.Sub.Web.Controllers".
            var targetDll = apiAttr == null ? _ownerType.Assembly.GetName().Name : apiAttr.ModuleDllName;

            var generalModuleNamespace = _ownerType.Namespace.Split('.')[0];

            // Registered first, so it is tried first. A leading {module} segment is accepted only
            // when ModuleConstraint finds it is not a known area name.
            context.MapRoute(
                name: AreaName + "_FromFile",
                url: "{module}/" + AreaName + "/{controller}/{action}/{id}",
                defaults: new
                {
                    controller = "home",
                    action = "index",
                    id = ""
                },
                constraints: new { module = new ModuleConstraint() },
                namespaces: new string[] { generalModuleNamespace + "." + targetDll + ".Controllers" }
            );
            // Plain area URL. modulename defaults to the attribute's ModuleName, or null without
            // the attribute.
            context.MapRoute(
                name: AreaName + "_Default",
                url: AreaName + "/{controller}/{action}/{id}",
                defaults: new
                {
                    controller = "home",
                    action = "index",
                    id = "",
                    modulename = apiAttr?.ModuleName
                },
                namespaces: new string[] { generalModuleNamespace + "." + targetDll + ".Controllers" }
            );
        }
    }
}
