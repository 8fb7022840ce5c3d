/*
 * Global filter that adds the default Content-Security-Policy before each action runs.
 */
using System;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Core
{
	public sealed class ContentSecurityPolicyFilterAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			// It is added before the action, so per-action filters that run after the result can
			// remove and replace it.
			filterContext.HttpContext.Response.AddHeader("Content-Security-Policy", "default-src 'self'; script-src 'self' 'unsafe-eval' 'unsafe-inline'; style-src 'self' 'unsafe-inline'");
			base.OnActionExecuting(filterContext);
		}
	}
}
