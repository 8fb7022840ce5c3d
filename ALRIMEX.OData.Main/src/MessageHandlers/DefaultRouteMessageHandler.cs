/*
 * Answers every request routed to it with status 200 and the application's root index.html,
 * whatever the path or method, streaming the file opened read-only with read sharing so concurrent
 * requests can open it.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Hosting;

namespace ALRIMEX.OData.Main.MessageHandlers
{
    public class DefaultRouteMessageHandler : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StreamContent(new FileStream(HostingEnvironment.MapPath("~/") +  @"index.html", FileMode.Open, FileAccess.Read, FileShare.Read));
            response.Content.Headers.ContentType = new MediaTypeHeaderValue("text/html");

            return Task.FromResult(response);
        }
    }
}
