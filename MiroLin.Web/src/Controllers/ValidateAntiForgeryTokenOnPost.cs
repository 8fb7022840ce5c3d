/*
 * Authorization filter that enforces anti-forgery tokens on POST requests. Requests that are not
 * POST, controllers whose full type name contains "OData", and actions marked with
 * SkipAntiForgeryCheckAttribute pass unchecked. AJAX posts without a form content type are checked
 * against the cookie token and a request header. Other posts are checked against the form field
 * first and fall back to the header check if that throws. A failed check ends with
 * HttpAntiForgeryException.
 */
using System;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace MiroLin.Web.Controllers
{
    public class ValidateAntiForgeryTokenOnPost : IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationContext filterContext)
        {
            if (filterContext == null)
            {
                throw new ArgumentNullException(nameof(filterContext));
            }

            var httpContext = filterContext.HttpContext;

            if (!IsPostRequest(httpContext) || IsODataController(filterContext))
            {
                return;
            }

            // With inherit false, only an attribute placed directly on the action counts.
            if (filterContext.ActionDescriptor.IsDefined(typeof(SkipAntiForgeryCheckAttribute), false))
                return;

            // "form-" matches both application/x-www-form-urlencoded and multipart/form-data, so
            // those AJAX posts take the form-field path below.
            if (httpContext.Request.IsAjaxRequest() && httpContext.Request.ContentType.IndexOf("form-",
                StringComparison.InvariantCultureIgnoreCase) < 0)
            {
                ValidateAjaxRequest(filterContext);
                return;
            }
            try
            {
                //context will validate all request parameters that are named the same as AntiForgeryConfig.FormFieldName
                AntiForgery.Validate();
            }
            catch (HttpAntiForgeryException)
            {
                // If it fails, it could be an ajax request with the token in a header
                // let's try to validate it like ajax one
                ValidateAjaxRequest(filterContext);
            }
        }

        private static bool IsPostRequest(HttpContextBase httpContext)
        {
            // Upper-casing before the ordinal comparison makes the method match case-insensitive,
            // so "post" counts as POST.
            return String.CompareOrdinal(httpContext.Request.HttpMethod.ToUpperInvariant(), "POST") == 0;
        }

        private static bool IsODataController(AuthorizationContext filterContext)
        {
            var ctrlType = filterContext.Controller.GetType();
            // This is a substring match on namespace plus class name, so any controller with
            // "OData" anywhere in its full name skips validation.
            return ctrlType.FullName.IndexOf("OData", StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        private static void ValidateAjaxRequest(AuthorizationContext filterContext)
        {
            // A missing cookie passes a null token into Validate, which then rejects the request.
            HttpContextBase httpContext = filterContext.HttpContext;
            // fastcgi-mono-server names a header by its CGI variable (HTTP___REQUESTVERIFICATIONTOKEN), underscores as dashes
            AntiForgery.Validate(httpContext.Request.Cookies[AntiForgeryConfig.CookieName]?.Value,
                httpContext.Request.Headers["__RequestVerificationToken"] ?? httpContext.Request.Headers["--RequestVerificationToken"]);
        }
    }
    /// <summary>
    /// Only methods can carry this marker, and the filter checks it on the action itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SkipAntiForgeryCheckAttribute : Attribute
    {
        public SkipAntiForgeryCheckAttribute() { }
    }
}
