using System;
using System.Globalization;
using System.Threading;
using ALRIMEX.Web.Main.Core;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>The site's browser check (BrowserCompatibility) on a server whose culture writes decimals with a comma.</summary>
    [TestClass]
    public class BrowserCheckTests
    {
        /// <summary>The browser's dotted version ("11.0") meets its minimum whatever the server's culture.</summary>
        [TestMethod]
        public void BrowserCheck_UnderACommaCulture_AcceptsADottedVersion()
        {
            var name = "B" + DateTime.Now.Ticks;
            var culture = Thread.CurrentThread.CurrentCulture;
            BrowserCompatibility.Browsers.Add(name, 11m);
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                Assert.IsTrue(BrowserCompatibility.IsSupported(name, "11.0"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                BrowserCompatibility.Browsers.Remove(name);
            }
        }
    }
}
