using System.Collections.Generic;
using System.Web.Mvc;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Each module's web area and its view engines.
    /// </summary>
    public interface IWebRepository
    {
        string AreaName { get; }
        string GuiAreaName { get; }

        /// <summary>
        /// Returns the transleted gui areas name
        /// </summary>
        IDictionary<string, string> GuiAreaNames { get; }

        /// <summary>
        /// Viewengine used for web application. It should not cache the location, becouse it is cleared after installing new modules.
        /// </summary>
        IViewEngine GetViewEngine();

        /// <summary>
        /// ViewEngine used to cache the locations for pre-compiled (razorgenerator) views.
        /// </summary>
        IViewEngine GetPrecompiledViewEngine();
    }
}
