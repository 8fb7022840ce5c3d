using System;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using System.Web.WebPages;
using Castle.MicroKernel.Registration;
using Castle.Facilities.AspNet.SystemWeb;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.Config;
using MiroLin.Web;
using MiroLin.Web.Binders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.HttpContextStandart;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.App_Start;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Controllers.ErrorHandling;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;

namespace ALRIMEX.Web.Main
{
    /// <summary>
    /// The site's application class (Global.asax: Inherits="ALRIMEX.Web.Main.Startup"): the container and NHibernate
    /// as every program starts them, then areas, filters, routes, the view engines, the controller factory, the
    /// security policies and the menu. Each request runs in a container scope of its own.
    /// </summary>
    public class Startup : HttpApplication
    {
        private const string _LOGS_APPDOMAIN_ID = "MAIN_web_site";
        private const string _SCOPE_KEY = "ALRIMEX.Web.Main.Startup.Scope";

        protected void Application_Start()
        {
            Model.AppIdentfierForLoggs = HostingEnvironment.SiteName;
            Model.AppDomainForLoggs = _LOGS_APPDOMAIN_ID;
            LifeStyleConfigurer.Instance = new ASPNETLifeStyleConfigurer();
            // The BL modules of the settings, and the web assemblies whose controllers, views and installers the site serves.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",MiroLin.Web,ALRIMEX.Web.Main");
            Model.InitializeContainer();
            RegisterWebComponents(Model.Components);
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
            // The site's jobs are scheduled, paused and resumed in the batch-task host's scheduler.
            MiroLin.Tech.BL.BatchTasks.QuartzClientScheduler.Init();

            FileMenu.LoadMenu();
            AreaRegistration.RegisterAllAreas();
            BrowserCompatibility.SetCompatibleBrowsers(ConfigProvider.TenantsConfig.Browsers);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
            RegisterViewEngines();
            ControllerBuilder.Current.SetControllerFactory(new NextControllerFactory());
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider();
            ModelBinders.Binders.DefaultBinder = new ConfigurableModelBinder();
            ModelBinders.Binders.Add(typeof(DateTime), new DateTimeModelBinder());
            ModelBinders.Binders.Add(typeof(DateTime?), new DateTimeModelBinder());
            ModelBinders.Binders.Add(typeof(System.Collections.Generic.IDictionary<Type, IEntityExtender>), new MiroLin.Web.Binders.ExtendersBinder()); // the cards' extenders, keyed by their type
            using (IocContainer.BeginScope())
                FluentSecurityBootstrapper.SetupFluentSecurity();
        }

        /// <summary>
        /// The request's session storage and its toasts (the controllers, web repositories and security configurators:
        /// MiroLin.Web's installer).
        /// </summary>
        private static void RegisterWebComponents(IWindsorContainer container)
        {
            container.Register(Component.For<IMvcSessionStorage, IPerReqGenericSessionStorage>().UsingFactoryMethod(() => new MvcSessionStorage(HttpContext.Current.Session))
                .LifestylePerWebRequest());
            container.Register(Component.For<IToastrHelper>().ImplementedBy<ToastrHelper>().LifestylePerWebRequest());
        }

        /// <summary>
        /// The modules' precompiled views first (also the layouts and partials the site's own .cshtml files name), then
        /// the runtime Razor engines for the files on disk.
        /// </summary>
        private static void RegisterViewEngines()
        {
            var repositories = IocContainer.GetAll<IWebRepository>();
            ViewEngines.Engines.Clear();
            foreach (var engine in repositories.Select(r => r.GetPrecompiledViewEngine()))
            {
                ViewEngines.Engines.Add(engine);
                VirtualPathFactoryManager.RegisterVirtualPathFactory((IVirtualPathFactory)engine);
            }
            foreach (var engine in repositories.Select(r => r.GetViewEngine()))
                ViewEngines.Engines.Add(engine);
        }

        protected void Application_BeginRequest() => Context.Items[_SCOPE_KEY] = IocContainer.BeginScope();

        // The grid export gets a handler with read-only session (the session module reads the handler's interfaces), so
        // the page request its exporter makes on the same session is not kept waiting.
        protected void Application_PostMapRequestHandler()
        {
            if (Context.Handler is MvcHandler handler && !(handler is IReadOnlySessionState)
                && string.Equals(handler.RequestContext.RouteData.Values["action"] as string, "GetGridPdf", StringComparison.OrdinalIgnoreCase))
                Context.Handler = new ReadOnlySessionMvcHandler(handler.RequestContext);
        }

        private class ReadOnlySessionMvcHandler : MvcHandler, IReadOnlySessionState
        {
            public ReadOnlySessionMvcHandler(RequestContext requestContext) : base(requestContext) { }
        }

        /// <summary>An unhandled error answers the program's error page (ErrorController), rendered into the response; the error
        /// is then cleared, so the server writes no page of its own over it. Web.config's customErrors stay Off: the global
        /// HandleErrorAttribute then leaves every error to this handler.</summary>
        protected void Application_Error()
        {
            ErrorHandlerHelper.RedirectToErrorPage(this, Server.GetLastError());
            Server.ClearError();
        }

        /// <summary>The request's scope ends, and its context adapter (CachedHttpContextAccessor) is dropped.</summary>
        protected void Application_EndRequest()
        {
            (Context.Items[_SCOPE_KEY] as IDisposable)?.Dispose();
            HttpContextHelper.RemoveCurrentContextFromCache();
        }
    }
}
