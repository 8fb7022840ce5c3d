// Stand-in for RazorGenerator.Mvc: finds views compiled into assemblies by their PageVirtualPathAttribute and renders
// them (with _ViewStart and layouts looked up among the compiled views too).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace RazorGenerator.Mvc
{
    public class PrecompiledViewAssembly
    {
        private readonly Assembly _assembly;
        private readonly string _baseVirtualPath;

        public PrecompiledViewAssembly(Assembly assembly) : this(assembly, null) { }
        public PrecompiledViewAssembly(Assembly assembly, string baseVirtualPath)
        {
            _assembly = assembly ?? throw new ArgumentNullException(nameof(assembly));
            _baseVirtualPath = string.IsNullOrEmpty(baseVirtualPath) ? null : "~/" + baseVirtualPath.Trim('~', '/') + "/";
        }

        public IDictionary<string, Type> GetTypeMappings()
        {
            Type[] types;
            try { types = _assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var res = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (var t in types.Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var attr = t.GetCustomAttribute<PageVirtualPathAttribute>();
                if (attr == null) continue;
                var path = _baseVirtualPath == null ? attr.VirtualPath : _baseVirtualPath + attr.VirtualPath.TrimStart('~', '/');
                res[path] = t;
            }
            return res;
        }
    }

    public class CompositePrecompiledMvcEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly IDictionary<string, Type> _mappings = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly IViewPageActivator _viewPageActivator;

        public CompositePrecompiledMvcEngine(params PrecompiledViewAssembly[] viewAssemblies) : this(viewAssemblies, null) { }

        public CompositePrecompiledMvcEngine(IEnumerable<PrecompiledViewAssembly> viewAssemblies, IViewPageActivator viewPageActivator)
        {
            AreaViewLocationFormats = new[] { "~/Areas/{2}/Views/{1}/{0}.cshtml", "~/Areas/{2}/Views/Shared/{0}.cshtml" };
            AreaMasterLocationFormats = AreaViewLocationFormats;
            AreaPartialViewLocationFormats = AreaViewLocationFormats;
            ViewLocationFormats = new[] { "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml" };
            MasterLocationFormats = ViewLocationFormats;
            PartialViewLocationFormats = ViewLocationFormats;
            FileExtensions = new[] { "cshtml" };
            // Later assemblies win, so a module's own view replaces a shared one of the same path.
            foreach (var a in viewAssemblies ?? Enumerable.Empty<PrecompiledViewAssembly>())
                foreach (var m in a.GetTypeMappings()) _mappings[m.Key] = m.Value;
            _viewPageActivator = viewPageActivator;
        }

        /// <summary>
        /// A view exists only if it was compiled into a view assembly, and physical .cshtml files
        /// are never consulted. RazorGenerator's engine, by contrast, can fall back to a newer
        /// physical view when the view assembly's UsePhysicalViewsIfNewer is set.
        /// </summary>
        protected override bool FileExists(ControllerContext controllerContext, string virtualPath) => _mappings.ContainsKey(virtualPath);

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath) =>
            new PrecompiledMvcView(partialPath, null, _mappings[partialPath], false, FileExtensions, _viewPageActivator, this);

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath) =>
            new PrecompiledMvcView(viewPath, masterPath, _mappings[viewPath], true, FileExtensions, _viewPageActivator, this);

        public bool Exists(string virtualPath) => _mappings.ContainsKey(virtualPath);

        /// <summary>
        /// This stub always builds the view type with Activator.CreateInstance, ignoring any view
        /// page activator passed in, and never compiles a physical file. RazorGenerator creates it
        /// through the view page activator and, unless PreemptPhysicalFiles is set, prefers a
        /// physical file at that path.
        /// </summary>
        public object CreateInstance(string virtualPath) =>
            _mappings.TryGetValue(virtualPath, out var t) ? Activator.CreateInstance(t) : null;
    }

    public class PrecompiledMvcView : IView
    {
        private static readonly PropertyInfo OverriddenLayout = typeof(WebViewPage).GetProperty("OverridenLayoutPath", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly Type _type;
        private readonly string _masterPath;
        private readonly bool _runViewStartPages;
        private readonly IEnumerable<string> _fileExtensions;
        private readonly IViewPageActivator _activator;
        private readonly IVirtualPathFactory _factory;

        public PrecompiledMvcView(string virtualPath, string masterPath, Type type, bool runViewStartPages, IEnumerable<string> fileExtensions, IViewPageActivator activator, IVirtualPathFactory factory)
        {
            VirtualPath = virtualPath; _masterPath = masterPath; _type = type; _runViewStartPages = runViewStartPages;
            _fileExtensions = fileExtensions; _activator = activator; _factory = factory;
        }

        public string VirtualPath { get; }

        public void Render(ViewContext viewContext, TextWriter writer)
        {
            var instance = _activator?.Create(viewContext.Controller.ControllerContext, _type) ?? Activator.CreateInstance(_type);
            var page = instance as WebViewPage ?? throw new InvalidOperationException("The view at " + VirtualPath + " is not a WebViewPage");
            page.VirtualPath = VirtualPath;
            page.ViewContext = viewContext;
            page.ViewData = viewContext.ViewData;
            page.InitHelpers();
            if (_factory != null) page.VirtualPathFactory = _factory;
            if (!string.IsNullOrEmpty(_masterPath)) OverriddenLayout?.SetValue(page, _masterPath);
            WebPageRenderingBase startPage = _runViewStartPages ? StartPage.GetStartPage(page, "_ViewStart", _fileExtensions) : null;
            page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, startPage);
        }
    }
}
