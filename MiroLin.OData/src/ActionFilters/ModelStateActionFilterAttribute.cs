/*
 * Stops an action before it runs when model binding left the model state invalid, and answers 400
 * Bad Request with the model state errors as the body.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace MiroLin.OData.ActionFilters
{
    public sealed class ModelStateActionFilterAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (actionContext == null)
                throw new ArgumentNullException(nameof(actionContext));
            // Setting Response short-circuits Web API, so the action method itself is not invoked.
            if (!actionContext.ModelState.IsValid)
                actionContext.Response = actionContext.Request.CreateErrorResponse(
                    HttpStatusCode.BadRequest,
                    actionContext.ModelState);

            base.OnActionExecuting(actionContext);
        }
    }
}
