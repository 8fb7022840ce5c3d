/*
 * Configures Web API at startup: global OData query options, optional CORS, the OData route under
 * the odata prefix, a swagger.json route and a catch-all route serving index.html. It also adds
 * the message handlers that run on each request and sets UTC as the OData time zone.
 */
using System;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Cors;
using Microsoft.AspNet.OData.Batch;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using MiroLin.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.OData.Edm;
using MiroLin.OData.Extensions;
using ALRIMEX.OData.Main.MessageHandlers;

namespace ALRIMEX.OData.Main
{
    public static class WebApiConfig
    {
        public const string ODATA_ROUTE_PREFIX = "odata";
        public static void Register(HttpConfiguration config)
        {
            if(config == null) throw new ArgumentNullException(nameof(config));

            // Enables $select, $expand, $filter, $orderby and $count for all entity sets and caps
            // $top at 6000.
            config.Select().Expand().Filter().OrderBy().MaxTop(6000).Count();

            // CORS is enabled only when a PWA HTTPS origin is configured, and then allows any
            // header and any method from that origin.
            string mappedValue = ConfigProvider.TenantsConfig.PWAHttpsUrlPath;
            if (!string.IsNullOrEmpty(mappedValue))
            {
                config.EnableCors(new EnableCorsAttribute(mappedValue, "*","*"));
            }

            config.MapODataServiceRoute(ODATA_ROUTE_PREFIX, IocContainer.Get<IEdmModelBuilder>().Model, new DefaultODataBatchHandler(GlobalConfiguration.DefaultServer), IocContainer.Get<IODataEntityReferenceLinkMaterializer>());

            config.Routes.MapHttpRoute(
                name: "swagger_json",
                routeTemplate: "swagger.json",
                defaults: null,
                constraints: null,
                handler: new SwaggerJsonHandler());

            // Registered after the OData and swagger routes so that {*anything} only catches
            // requests they do not match.
            config.Routes.MapHttpRoute(
                name: "Default",
                routeTemplate: "{*anything}",
                defaults: null,
                constraints: null,
                handler: new DefaultRouteMessageHandler());

            // Handlers run in the order added: the Windsor scope is opened first, so
            // authentication and SetLoggedUser already run inside that request's scope.
            config.MessageHandlers.Add(new ScopeRegistratorMessageHandler(Model.Components));
            config.MessageHandlers.Add(new AuthenticationMessageHandler());
            config.MessageHandlers.Add(new IEEE754CompatibleMessageHandler());
            config.SetTimeZoneInfo(TimeZoneInfo.Utc);
        }
    }
}
