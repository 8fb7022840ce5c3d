/*
 * Exposes this module to the modular web host: it hands out newly built view engines and reports
 * the module's area name, its localized display name and that name in all languages.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Modularity;

namespace BRADEREX.Cash.Web.Modularity
{
    public class WebRepository : IWebRepository
    {
        public IViewEngine GetViewEngine()
        {
            // A new factory and engine are built on each call, and nothing is cached here.
            return new ViewEngineFactory().GetViewEngine();
        }

        public IViewEngine GetPrecompiledViewEngine()
        {
            return new ViewEngineFactory().GetPrecompiledViewEngine();
        }

        public string AreaName
        {
            // GetType() returns the runtime type, so a subclass would resolve its area name from
            // its own module attribute.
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
                // The lambda reads the "AreaName" resource of SR for each culture the helper
                // iterates over, which gives one localized value per language.
                return UserCultureLocalizationHelper.GetResInAllLangs(
                    culture => LocalizationHelper.GetResourceValue(typeof(SR), "AreaName", culture));
            }
        }
    }
}
