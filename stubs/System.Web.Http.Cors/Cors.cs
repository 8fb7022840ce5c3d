// Stand-in for System.Web.Http.Cors: EnableCors adds a message handler that applies the policy to every request.
// A request whose Origin is allowed gets Access-Control-Allow-Origin; its preflight (OPTIONS with
// Access-Control-Request-Method) is answered by the handler when the method and headers are allowed too.
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.Cors;

namespace System.Web.Http.Cors
{
    public class EnableCorsAttribute : Attribute
    {
        public EnableCorsAttribute(string origins, string headers, string methods)
        {
            Origins = Split(origins);
            Headers = Split(headers);
            Methods = Split(methods);
        }

        public string[] Origins { get; }
        public string[] Headers { get; }
        public string[] Methods { get; }

        private static string[] Split(string list) => (list ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();

        internal static bool Allows(string[] allowed, string value) => allowed.Contains("*") || allowed.Contains(value, StringComparer.OrdinalIgnoreCase);
    }

    internal class CorsMessageHandler : DelegatingHandler
    {
        private readonly EnableCorsAttribute _policy;

        public CorsMessageHandler(EnableCorsAttribute policy) => _policy = policy;

        /// <summary>
        /// Only the policy given to EnableCors is applied; unlike Web API's CORS handler, this one
        /// never looks for an [EnableCors] attribute on the controller or action, so such an
        /// attribute changes nothing here.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var origin = request.Headers.TryGetValues("Origin", out var o) ? o.First() : null;
            // A preflight from an origin outside the policy is passed on to the next handlers
            // here, whereas Web API's handler answers it with 400 Bad Request.
            if (origin == null || !EnableCorsAttribute.Allows(_policy.Origins, origin))
                return await base.SendAsync(request, cancellationToken);
            if (request.Method == HttpMethod.Options && request.Headers.TryGetValues("Access-Control-Request-Method", out var m))
            {
                var method = m.First();
                var headers = request.Headers.TryGetValues("Access-Control-Request-Headers", out var h)
                    ? h.SelectMany(x => x.Split(',')).Select(x => x.Trim()).Where(x => x.Length > 0).ToArray() : new string[0];
                if (!EnableCorsAttribute.Allows(_policy.Methods, method) || headers.Any(x => !EnableCorsAttribute.Allows(_policy.Headers, x)))
                    return request.CreateResponse(HttpStatusCode.BadRequest);
                var preflight = request.CreateResponse(HttpStatusCode.OK);
                preflight.Headers.Add("Access-Control-Allow-Origin", origin);
                preflight.Headers.Add("Access-Control-Allow-Methods", method);
                if (headers.Length > 0)
                    preflight.Headers.Add("Access-Control-Allow-Headers", string.Join(",", headers));
                return preflight;
            }
            var response = await base.SendAsync(request, cancellationToken);
            response.Headers.Add("Access-Control-Allow-Origin", origin);
            return response;
        }
    }
}

namespace System.Web.Http
{
    public static class CorsHttpConfigurationExtensions
    {
        /// <summary>The handler goes first, before the other message handlers (authentication answers no preflight).</summary>
        public static void EnableCors(this HttpConfiguration httpConfiguration, EnableCorsAttribute defaultPolicyProvider) =>
            httpConfiguration.MessageHandlers.Insert(0, new CorsMessageHandler(defaultPolicyProvider));
    }
}
