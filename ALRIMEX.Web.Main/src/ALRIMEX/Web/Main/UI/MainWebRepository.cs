/*
 * Registers the root area, which has an empty area name and the Dashboards resource as its
 * caption, with GuiAreaNames giving that resource in each language. Each view engine request
 * creates a new ViewEngineFactory.
 */
using System.Collections.Generic;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Modularity;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.UI
{
    public class MainWebRepository : IWebRepository
    {
        public IViewEngine GetViewEngine()
        {
            return new ViewEngineFactory().GetViewEngine();
        }

        public IViewEngine GetPrecompiledViewEngine()
        {
            return new ViewEngineFactory().GetPrecompiledViewEngine();
        }

        public string AreaName { get { return ""; } }

        public string GuiAreaName { get { return SR.Dashboards; } }

        public IDictionary<string, string> GuiAreaNames
        {
            get
            {
                return UserCultureLocalizationHelper.GetResInAllLangs(c => LocalizationHelper.GetResourceValue(typeof(SR), "Dashboards", c));
            }
        }
    }
}
