using System;
using System.Collections.Specialized;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>The controller on the request for that address (and posted form), routed and linked by the site's routes (the areas' first),
        /// its views found by the site's view engines, its session the test's.</summary>
        private static Controller OnRequest(Controller controller, string url, NameValueCollection form = null)
        {
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // as the site's start sets it
            ViewEngines.Engines.Clear(); // the site's views (first: they keep the test's configuration once System.Web starts), its editors precompiled
            ViewEngines.Engines.Add(new SiteViews());
            ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
            if (!IocContainer.Instance.Kernel.HasComponent("TestSessionStorage")) // the request's session (the cards keep their state there)
                IocContainer.Instance.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("TestSessionStorage").IsDefault());
            var routes = RouteTable.Routes;
            if (routes.Count == 0)
            {
                foreach (var area in new AreaRegistration[] { new Administration.Web.Modularity.AdministrationAreaRegistration(), new Modularity.CommonAreaRegistration() })
                    area.RegisterArea(new AreaRegistrationContext(area.AreaName, routes));
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
            }
            var http = new TestHttpContext(new Uri("http://localhost" + url), form);
            // the cards' links are made through the controllers of the request being served
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", http.Request.Url.GetLeftPart(UriPartial.Path), http.Request.Url.Query.TrimStart('?')),
                new System.Web.HttpResponse(System.IO.TextWriter.Null));
            var request = new RequestContext(http, routes.GetRouteData(http));
            http.Request.RequestContext = request;
            controller.ControllerContext = new ControllerContext(request, controller);
            controller.Url = new UrlHelper(request, routes);
            return controller;
        }

        /// <summary>The action's result as the site writes it.</summary>
        private static string Written(Controller controller, ActionResult result)
        {
            var output = new System.IO.StringWriter();
            controller.HttpContext.Response.Output = output;
            result.ExecuteResult(controller.ControllerContext);
            return output.ToString();
        }

        /// <summary>The currency rates' batch edit (the list's toolbar action) renders its card with the card's actions panel (it answered
        /// 500: no view CardUserActionsPanel, no layout _BaseCardLayout).</summary>
        [TestMethod]
        public void CurrencyRateBatchEdit_Renders()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = OnRequest(CreateController("Common", "CurrencyRate", "EditByBatch"), "/common/currencyrate/editbybatch");
                var views = "BRADEREX.GeneralSetup.Web/Views/Common/Shared";
                if (!SiteViews.Folders.Contains(views))
                    SiteViews.Folders.Add(views);

                StringAssert.Contains(Written(controller, (ActionResult)Call(controller, "EditByBatch")), "<div class=\"card-actions-panel\">");
                System.Web.HttpContext.Current = null;
            }
        }
    }
}
