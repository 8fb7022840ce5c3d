/*
 * Global filter that appends X-Frame-Options DENY after each result.
 */
using System;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Core
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DenyFramesFilterAttribute : ActionFilterAttribute
	{
		public override void OnResultExecuted(ResultExecutedContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));
			// The value is appended, so it can sit beside a value added elsewhere;
			// RemoveDuplicateHeadersFilterAttribute merges only values that are equal.
			filterContext.HttpContext.Response.Headers.Add("X-Frame-Options", "DENY");
		}
	}
}
