using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Razor;
using System.Web.Razor;
using System.Web.Routing;
using System.Web.WebPages;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ALRIMEX.Web.Tests
{
    /// <summary>The site's views (the controller's own in Views/&lt;controller&gt;, then Views/Shared) compiled from their files as the
    /// site's Razor compiles them (Views/web.config's namespaces), rendered with the site's routes and in the layouts they name: the
    /// site's runtime view engine outside a web server.</summary>
    public class SiteViews : IViewEngine
    {
        private static readonly Dictionary<string, Type> _compiled = new Dictionary<string, Type>();

        static SiteViews()
        {
            // System.Web's start (the views' links need it) makes its web configuration the application's: the test's
            // App.config (TenantsConfig, the database) would be lost to the code that runs after a view; it is kept.
            var configSystem = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var appConfig = configSystem?.GetValue(null);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
            configSystem?.SetValue(null, appConfig);
            AppDomain.CurrentDomain.SetData(".appVPath", "/"); // the site's path, for its views' links (VirtualPathUtility)
            var modes = DisplayModeProvider.Instance.Modes; // the desktop display mode's layouts (the mobile one reads the browser's cookies)
            modes.Remove(modes.FirstOrDefault(m => m.DisplayModeId == DisplayModeProvider.MobileDisplayModeId));
        }

        /// <summary>The view rendered with that view data.</summary>
        public static string Render(ControllerContext context, string view, ViewDataDictionary viewData)
        {
            var writer = new StringWriter();
            var found = new SiteView(view);
            found.Render(new ViewContext(context, found, viewData, new TempDataDictionary(), writer), writer);
            return writer.ToString();
        }

        /// <summary>The folders of the views, from the repository's root: the site's Views/Shared, and the areas' a test adds; a
        /// controller's own view (Error/Error) is in the site's Views, an editor template (EditorTemplates/CardFilter) in its Views/Shared
        /// or an area's.</summary>
        public static readonly List<string> Folders = new List<string> { "ALRIMEX.Web.Main/src/ALRIMEX/Web/Main/Views/Shared" };

        private static string Relative(string view) => (view.Contains("/") ? view : "Shared/" + view) + ".cshtml";
        private static string PathOf(string view)
        {
            var paths = (view.Contains("/") ? new[] { "ALRIMEX.Web.Main/src/ALRIMEX/Web/Main/Views" }.Concat(Folders) : Folders.AsEnumerable())
                .Select(f => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..", f, view + ".cshtml")).ToList();
            return paths.FirstOrDefault(File.Exists) ?? paths[0];
        }

        public ViewEngineResult FindPartialView(ControllerContext context, string name, bool useCache) => FindView(context, name, null, useCache);
        public ViewEngineResult FindView(ControllerContext context, string name, string master, bool useCache)
        {
            var own = context.RouteData.Values["controller"] + "/" + name;
            name = File.Exists(PathOf(own)) ? own : name;
            return File.Exists(PathOf(name)) ? new ViewEngineResult(new SiteView(name, master), this) : new ViewEngineResult(new[] { PathOf(name) });
        }
        public void ReleaseView(ControllerContext context, IView view) { }

        /// <summary>The view's page type, compiled once from its file.</summary>
        private static Type Compiled(string name)
        {
            if (_compiled.TryGetValue(name, out var type))
                return type;
            var host = new MvcWebPageRazorHost("~/Views/" + Relative(name), PathOf(name));
            foreach (var ns in new[] { "System.Web.Mvc", "System.Web.Mvc.Html", "System.Web.Routing", "ALRIMEX.Web.Main" })
                host.NamespaceImports.Add(ns);
            GeneratorResults code;
            using (var reader = new StreamReader(PathOf(name)))
                code = new RazorTemplateEngine(host).GenerateCode(reader);
            var references = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.Location != "").Select(a => a.Location).ToArray();
            var compiled = new CSharpCodeProvider().CompileAssemblyFromDom(new CompilerParameters(references), code.GeneratedCode);
            Assert.IsFalse(compiled.Errors.HasErrors, string.Join("\n", compiled.Errors.Cast<CompilerError>()));
            return _compiled[name] = compiled.CompiledAssembly.GetTypes().Single(t => typeof(WebViewPage).IsAssignableFrom(t));
        }

        /// <summary>The layouts a view names, found as the views are; the site's main layout (_NextLayout, precompiled with its menus)
        /// stands in as the page's body alone.</summary>
        private class Layouts : IVirtualPathFactory
        {
            public bool Exists(string virtualPath) => true;
            public object CreateInstance(string virtualPath) => virtualPath.EndsWith("/_NextLayout.cshtml") ? new MainLayout()
                : Activator.CreateInstance(Compiled(Path.GetFileNameWithoutExtension(virtualPath)));
        }

        private class MainLayout : WebViewPage
        {
            public override void Execute()
            {
                Write(RenderSection("Styles", false));
                Write(RenderSection("Scripts", false));
                Write(RenderBody());
            }
        }

        private class SiteView : IView
        {
            private readonly string _name, _master;
            public SiteView(string name, string master = null) { _name = name; _master = master; }

            public void Render(ViewContext context, TextWriter writer)
            {
                var page = (WebViewPage)Activator.CreateInstance(Compiled(_name));
                page.VirtualPath = "~/Views/" + Relative(_name);
                page.ViewContext = context;
                page.ViewData = context.ViewData;
                page.InitHelpers();
                page.VirtualPathFactory = new Layouts();
                if (!string.IsNullOrEmpty(_master)) // as the site's engine gives a view its action's layout
                    typeof(WebViewPage).GetProperty("OverridenLayoutPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(page, "~/Views/Shared/" + _master + ".cshtml");
                var routes = new RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                page.Url = new UrlHelper(context.RequestContext, routes);
                page.ExecutePageHierarchy(new WebPageContext(context.HttpContext, null, null), writer, null);
            }
        }
    }
}
