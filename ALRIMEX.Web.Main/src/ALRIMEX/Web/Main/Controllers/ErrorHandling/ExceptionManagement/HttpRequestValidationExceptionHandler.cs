/*
 * Turns a request validation failure into field-level error data. The field name is cut from the
 * exception message, and its caption is looked up against the business entity type of the
 * controller whose action raised the exception. A single Key/Value pair is returned, holding the
 * field path and a localized message built from that caption.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.ErrorHandling.ExceptionManagement;
using ALRIMEX.Web.Main.Extensions;

namespace ALRIMEX.Web.Main.Controllers.ErrorHandling.ExceptionManagement
{
    public class HttpRequestValidationExceptionHandler : ExceptionHandler<HttpRequestValidationException>
    {
        public HttpRequestValidationExceptionHandler(HttpRequestValidationException exception, ExceptionContext filterContext)
            : base(exception, filterContext)
        {

        }

        protected override object GetExceptionData(HttpRequestValidationException exception)
        {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception));

            // Takes the text after the first '(' up to the first '='. For example, '...client
            // (Entity.Name="<b>").' gives Entity.Name. With no '(', IndexOf returns -1, so the
            // search starts at index 0.
            var propertyName = exception.Message.Substring(exception.Message.IndexOf('(') + 1).Split(new[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries)[0];

            if (propertyName == null)
                throw new InvalidOperationException("propertyName cannot be null");

            string propertyNameToGetCaption = null;
            // For a dotted path only the last segment, Name in the example, is used for the
            // caption, while Key keeps the full path.
            if (propertyName.Contains('.'))
            {
                var parts = propertyName.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                propertyNameToGetCaption = parts[parts.Length - 1];
            }

            var propertyCaption = LocalizationHelper.GetPropertyCaption(FilterContext.Controller.GetType().GetControllerBusinessEntityType(), propertyNameToGetCaption ?? propertyName);
            string format = string.Format(Cult.Inv(), MiroLin.Web.SR.ErrIncorrectBindValue, propertyCaption);
            var items = new[] { new { Key = propertyName, Value = format } };

            return items;
        }

    }
}
