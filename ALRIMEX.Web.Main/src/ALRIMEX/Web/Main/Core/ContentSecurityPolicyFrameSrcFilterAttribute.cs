/*
 * Per-action filter that, after the result, replaces the global Content-Security-Policy with a
 * copy that adds frame-src * so pages may embed frames from any origin.
 */
using System;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Core
{
	public sealed class ContentSecurityPolicyFrameSrcFilterAttribute : ActionFilterAttribute
	{
		public override void OnResultExecuted(ResultExecutedContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			var httpResponse = filterContext.HttpContext.Response;

			// The old policy is removed so that only the frame-enabled one is sent.
			httpResponse.Headers.Remove("Content-Security-Policy");
			httpResponse.AddHeader("Content-Security-Policy", "default-src 'self'; script-src 'self' 'unsafe-eval' 'unsafe-inline'; style-src 'self' 'unsafe-inline'; frame-src *");

			base.OnResultExecuted(filterContext);
		}
	}
}
