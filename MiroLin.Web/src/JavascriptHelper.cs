using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.Web.Models;

namespace MiroLin.Web
{
	/// <summary>
	/// Collects the scripts and styles of one page part (a group, kept per request) and writes them where the layout
	/// inserts them. Card and grid scripts that controllers put into the ViewData are taken over by
	/// RegisterCardScripts/RegisterGridScripts. Standard names map to ~/Scripts/{name}.js and ~/Content/{name}.css.
	/// </summary>
	public class JavascriptHelper
	{
		public const string highlightControlsWithErrors = nameof(highlightControlsWithErrors);
		private const string DefaultGroup = "Page";
		private const string CardKey = "JavascriptHelper#card", GridKey = "JavascriptHelper#grid";

		private readonly List<string> _scripts = new List<string>();
		private readonly List<string> _css = new List<string>();
		private readonly List<string> _inlineCss = new List<string>();
		private readonly Dictionary<string, string> _onDocumentReady = new Dictionary<string, string>();
		private readonly List<string> _onReady = new List<string>();

		private JavascriptHelper() { }

		public static JavascriptHelper Create(WebPageRenderingBase page, string group = DefaultGroup) => Create(page?.Context, group);
		public static JavascriptHelper Create(WebPageContext context, string group = DefaultGroup) => Create(context?.Page?.Context, group);
		public static JavascriptHelper Create(ViewContext context, string group = DefaultGroup) => Create(context?.HttpContext, group);
		public static JavascriptHelper Create(HtmlHelper helper, string group = DefaultGroup) => Create(helper?.ViewContext, group);

		private static JavascriptHelper Create(HttpContextBase context, string group)
		{
			var items = context?.Items ?? HttpContext.Current?.Items;
			if (items == null) return new JavascriptHelper();
			var key = "JavascriptHelper#" + group;
			if (!(items[key] is JavascriptHelper helper)) items[key] = helper = new JavascriptHelper();
			return helper;
		}

		public JavascriptHelper Std(string name) => Add(VirtualPathUtility.ToAbsolute("~/Scripts/" + name + ".js"));
		public JavascriptHelper Std(params string[] names) { foreach (var name in names) Std(name); return this; }
		public JavascriptHelper StdCSS(string name) { AddDistinct(_css, VirtualPathUtility.ToAbsolute("~/Content/" + name + ".css")); return this; }
		public string GetCssURL(string name) => VirtualPathUtility.ToAbsolute("~/Content/" + name + ".css");
		public JavascriptHelper Add(string scriptUrl) { AddDistinct(_scripts, scriptUrl); return this; }
		public JavascriptHelper AddOnDocumentReadyScript(string script) => AddOnDocumentReadyScript(script, script);
		public JavascriptHelper AddOnDocumentReadyScript(string key, string script) { _onDocumentReady[key] = script; return this; }
		public void AddOnReadyScript(string script) => _onReady.Add(script);
		/// <summary>A script kept once under its key, run on document ready or at once.</summary>
		public void AddScript(string key, string script, bool onDocumentReady) { if (onDocumentReady) AddOnDocumentReadyScript(key, script); else AddOnReadyScript(script); }
		/// <summary>A script run where the group's scripts are inserted.</summary>
		public JavascriptHelper AddScript(string script) { AddOnReadyScript(script); return this; }

		/// <summary>
		/// Around the script tags written for the PDF render: this helper writes the script addresses as registered, with
		/// no transform (bundling, minifying) to turn off, so both write nothing.
		/// </summary>
		public IHtmlString IgnoreDefaultTransform() => new HtmlString("");
		public IHtmlString RestoreDefaultTransform() => new HtmlString("");

		/// <summary>Views write the helper a registration returns: it writes nothing.</summary>
		public override string ToString() => string.Empty;

		private static void AddDistinct(List<string> list, string value) { if (!list.Contains(value)) list.Add(value); }

		/// <summary>Script tags of this group, without those already written by the given groups.</summary>
		public IHtmlString InsertScripts(IEnumerable<JavascriptHelper> written = null)
		{
			var done = new HashSet<string>((written ?? Enumerable.Empty<JavascriptHelper>()).SelectMany(h => h._scripts));
			return new HtmlString(string.Concat(_scripts.Where(s => !done.Contains(s)).Select(s => "<script src=\"" + HttpUtility.HtmlAttributeEncode(s) + "\"></script>")));
		}

		/// <summary>The scripts of this group as a JSON array of URLs, for the client loader.</summary>
		public IHtmlString InsertScripts_None() => new HtmlString(JsonConvert.SerializeObject(_scripts));
		public MvcHtmlString InsertCss() => MvcHtmlString.Create(string.Concat(_css.Select(s => "<link rel=\"stylesheet\" href=\"" + HttpUtility.HtmlAttributeEncode(s) + "\" />")));
		public IHtmlString InsertInlineCss() => new HtmlString(_inlineCss.Count == 0 ? "" : "<style>" + string.Join(Environment.NewLine, _inlineCss) + "</style>");
		public IHtmlString InsertOnDocumentReady() => Script(_onDocumentReady.Count == 0 ? null : "jQuery(document).ready(function(){" + string.Join(Environment.NewLine, _onDocumentReady.Values) + "});");
		public IHtmlString InsertOnReady() => Script(_onReady.Count == 0 ? null : string.Join(Environment.NewLine, _onReady));

		private static IHtmlString Script(string body) => new HtmlString(body == null ? "" : "<script type=\"text/javascript\">" + body + "</script>");

		public static IHtmlString AddInlineScript(string script) => Script(script);

		private static JavascriptHelper Of(ViewDataDictionary viewData, string key)
		{
			if (viewData == null) throw new ArgumentNullException(nameof(viewData));
			if (!(viewData[key] is JavascriptHelper h)) viewData[key] = h = new JavascriptHelper();
			return h;
		}

		public static void AddCardScript(ViewDataDictionary viewData, string name) => Of(viewData, CardKey).Std(name);
		public static void AddGridScript(ViewDataDictionary viewData, string name) => Of(viewData, GridKey).Std(name);
		public static void AddCustomCardScript(ViewDataDictionary viewData, string key, string script) => Of(viewData, CardKey).AddOnDocumentReadyScript(key, script);
		public static void AddCustomGridScript(ViewDataDictionary viewData, string key, string script) => Of(viewData, GridKey).AddOnDocumentReadyScript(key, script);
		public static void AddCustomCardOnDocReadyScript(ViewDataDictionary viewData, string key, string script) => Of(viewData, CardKey).AddOnDocumentReadyScript(key, script);
		public static void AddCardInlineCss(ViewDataDictionary viewData, string css) => Of(viewData, CardKey)._inlineCss.Add(css);
		public static void AddGridInlineCss(ViewDataDictionary viewData, string css) => Of(viewData, GridKey)._inlineCss.Add(css);

		public static void RegisterCardScripts(ViewDataDictionary viewData, JavascriptHelper target) => Of(viewData, CardKey).MoveTo(target);
		public static void RegisterGridScripts(ViewDataDictionary viewData, JavascriptHelper target) => Of(viewData, GridKey).MoveTo(target);
		public static void RegisterCustomScripts(ViewDataDictionary viewData, string key, JavascriptHelper target) => Of(viewData, key).MoveTo(target);

		private void MoveTo(JavascriptHelper target)
		{
			if (target == null) throw new ArgumentNullException(nameof(target));
			foreach (var s in _scripts) target.Add(s);
			foreach (var s in _css) AddDistinct(target._css, s);
			target._inlineCss.AddRange(_inlineCss);
			foreach (var kv in _onDocumentReady) target._onDocumentReady[kv.Key] = kv.Value;
			target._onReady.AddRange(_onReady);
			_scripts.Clear(); _css.Clear(); _inlineCss.Clear(); _onDocumentReady.Clear(); _onReady.Clear();
		}

		/// <summary>The toasts not drawn yet, shown by the client toastr library.</summary>
		public static IHtmlString RenderToasts()
		{
			var toasts = IocContainer.Get<IToastrHelper>();
			if (toasts.Toasts.Count == 0) return new HtmlString("");
			var script = Script("jQuery(function(){ (" + toasts.ToJson() + ").forEach(function(t){ toastr[t.type](t.messages.join('<br/>'), t.title); }); });");
			toasts.Toasts.Clear(); // drawn once
			return script;
		}
	}
}
