/*
 * Renders the site's precompiled Razor views directly with PrecompiledMvcView into a StringWriter,
 * using a ViewContext built from a test HTTP context, an empty controller and a view that renders
 * nothing. The first test switches the thread to a German culture and restores the old culture in
 * finally. The second test parses the rendered script with regular expressions and checks that the
 * two lists in it agree.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>The site's precompiled display templates, rendered outside a web server.</summary>
    [TestClass]
    public class DisplayTemplateTests
    {
        /// <summary>The decimal display template on a thread whose culture groups digits with a dot shows the model's value, not 15 for 1.5.</summary>
        [TestMethod]
        public void DecimalDisplay_UnderADotGroupingCulture_ShowsTheValue()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SiteViews).TypeHandle); // the site's path, for its script links
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1.5 as "1,5" and uses the dot to group digits, so reading "1.5" under
            // this culture would give 15.
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                var http = new TestHttpContext(new Uri("http://localhost/"));
                // The model is 1.5m; the prefix gives the rendered input a field name.
                var viewData = new ViewDataDictionary(1.5m) { TemplateInfo = { HtmlFieldPrefix = "Amount" } };
                // The context's own writer and view are placeholders, because the output goes to
                // the writer passed to Render.
                var context = new ViewContext(new ControllerContext(http, new RouteData(), new EmptyController()), new NoView(), viewData, new TempDataDictionary(), new StringWriter());
                var writer = new StringWriter();
                new RazorGenerator.Mvc.PrecompiledMvcView("~/Views/Shared/DisplayTemplates/Decimal.cshtml", null, typeof(ASP._Views_Shared_DisplayTemplates_Decimal_cshtml_), false, null, null, null)
                    .Render(context, writer);
                StringAssert.Contains(writer.ToString(), "value=\"1,5\"");
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        /// <summary>The import dialog's script takes each action at its opCodes index of the operations list: Ignore at 0, not Merge.</summary>
        [TestMethod]
        public void ImportDetailsDialog_EachOpCodeIndexesTheActionOfItsName()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SiteViews).TypeHandle);
            var viewData = new ViewDataDictionary(new MiroLin.Tech.BL.ExportImport.JSON.JsonImportDetailsModel());
            var context = new ViewContext(new ControllerContext(new TestHttpContext(new Uri("http://localhost/")), new RouteData(), new EmptyController()), new NoView(), viewData, new TempDataDictionary(), new StringWriter());
            var writer = new StringWriter();
            new RazorGenerator.Mvc.PrecompiledMvcView("~/Views/Shared/_ImportDetailsDialog.cshtml", null, typeof(ASP._Views_Shared__ImportDetailsDialog_cshtml), false, null, null, null)
                .Render(context, writer);

            var html = writer.ToString();
            // Captures each action name from its { "value": "…" } entry in document order, so a
            // name's list index is its position in the operations list.
            var actions = Regex.Matches(html, "\\{ \"value\": \"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            // Takes the text between the braces of var opCodes and splits it into name: number
            // pairs; for "Ignore: 0", actions[0] must be "Ignore".
            var opCodes = Regex.Matches(Regex.Match(html, "var opCodes = \\{([^}]*)\\}").Groups[1].Value, "(\\w+): (\\d+)").Cast<Match>().ToList();
            // Exactly four codes are expected, and the rendered HTML is the failure message.
            Assert.AreEqual(4, opCodes.Count, html);
            foreach (var code in opCodes)
                Assert.AreEqual(code.Groups[1].Value, actions[int.Parse(code.Groups[2].Value)]);
        }

        private class EmptyController : Controller { }
        private class NoView : IView { public void Render(ViewContext viewContext, TextWriter writer) { } }
    }
}
