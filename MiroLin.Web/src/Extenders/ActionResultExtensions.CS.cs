/*
 * Renders an MVC action result to a string by pointing the response output at a ResponseCapture
 * while the result executes, then restoring the original writer on disposal.
 */
using System;
using System.Web.Mvc;

namespace MiroLin.Web.Extenders
{
	public static class ActionResultExtensions
	{
		public static String Capture(this ActionResult result, ControllerContext controllerContext)
		{
			if (result == null)
				throw new ArgumentNullException(nameof(result));
			if (controllerContext == null)
				throw new ArgumentNullException(nameof(controllerContext));

			using (var capture = new ResponseCapture(controllerContext.RequestContext.HttpContext.Response))
			{
				result.ExecuteResult(controllerContext);
				// The text is read before the using block disposes the capture, which restores the
				// writer and nulls the buffer.
				return capture.ToString();
			}
		}
	}
}
