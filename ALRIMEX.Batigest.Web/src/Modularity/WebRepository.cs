/*
 * Supplies module data through IWebRepository. View engines come from a fresh ViewEngineFactory on
 * every call, with nothing cached. The area name comes from ModuleDataAttribute on this type, and
 * display names come from the AreaName resource.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Modularity;

namespace ALRIMEX.Batigest.Web.Modularity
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
			get
			{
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
				// One entry is built per culture that GetResInAllLangs supplies, each reading
				// AreaName for culture c.
				return UserCultureLocalizationHelper.GetResInAllLangs(c => MiroLin.BL.Localization.LocalizationHelper.GetResourceValue(typeof(SR), "AreaName", c));
			}
		}
	}
}
