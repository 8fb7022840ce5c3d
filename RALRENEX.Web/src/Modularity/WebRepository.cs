/*
 * Supplies this module's MVC view engines and area names. Each engine call builds a new
 * ViewEngineFactory, the area name is read from the module attribute of the runtime type, and the
 * display names come from the SR resources.
 */
using BRADEREX.Cash.Web.Models;
using System.Web.Mvc;
using MiroLin.Web.Modularity;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using System.Collections.Generic;

namespace RALRENEX.Web.Modularity
{
    public class WebRepository : IWebRepository
    {
        public IViewEngine GetViewEngine()
        {
            return new ViewEngineFactory().GetViewEngine();
        }
        public IViewEngine GetPrecompiledViewEngine()
        {
            return new ViewEngineFactory().GetPrecompiledViewEngine();
        }

        public string AreaName
        {
            // GetType() yields the runtime type, so a derived repository resolves its own module's
            // area.
            get { return ModuleDataAttribute.GetCurrentModuleAreaName(GetType()); }
        }
        public string GuiAreaName
        {
            get { return SR.AreaName; }
        }

        public IDictionary<string, string> GuiAreaNames
        {
            get 
            { 
                // Reads the AreaName resource from SR once for each culture the helper passes in
                // as c.
                return UserCultureLocalizationHelper.GetResInAllLangs(c => LocalizationHelper.GetResourceValue(typeof(SR), "AreaName", c)); 
            }
        }
    }
}
