/*
 * Builds an OpenAPI 3.0 JSON description of the service's EDM model on every request and returns
 * it as application/json. The service root comes from the request's scheme, host and port, and
 * paths get the OData route prefix from WebApiConfig.
 */
using Microsoft.OpenApi;
using Microsoft.OpenApi.Extensions;
using Microsoft.OpenApi.OData;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MiroLin.BL;
using MiroLin.OData.Edm;

namespace ALRIMEX.OData.Main.MessageHandlers
{
    public class SwaggerJsonHandler : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            if(request == null) throw new System.ArgumentNullException(nameof(request));

            var doc = IocContainer.Get<IEdmModelBuilder>().Model.ConvertToOpenApi(new OpenApiConvertSettings {
                ServiceRoot = new System.Uri(request.RequestUri.GetLeftPart(System.UriPartial.Authority)),
                PathPrefix = WebApiConfig.ODATA_ROUTE_PREFIX
            });

            // Servers is cleared so the document lists no server entries; title, version and
            // description are fixed text.
            doc.Servers = null;
            doc.Info.Title = "OData Service for XRT Advanced";
            doc.Info.Version = "beta";
            doc.Info.Description = "Some description may be here.";

            var response = new HttpResponseMessage(HttpStatusCode.OK);
            response.Content = new StringContent(doc.SerializeAsJson(OpenApiSpecVersion.OpenApi3_0));
            response.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            return Task.FromResult(response);
        }
    }
}
