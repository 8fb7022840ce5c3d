/*
 * Turns a ValidationException thrown by an action into a 400 response carrying an OData error,
 * with one detail per property error of each invalid entity. Any other exception, or a cancelled
 * request, goes to the base filter.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.OData;
using MiroLin.BL;

namespace MiroLin.OData.ExceptionFilters
{
    public sealed class ValidationExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override Task OnExceptionAsync(HttpActionExecutedContext actionExecutedContext, CancellationToken cancellationToken)
        {
            if (actionExecutedContext == null) throw new ArgumentNullException(nameof(actionExecutedContext));

            if (actionExecutedContext.Exception is ValidationException ex && !cancellationToken.IsCancellationRequested)
            {
                // The errors of all invalid entities are flattened into one list. For example, two
                // entities with 2 and 1 errors give 3 details, each holding the error message and
                // its PropertyName as the target.
                actionExecutedContext.Response =
                    actionExecutedContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                        new ODataError
                        {
                            Message = ex.Message,
                            Details = ex.InvalidEntities.Select(er => er.Value).SelectMany(e => e)
                                .Select(e => new ODataErrorDetail
                                {
                                    Message = e.Message,
                                    Target = e.PropertyName,
                                })
                                .ToList()
                        });

                return Task.CompletedTask;
            }

            return base.OnExceptionAsync(actionExecutedContext, cancellationToken);
        }
    }
}
