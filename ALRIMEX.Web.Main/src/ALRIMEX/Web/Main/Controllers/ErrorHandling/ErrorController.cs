/*
 * Renders the error page for a failed request. HttpError packs the status code, exception type
 * name, message and HTML-formatted stack trace into an ExceptionWrapper and picks a view for it.
 * Users in the ADMIN role always get the detailed Error view; everyone else gets a view chosen by
 * exception type and HTTP status. For request validation failures, the offending field and an
 * encoded message are first stored as JSON in ViewData under CurrentPropertyName.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main.Models.AuthenticationModel;

namespace ALRIMEX.Web.Main.Controllers.ErrorHandling
{
    [Authorize]
    [DisplayEntityName(nameof(SR.Error), typeof(SR))]
    public class ErrorController : IxnedorBaseController
    {
        /// <summary>
        /// Picks the error view: administrators always see the full Error view, other users a
        /// status-specific or friendly page. Rendered within the failed request, so a POST refused for its anti-forgery
        /// token is not refused again.
        /// </summary>
        [SkipAntiForgeryCheck]
        public ActionResult HttpError(Exception exception)
        {
            ExceptionWrapper wrapper;
            var fullInfo = false;
            var httpStatusCode = HttpStatusCode.InternalServerError;

            try
            {
                var accountMembershipService = new AccountMembershipService();
                // Anonymous users never get full info, because IsRoleGranted is reached only after
                // the authentication check passes.
                fullInfo = User.Identity.IsAuthenticated && accountMembershipService.IsRoleGranted(User.Identity.Name, "ADMIN");

                if (exception is HttpException exTentative)
                {
                    // Only an HttpException carries a status. For example, code 404 later selects
                    // Http404, while any other exception type keeps 500 and reaches ErrorFriendly.
                    httpStatusCode = (HttpStatusCode)exTentative.GetHttpCode();
                }

                ProcessHttpRequestValidationException(exception);

                // Stack trace line breaks become double br tags so the trace prints line by line
                // in HTML. A missing trace becomes an empty string.
                wrapper = new ExceptionWrapper(
                    (int)httpStatusCode,
                    exception.GetType().Name,
                    exception.Message,
                    exception.StackTrace == null ? string.Empty : exception.StackTrace.Replace("\r\n", "<br/><br/>"));
            }
            catch (Exception ex)
            {
                // If anything above throws, including a null exception reaching GetType, the
                // wrapper describes that new exception instead of the original, with status 500.
                httpStatusCode = HttpStatusCode.InternalServerError;
                wrapper = new ExceptionWrapper(
                    (int)httpStatusCode,
                    ex.GetType().Name,
                    ex.Message,
                    ex.StackTrace.Replace("\r\n", "<br/><br/>"));
            }


            // This is checked before the status switch, so a constraint violation gets its own
            // view whatever status was read.
            if (exception is ConstraintViolationExException)
            {
                return View(fullInfo ? "Error" : "ErrorConstraintViolation", wrapper);
            }

            switch (httpStatusCode)
            {
                case HttpStatusCode.Forbidden:
                    return View(fullInfo ? "Error" : "Http403", wrapper);

                case HttpStatusCode.NotFound:
                    return View(fullInfo ? "Error" : "Http404", wrapper);

                default:
                    return View(fullInfo ? "Error" : "ErrorFriendly", wrapper);
            }

        }

        private void ProcessHttpRequestValidationException(Exception exception)
        {
            // Processing continues only for an HttpRequestValidationException whose InnerException
            // is also one; the Data lookup and Message below are read from the outer exception.
            if (!((exception as HttpRequestValidationException)?.InnerException is HttpRequestValidationException))
                return;
            var exInner = (HttpRequestValidationException)exception;

            //message that should conatain html but it will be encoded
            if (!exInner.Data.Contains("CurrentPropertyName"))
                return;

            // Double quotes become single quotes before HTML encoding, and the single entry is
            // serialized to JSON.
            List<object> items = new List<object> { new { CurrentPropertyName = exInner.Data["CurrentPropertyName"], ErrorMessage = HttpUtility.HtmlEncode(exInner.Message.Replace('"', '\'')) } };
            ViewData["CurrentPropertyName"] = items.ToJson(maxDepth: 10);
        }
    }

    public class ExceptionWrapper
    {
        public ExceptionWrapper(int httpStatusCode, string exception, string message, string trace)
        {
            HttpStatusCode = httpStatusCode;
            Exception = exception;
            Message = message;
            StackTrace = trace;
        }

        public int HttpStatusCode { get; set; }

        public string Exception { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }
    }

}
