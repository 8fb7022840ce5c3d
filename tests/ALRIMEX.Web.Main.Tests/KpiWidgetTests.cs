using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Mvc.Razor;
using System.Web.Razor;
using System.Web.Routing;
using System.Web.WebPages;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>A KPI widget's frame as the home page frames a widget bar's KPI widget (Home/GetWidget with its settings), rendered by the site's view.</summary>
    [TestClass]
    public class KpiWidgetTests
    {
        [ClassInitialize]
        public static void Init(TestContext context) => DashboardHomePageTests.Init(context);

        [TestMethod]
        public void KpiWidget_FramesEachOfItsKpisPageInTheSlotsColours()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var http = new TestHttpContext(new Uri("http://localhost/home/getwidget"));
                foreach (var (key, value) in new[] { ("widgetName", "KPIWidget"), ("Type1", "CashFlowEntriesKpiWidgetFactory#RejectedEntries"), ("Clr1", "Green"), ("TClr1", "White") })
                    http.Request.Params.Add(key, value);
                var route = new RouteData();
                route.Values["controller"] = "Home";
                route.Values["action"] = "GetWidget";
                var request = new RequestContext(http, route);
                http.Request.RequestContext = request;
                var home = (HomeController)new NextControllerFactory().CreateController(request, "Home");
                home.ControllerContext = new ControllerContext(request, home);
                var result = (MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)home.GetWidget("KPIWidget", "CashFlowEntriesKpiWidgetFactory#RejectedEntries");

                var html = Render(home.ControllerContext, result.ViewName, result.Model);

                StringAssert.Contains(html, "background-color: #007f64; color: #fff");
                StringAssert.Contains(html, "src=\"/home/getkpiwidgetchild?widgetName=CashFlowEntriesKpiWidgetFactory%23RejectedEntries\"");
                Assert.AreEqual(1, html.Split(new[] { "<iframe" }, StringSplitOptions.None).Length - 1);
            }
        }

        /// <summary>The site's view (Views/Shared) compiled as the site's Razor compiles it, rendered with the site's routes.</summary>
        private static string Render(ControllerContext context, string view, object model)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../029_ALRIMEX/src/ALRIMEX/Web/Main/Views/Shared", view + ".cshtml");
            var host = new MvcWebPageRazorHost("~/Views/Shared/" + view + ".cshtml", path);
            foreach (var name in new[] { "System.Web.Mvc", "System.Web.Mvc.Html", "System.Web.Routing", "ALRIMEX.Web.Main" })
                host.NamespaceImports.Add(name);
            GeneratorResults code;
            using (var reader = new StreamReader(path))
                code = new RazorTemplateEngine(host).GenerateCode(reader);
            var references = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location != "").Select(a => a.Location).ToArray();
            var compiled = new CSharpCodeProvider().CompileAssemblyFromDom(new CompilerParameters(references), code.GeneratedCode);
            Assert.IsFalse(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));
            var page = (WebViewPage)Activator.CreateInstance(compiled.CompiledAssembly.GetTypes().Single(t => typeof(WebViewPage).IsAssignableFrom(t)));
            var writer = new StringWriter();
            var viewContext = new ViewContext(context, new RazorView(context, host.VirtualPath, null, false, null), new ViewDataDictionary(model), new TempDataDictionary(), writer);
            page.VirtualPath = host.VirtualPath;
            page.ViewContext = viewContext;
            page.ViewData = viewContext.ViewData;
            page.InitHelpers();
            var routes = new RouteCollection();
            App_Start.RouteConfig.RegisterRoutes(routes);
            page.Url = new UrlHelper(context.RequestContext, routes);
            page.ExecutePageHierarchy(new WebPageContext(context.HttpContext, null, null), writer, null);
            return writer.ToString();
        }
    }
}
