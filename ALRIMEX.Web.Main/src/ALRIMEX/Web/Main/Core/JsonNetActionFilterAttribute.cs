/*
 * Global filter that swaps each plain JsonResult an action returns for a JsonNetResult, so JSON is
 * written by Newtonsoft.Json.
 */
using System;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Core
{
	public sealed class JsonNetActionFilterAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuted(ActionExecutedContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			// The exact type test leaves JsonResult subclasses alone, JsonNetResult included, so a
			// result is never wrapped twice.
			if (filterContext.Result.GetType() == typeof(JsonResult))
			{
				var jsonResult = (JsonResult)filterContext.Result;
				// The encoding, content type, data and request behavior carry over unchanged.
				filterContext.Result = new JsonNetResult
				{
					ContentEncoding = jsonResult.ContentEncoding,
					ContentType = jsonResult.ContentType,
					Data = jsonResult.Data,
					JsonRequestBehavior = jsonResult.JsonRequestBehavior
				};
			}

			base.OnActionExecuted(filterContext);
		}
	}
}
