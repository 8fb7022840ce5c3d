/*
 * JsonResult that serializes Data with Newtonsoft.Json, using the settings produced by
 * JSON.GetSettings. The constructor allows GET, so the DenyGet check in ExecuteResult fires only
 * if a caller sets JsonRequestBehavior back afterwards.
 */
using MiroLin.BL.Serialization;
using System;
using System.IO;
using System.Web.Mvc;

namespace MiroLin.Web.Controllers.Tools
{
    public class IxnedorJsonResultFasade : JsonResult
    {
        public IxnedorJsonResultFasade() : base()
        {
            JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            Settings = global::MiroLin.BL.Serialization.JSON.GetSettings(new System.Collections.Generic.List<Newtonsoft.Json.Serialization.ErrorEventArgs>(), true, ignoreEagerLoadingLists: true, dateTimeIsoFormat: 10);
        }

        /// <summary>
        /// Get-only, but the settings object itself can still be adjusted before the result
        /// executes, because a serializer is created from it on every ExecuteResult.
        /// </summary>
        public Newtonsoft.Json.JsonSerializerSettings Settings { get; }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            if (JsonRequestBehavior == JsonRequestBehavior.DenyGet && string.Equals(context.HttpContext.Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("JSON GET is not allowed");

            var response = context.HttpContext.Response;
            // Falls back to application/json when no ContentType was set.
            response.ContentType = string.IsNullOrEmpty(ContentType) ? "application/json" : ContentType;
            if (ContentEncoding != null)
                response.ContentEncoding = ContentEncoding;
            // With null Data the headers are set but no body is written.
            if (Data == null)
                return;
            var jsonSerializer = Newtonsoft.Json.JsonSerializer.Create(Settings);
            // The whole payload is built in memory as one string and then written in a single
            // call.
            using (var sw = new StringWriter())
            {
                jsonSerializer.Serialize(sw, Data);
                response.Write(sw.ToString());
            }
        }
    }
}
