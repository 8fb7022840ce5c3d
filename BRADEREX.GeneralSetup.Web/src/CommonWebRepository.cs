/*
 * Supplies the view engines and area names for an MVC module, taking the routing area name from
 * the module attribute and the display name from the SR resource, either in one culture or in all
 * languages.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using BRADEREX.GeneralSetup.Web.Modularity;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Modularity;

namespace BRADEREX.GeneralSetup.Web
{
    public class CommonWebRepository : IWebRepository
    {
        public IViewEngine GetViewEngine()
        {
            // A new factory is built on every call, and nothing is cached here.
            return new ViewEngineFactory().GetViewEngine();
        }

        public IViewEngine GetPrecompiledViewEngine()
        {
            return new ViewEngineFactory().GetPrecompiledViewEngine();
        }

        public string AreaName
        {
            get
            {
                // GetType() passes the runtime type, so a derived repository is looked up by its
                // own type.
                return ModuleDataAttribute.GetCurrentModuleAreaName(GetType());
            }
        }

        public string GuiAreaName
        {
            get
            {
                return SR.AreaName;
            }
        }

        public IDictionary<string, string> GuiAreaNames
        {
            get
            {
                // The lambda reads the same "AreaName" resource key as SR.AreaName once for each
                // culture the helper supplies.
                return UserCultureLocalizationHelper.GetResInAllLangs(c => LocalizationHelper.GetResourceValue(typeof(SR), "AreaName", c));
            }
        }
    }
}
