/*
 * Supplies this module's view engines and area names. Each engine request creates a new
 * ViewEngineFactory. The area name is read from the module attribute on this type, and the GUI
 * names come from the SR.AreaName resource.
 */
using System.Collections.Generic;
using System.Web.Mvc;

using BRADEREX.Administration.Web;

using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Modularity;

namespace BRADEREX.Administration.Web.Modularity
{
	public class AdministrationWebRepository : IWebRepository
	{
		public IViewEngine GetViewEngine()
		{
			return new ViewEngineFactory().GetViewEngine();
		}

		public IViewEngine GetPrecompiledViewEngine()
		{
			return new ViewEngineFactory().GetPrecompiledViewEngine();
		}

		public string AreaName => ModuleDataAttribute.GetCurrentModuleAreaName(GetType());

		public string GuiAreaName => SR.AreaName;

		/// <summary>
		/// The callback returns the AreaName resource for each culture c, giving one localized name
		/// per language.
		/// </summary>
		public IDictionary<string, string> GuiAreaNames => UserCultureLocalizationHelper.GetResInAllLangs(
			c => MiroLin.BL.Localization.LocalizationHelper.GetResourceValue(typeof(SR), nameof(SR.AreaName), c));
	}
}
