/*
 * Exposes this module's view engines and area names; both engine calls go to one factory per
 * repository, and names come from the module attribute and localized resources.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.AccAuthorization.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Modularity;

namespace BRADEREX.AccAuthorization.Web.Modularity
{
    public class WebRepository : IWebRepository
    {
        private readonly ViewEngineFactory _fact = new ViewEngineFactory();

        public IViewEngine GetViewEngine() => _fact.GetViewEngine();

        public IViewEngine GetPrecompiledViewEngine() => _fact.GetPrecompiledViewEngine();

        public string AreaName => ModuleDataAttribute.GetCurrentModuleAreaName(GetType());

        public string GuiAreaName => SR.AreaName;

        /// <summary>
        /// Fills a dictionary through the helper, reading the AreaName resource for each culture c
        /// that the helper passes in.
        /// </summary>
        public IDictionary<string, string> GuiAreaNames => UserCultureLocalizationHelper.GetResInAllLangs(c => LocalizationHelper.GetResourceValue(typeof(SR), "AreaName", c));
    }
}
