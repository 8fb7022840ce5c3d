using System.Web.Mvc;

namespace BRADEREX.AccAuthorization.Web.Modularity
{
    /// <summary>
    /// Razor engine that looks for partial views under the BRADEREX folders first, then shared
    /// widgets.
    /// </summary>
    public class AccAutViewEngineRS : RazorViewEngine
    {
        public AccAutViewEngineRS()
            : base()
        {
            this.PartialViewLocationFormats = new[]
            {
                "~/Views/BRADEREX/{1}/{0}.cshtml",
                "~/Views/BRADEREX/Shared/{0}.cshtml",
                "~/Views/Widgets/{0}.cshtml",
            };

            // Inside areas, the shared widgets folder is not searched.
            this.AreaPartialViewLocationFormats = new[]
            {
                "~/Views/BRADEREX/{1}/{0}.cshtml",
                "~/Views/BRADEREX/Shared/{0}.cshtml"
            };
        }
    }
}
