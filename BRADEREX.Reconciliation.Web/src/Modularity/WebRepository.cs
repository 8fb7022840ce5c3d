/*
 * Gives the host the Reconciliation module's view engines, its area name and its area title in
 * each language. Each view-engine call creates a new ViewEngineFactory.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.Modularity;

namespace BRADEREX.Reconciliation.Web.Modularity
{
	/// <summary>
	/// Repository for assembly of Reconciliation module.
	/// </summary>
	public class WebRepository : IWebRepository
	{
		/// <inheritdoc />
		public IViewEngine GetViewEngine()
		{
			// Because a new factory is built here on each call, every call returns a new
			// ReconViewEngine and nothing is cached between calls.
			return new ViewEngineFactory().GetViewEngine();
		}

		/// <inheritdoc />
		public IViewEngine GetPrecompiledViewEngine()
		{
			return new ViewEngineFactory().GetPrecompiledViewEngine();
		}

		/// <inheritdoc />
		public string AreaName => ModuleDataAttribute.GetCurrentModuleAreaName(GetType());

		/// <inheritdoc />
		public string GuiAreaName => SR.AreaName;

		/// <inheritdoc />
		public IDictionary<string, string> GuiAreaNames => UserCultureLocalizationHelper.GetResInAllLangs(c =>
			LocalizationHelper.GetResourceValue(typeof(SR), "AreaName", c));
	}
}
