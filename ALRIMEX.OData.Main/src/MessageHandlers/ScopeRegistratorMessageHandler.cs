/*
 * Opens a Castle Windsor scope for each non-batch request and registers the scope for disposal
 * with the request, so components scoped to it are released when the request is disposed after the
 * response.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.Windsor;


namespace ALRIMEX.OData.Main.MessageHandlers
{
    public class ScopeRegistratorMessageHandler : DelegatingHandler
    {
        private readonly IWindsorContainer _container;

        public ScopeRegistratorMessageHandler(IWindsorContainer container)
        {
            _container = container;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // When request came not from batch manager we are wrapping it to scope
            if (!request.IsBatchRequest())
            {
                request.RegisterForDispose(_container.BeginScope());
            }

            return base.SendAsync(request, cancellationToken);
        }
    }
}
