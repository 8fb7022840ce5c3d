/*
 * Writes each unhandled Web API exception to the default ELMAH error log for the current HTTP
 * context, then returns an already completed task because logging happens inline.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http.ExceptionHandling;
using Elmah;

namespace ALRIMEX.OData.Main
{
    public class ElmahExceptionLogger : IExceptionLogger
    {
        public Task LogAsync(ExceptionLoggerContext context, CancellationToken cancellationToken)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));

            ErrorLog.GetDefault(HttpContext.Current).Log(new Error(context.Exception));

            return Task.CompletedTask;
        }
    }
}
