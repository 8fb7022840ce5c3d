/*
 * Per-action filter that, after the result, replaces the global Content-Security-Policy with a
 * copy that also allows images from data: URIs and any host.
 */
using System;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Core
{
	public sealed class ContentSecurityPolicyAllowSrcDataFilterAttribute : ActionFilterAttribute
	{
		public override void OnResultExecuted(ResultExecutedContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			var httpResponse = filterContext.HttpContext.Response;

			// Removing the header first leaves one policy, not two.
			httpResponse.Headers.Remove("Content-Security-Policy");
			httpResponse.AddHeader("Content-Security-Policy", "default-src 'self'; script-src 'self' 'unsafe-eval' 'unsafe-inline'; style-src 'self' 'unsafe-inline'; img-src 'self' data: *");

			base.OnResultExecuted(filterContext);
		}
	}
}
