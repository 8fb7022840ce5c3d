/*
 * Per-action filter that, after the result runs, sets X-Frame-Options to SAMEORIGIN for requests
 * whose query string RequestHelper.IsFrameRequest accepts.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.Request;

namespace ALRIMEX.Web.Main.Core
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class AllowFramesFilterAttribute : ActionFilterAttribute
	{
		public override void OnResultExecuted(ResultExecutedContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			if (RequestHelper.IsFrameRequest(filterContext.RequestContext.HttpContext.Request.QueryString))
			{
				// Headers.Add only appends, so the old value is removed first to leave a single
				// SAMEORIGIN value.
				filterContext.HttpContext.Response.Headers.Remove("X-Frame-Options");
				filterContext.HttpContext.Response.Headers.Add("X-Frame-Options", "SAMEORIGIN");
			}
		}
	}
}
