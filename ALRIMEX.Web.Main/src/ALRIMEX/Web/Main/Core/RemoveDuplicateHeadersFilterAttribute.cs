/*
 * Global filter that, after each result, collapses response headers that hold repeated values.
 */
using System;
using System.Linq;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Core
{
	public sealed class RemoveDuplicateHeadersFilterAttribute : ActionFilterAttribute
	{
		public override void OnResultExecuted(ResultExecutedContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));

			var responseHeaders = filterContext.HttpContext.Response.Headers;

			// AllKeys is a copied array, so removing and re-adding keys inside the loop is
			// allowed.
			foreach (string key in responseHeaders.AllKeys)
			{
				string[] headerValues = responseHeaders.GetValues(key);

				if (headerValues != null && headerValues.Length > 1)
				{
					responseHeaders.Remove(key);

					// Distinct compares case-sensitively and keeps first-seen order. Example:
					// "DENY","DENY" becomes one "DENY", while "DENY","SAMEORIGIN" both stay.
					foreach (string distinctHeaderValue in headerValues.Distinct())
					{
						responseHeaders.Add(key, distinctHeaderValue);
					}
				}
			}
		}
	}
}
