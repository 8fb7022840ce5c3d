/*
 * Boots the OData site. The OWIN Configuration maps SignalR and the swagger-ui files, then calls
 * Application_Start. That method sets the app and log identity, chooses which assemblies to
 * inspect, builds the container and model configuration, and registers Web API routes. It then
 * swaps in controller activation, type resolution and selection backed by the container, adds
 * Elmah exception logging and subscribes to notifications. The lifestyle classes below make
 * per-usage components scoped while a call-context scope is open.
 */
using System;
using Microsoft.Owin.Cors;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL.Config;
using System.Web.Hosting;
using System.Web.Http;
using System.Web.Routing;
using System.Web.Http.ExceptionHandling;
using System.Web.Http.Dispatcher;
using Microsoft.Extensions.DependencyInjection;
using Owin;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Lifestyle.Scoped;
using Microsoft.AspNet.SignalR;
using System.Reflection;
using Castle.MicroKernel.SubSystems.Configuration;
using Microsoft.AspNet.OData;
using MiroLin.OData;
using MiroLin.OData.Edm;
using MiroLin.OData.Controllers.Dto;
using MiroLin.OData.Controllers;
using MiroLin.BL.WindsorTools;
using Microsoft.AspNet.OData.Builder;
using MiroLin.BL.NhibTune;
using System.IO.Compression;
using System.Net.Http;

namespace ALRIMEX.OData.Main
{
    public partial class Startup
    {
        private const string _SIGNALR_MAP_ID = "/signalr";
        private const string _LOGS_APPDOMAIN_ID = "ODATA_web_site";

        public void ConfigureServices(IServiceCollection services)
        {
        }

        public void Configuration(IAppBuilder app)
        {
            // SignalR gets its own branch, so the allow-all CORS policy covers only requests under
            // /signalr.
            app.Map(_SIGNALR_MAP_ID, map =>
            {
                map.UseCors(CorsOptions.AllowAll);

                var hubConfiguration = new HubConfiguration();
                map.RunSignalR(hubConfiguration);
            });

            app.UseStaticFiles("/swagger-ui");

            // Runs after the SignalR branch and static files are mapped, so all container and Web
            // API setup follows the OWIN pipeline setup.
            Application_Start();
        }

#pragma warning disable MA0051 // Method is too long
        protected void Application_Start()
        {
            // Keeps assemblies whose name contains ".BL.", ends with ".BL" or contains "OData". It
            // is passed together with the tenants config's APIModules to build the inspection
            // filter.
            bool ApiFilter(AssemblyName e) => e.Name.Contains(".BL.") || e.Name.EndsWith(".BL", StringComparison.InvariantCulture) || e.Name.Contains("OData");

            MiroLin.Tech.BL.Config.EnvConfigProvider.AppName = "ODATA";
            Model.AppIdentfierForLoggs = HostingEnvironment.SiteName;
            Model.AppDomainForLoggs = _LOGS_APPDOMAIN_ID;
            // The lifestyle configurer and the assemblies to inspect are set before the container
            // is initialized below.
            LifeStyleConfigurer.Instance = new WebApiLifeStyleConfigurer();
            Model.AssembliesToInspect = Utils.CreateFilterBasedOnPredicate(ConfigProvider.TenantsConfig.APIModules, ApiFilter);

            Model.InitializeContainer();
            IocContainer.Get<IModelHelper>().InitCfg();
            RouteTable.Routes.Ignore("{resource}.axd/{*pathInfo}");

            // Routes are registered before the controller services are replaced. The selector is
            // built from the EDM model that the container resolves.
            GlobalConfiguration.Configure(WebApiConfig.Register);

            GlobalConfiguration.Configuration.Services.Replace(typeof(IHttpControllerActivator), new NextControllerActivator(Model.Components));
            GlobalConfiguration.Configuration.Services.Replace(typeof(IHttpControllerTypeResolver), new NextControllerTypeResolver(Model.Components.Kernel));
            GlobalConfiguration.Configuration.Services.Replace(typeof(IHttpControllerSelector), new NextControllerSelector(GlobalConfiguration.Configuration, IocContainer.Get<IEdmModelBuilder>().Model));
            GlobalConfiguration.Configuration.Services.Add(typeof(IExceptionLogger), new ElmahExceptionLogger());

            // Runs last, once the container and model configuration exist, because it resolves the
            // session factory.
            SubscribeOnNotifications();
        }
    }

    /// <summary>
    /// Operation-lifetime components get PerScopePerThreadManager and session-lifetime components
    /// get PerScopeTransientManager. Both methods throw ArgumentNullException on a null
    /// registration.
    /// </summary>
    public class WebApiLifeStyleConfigurer : ILifeStyleConfigurer
    {
        public void PerUsageOperationLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class
        {
            if(reg == null) throw new ArgumentNullException(nameof(reg));

            reg
                .LifestyleCustom<PerScopePerThreadManager>();
        }

        public void PerUsageSesionLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class
        {
            if(reg == null) throw new ArgumentNullException(nameof(reg));

            reg
                .LifestyleCustom<PerScopeTransientManager>();
        }
    }

    public sealed class PerScopeTransientManager : PerScopePerM2Manager<TransientLifestyleManager>
    {
    }


    public sealed class PerScopePerThreadManager : PerScopePerM2Manager<MiroLin.BL.WindsorTools.PerThreadLifestyleManager>
    {
    }

    /// <summary>
    /// The first, scoped manager is chosen whenever a call-context lifetime scope is open;
    /// otherwise TM2 is used. For example, two resolutions inside one BeginScope share an instance,
    /// while outside any scope the operation lifestyle falls back to per thread.
    /// </summary>
    public class PerScopePerM2Manager<TM2> : DefaultHybridLifestyleManager<ScopedLifestyleManager, TM2>
        where TM2 : ILifestyleManager, new()
    {
        protected override bool ConditionForFirst() => CallContextLifetimeScope.ObtainCurrentScope() != null;
    }

    public class WindsorIocInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            if(container == null) throw new ArgumentNullException(nameof(container));

            // Only non-generic INextODataBuilder implementations are registered, each as transient
            // under that interface. The open generic controllers are registered as generalized
            // types.
            Model.AddAllTypesRegistrator(reg => 
            {
                reg.BasedOn<INextODataBuilder>().WithServices(typeof(INextODataBuilder)).If(f => !f.IsGenericType).LifestyleTransient();
            });

            Model.AddGeneralizedTypeRegistration(
                Component.For(typeof(NextODataController<,>)).LifestyleTransient());
            Model.AddGeneralizedTypeRegistration(
                Component.For(typeof(NextODataDtoController<,,>)).LifestyleTransient());

            // The accessor is a singleton; Startup.Global removes the cached per-request context
            // when each request ends.
            container.Register(
                Component.For<MetadataController>().LifestyleTransient(),
                Component.For<Microsoft.AspNetCore.Http.IHttpContextAccessor>().ImplementedBy<MiroLin.Web.HttpContextStandart.CachedHttpContextAccessor>().LifestyleSingleton()
            );

            // A single named component serves both storage interfaces. It is created by a factory
            // method and given the operation lifestyle, so within one scope both interfaces get
            // the same FakeSessionStorage.
            container.Register(
                Model.PerUsageOperationLifestyle(Component.For<IMvcSessionStorage, IPerReqGenericSessionStorage>()
                    .Named(nameof(FakeSessionStorage) + "ForOData")
                    .UsingFactoryMethod((kernel) => new FakeSessionStorage(), false))
                );
        }
    }
}
