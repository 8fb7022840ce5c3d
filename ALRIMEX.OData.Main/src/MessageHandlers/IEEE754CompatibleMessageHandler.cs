/*
 * Web API handler that lets a client ask for IEEE754-compatible JSON. It looks in the request's
 * Accept header for an application/json entry whose parameters include IEEE754Compatible, matched
 * case-insensitively, and copies that parameter onto the response's Content-Type.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace ALRIMEX.OData.Main.MessageHandlers
{
    internal sealed class IEEE754CompatibleMessageHandler : DelegatingHandler
    {
        private const string IEEE754Compatible = "IEEE754Compatible";

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // check if the request had an `Accept` header entry with "IEEE754Compatible" set as a parameter
            NameValueHeaderValue ieee754CompatibleHeader = request.Headers.Accept?
                .Where(e => e.MediaType == "application/json")
                .SelectMany(e => e.Parameters)
                .Where(e => string.Equals(e.Name, IEEE754Compatible, System.StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            // The header is found before the inner handlers run, and the continuation only reads
            // the result they produce. GetResult rethrows if the inner call faulted. The parameter
            // is added only when the response has content with a Content-Type.
            return base.SendAsync(request, cancellationToken).ContinueWith(response => 
                {
                    HttpResponseMessage responseMessage = response.GetAwaiter().GetResult();
                    
                    if (ieee754CompatibleHeader != null && responseMessage.Content?.Headers.ContentType != null)
                    {
                        // add the IEEE754Compatible header parameter to the Content-Type
                        responseMessage.Content.Headers.ContentType.Parameters.Add(ieee754CompatibleHeader);
                    }
                
                    return responseMessage;
                }, cancellationToken);
        }
    }
}
