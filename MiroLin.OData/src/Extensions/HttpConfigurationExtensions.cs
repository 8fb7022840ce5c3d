/*
 * Maps an OData route whose prefix equals its name. It fills that route's service container with
 * the given model, batch handler and reference-link materializer, the UTC payload converter, and a
 * routing-convention list. It also sets reader settings that leave message streams open, cap a
 * request at 0x6400000 bytes (104,857,600), and relax the undeclared-property check, plus a custom
 * resource deserializer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Microsoft.AspNet.OData.Batch;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using Microsoft.AspNet.OData.Routing;
using Microsoft.AspNet.OData.Routing.Conventions;
using Microsoft.OData;
using Microsoft.OData.Edm;

namespace MiroLin.OData.Extensions
{
    public static class HttpConfigurationExtensions
    {
        public static ODataRoute MapODataServiceRoute(this HttpConfiguration configuration, string routeName, IEdmModel model, ODataBatchHandler batchHandler, IODataEntityReferenceLinkMaterializer materializer)
        {
            // routeName is passed as both the route name and the URL prefix, so "odata" serves
            // requests under /odata/.
            return Microsoft.AspNet.OData.Extensions.HttpConfigurationExtensions.MapODataServiceRoute(configuration, routeName, routeName, builder =>
                builder
                    .AddService(ServiceLifetime.Singleton, _ => model)
                    .AddService(ServiceLifetime.Singleton, _ => batchHandler)
                    .AddService<ODataPayloadValueConverter, DatabaseDateTimeToUtcConverter>(ServiceLifetime.Singleton)
                    .AddService<IEnumerable<IODataRoutingConvention>>(ServiceLifetime.Singleton, _ =>
                    {
                        // The default conventions are created per route, and the attribute-routing
                        // one is bound to this route name and configuration.
                        IList<IODataRoutingConvention> conventions = ODataRoutingConventions.CreateDefaultWithAttributeRouting(routeName, configuration);
                        // Single throws if the default list holds no NavigationRoutingConvention,
                        // or holds more than one.
                        NavigationRoutingConvention navigationConvention = conventions.OfType<NavigationRoutingConvention>().Single();
                        int index = conventions.IndexOf(navigationConvention);
                        conventions.RemoveAt(index);
                        // The custom convention goes into the same slot, because conventions are
                        // tried in list order and the first match selects the action.
                        conventions.Insert(index, new CustomPropertyRoutingConvention());
                        return conventions;
                    })
                    .AddService(ServiceLifetime.Singleton, _ => materializer)
                    // A property the model does not declare (a client proxy's member this model leaves out, as an
                    // account's LockState) is read, then skipped by the resource deserializer below.
                    .AddServicePrototype(new ODataMessageReaderSettings
                    {
                        EnableMessageStreamDisposal = false,
                        MessageQuotas = new ODataMessageQuotas { MaxReceivedMessageSize = 0x6400000 },
                        Validations = ValidationKinds.All & ~ValidationKinds.ThrowOnUndeclaredPropertyForNonOpenType
                    })
                    .AddService<ODataResourceDeserializer, Formatter.ReferenceLinkResourceDeserializer>(ServiceLifetime.Singleton));
        }
    }
}
