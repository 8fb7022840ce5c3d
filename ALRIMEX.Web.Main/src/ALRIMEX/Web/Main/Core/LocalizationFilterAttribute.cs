/*
 * Sets the culture from request headers for anonymous users who have no "lang" cookie.
 */
using System;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using MiroLin.Web;

namespace ALRIMEX.Web.Main.Core
{
	public sealed class LocalizationFilterAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			// Both conditions must hold: a cookie, or a signed-in name, leaves the culture as it
			// is.
			if (filterContext.RequestContext.HttpContext.Request.Cookies.Get("lang") == null && string.IsNullOrEmpty(Thread.CurrentPrincipal.Identity.Name))
				LanguageHelper.TrySwitchCultureBasedOnHeaders(filterContext.RequestContext.HttpContext.ApplicationInstance.Context);

			base.OnActionExecuting(filterContext);
		}
	}
}
