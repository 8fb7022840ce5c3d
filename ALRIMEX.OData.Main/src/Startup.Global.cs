using System.Web;
using MiroLin.Web.HttpContextStandart;

namespace ALRIMEX.OData.Main
{
    /// <summary>
    /// The site's application class (Global.asax: Inherits="ALRIMEX.OData.Main.Startup"): ASP.NET runs
    /// Application_Start once, then each request through Web API's routes.
    /// </summary>
    public partial class Startup : HttpApplication
    {
        /// <summary>The request's context adapter (CachedHttpContextAccessor) is dropped when the request ends.</summary>
        protected void Application_EndRequest() => HttpContextHelper.RemoveCurrentContextFromCache();
    }
}
