/*
 * A JsonResult that writes Data to the response with Newtonsoft.Json, using the serializer
 * settings the instance holds.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace ALRIMEX.Web.Main.Core
{
	public class JsonNetResult : JsonResult
	{
		public JsonNetResult()
		{
			// With ReferenceLoopHandling.Error, an object graph that loops makes Serialize throw
			// rather than write.
			Settings = new JsonSerializerSettings
			{
				ReferenceLoopHandling = ReferenceLoopHandling.Error
			};
		}

		/// <summary>
		/// The property can't be reassigned, but callers can still change the settings object
		/// before the result runs.
		/// </summary>
		public JsonSerializerSettings Settings { get; }

		public override void ExecuteResult(ControllerContext context)
		{
			if (context == null)
				throw new ArgumentNullException(nameof(context));

			HttpResponseBase response = context.HttpContext.Response;

			if (ContentEncoding != null)
				response.ContentEncoding = ContentEncoding;

			// For null Data the response body stays empty and ContentType is not set.
			if (Data == null)
				return;

			response.ContentType = string.IsNullOrEmpty(ContentType) ? "application/json" : ContentType;

			var serializer = JsonSerializer.Create(Settings);
			serializer.Serialize(response.Output, Data);
		}
	}
}
