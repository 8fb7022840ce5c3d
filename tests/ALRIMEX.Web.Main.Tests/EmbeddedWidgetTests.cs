using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Sage.fcs.client;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>The dashboards' embedded banking widget (DTSWidgets/Embed) against the sign-in service stand-in: the product signs in
    /// as a service with the client's certificate, kept in the store of the machine's user for this test only.</summary>
    [TestClass]
    public class EmbeddedWidgetTests
    {
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            DashboardHomePageTests.Init(context);
            System.Web.WebPages.VirtualPathFactoryManager.RegisterVirtualPathFactory(new PageBodyLayout());
        }

        /// <summary>The site's layout (its menus and scripts need a web server) as its body alone.</summary>
        private class PageBodyLayout : WebViewPage, System.Web.WebPages.IVirtualPathFactory
        {
            public override void Execute() => Write(RenderBody());
            public bool Exists(string virtualPath) => virtualPath == "~/Views/Shared/_NextLayout.cshtml";
            public object CreateInstance(string virtualPath) => new PageBodyLayout();
        }

        /// <summary>A user whose card names the service's user gets the page with the service's token; another is refused by the service.</summary>
        [TestMethod]
        public void Embed_ForTheServicesUser_RendersItsToken_AnotherUserIsRefused()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var factory = typeof(SageFcsClient).Assembly.GetType("Sage.fcs.client.FcsEncryptionCertificateFactory");
            var made = new object[] { null };
            factory.GetMethod("Create").Invoke(Activator.CreateInstance(factory), made); // the client's own self-signed certificate
            var certificate = (X509Certificate2)made[0];
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate); // Mono's store reads its private key from the key pair named by the certificate's hash (as certmgr -importKey keeps it)
            var key = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = Mono.Security.Cryptography.CryptoConvert.ToHex(new Mono.Security.X509.X509Certificate(certificate.RawData).Hash) });
            key.ImportParameters(((RSA)certificate.PrivateKey).ExportParameters(true));
            key.PersistKeyInCsp = true;
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            var port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var service = SageFcsServer.Program.Start(port, "FCS" + tag, "Pwd-" + tag, "WG1"); // App.config's FCSWorkgroup
            var url = "http://127.0.0.1:" + port;
            new SageFcsClient().SetConfigFile(new ConfigFileReq
            {
                securitylevel = "http", http_servicehost_SCASServer = url, http_servicehost_SCPSServer = url, http_servicehost_SCDTSServer = url,
                https_servicehost_SCASServer = "", https_servicehost_SCPSServer = "", https_servicehost_SCDTSServer = "", autogeneratecertificate = "false",
                serialnumber = certificate.SerialNumber, apifmtresponsetimeout = "900", apifmtbasetimetry = "2", apifmtpdfviewer = "none", apifmtprinter = "none",
            });
            try
            {
                var page = Embed("fcs" + tag);

                StringAssert.Matches(page, new System.Text.RegularExpressions.Regex("data-service-host=\"" + url + "\" data-workgroup=\"WG1\" data-user-name=\"fcs" + tag + "\"\\s+data-auth-token=\"[0-9a-f]{32}\""));
                Assert.AreEqual("Unknown user OTHER" + tag + ".", Assert.ThrowsException<Exception>(() => Embed("OTHER" + tag)).Message);
            }
            finally
            {
                service.Close();
                store.Remove(certificate);
                store.Close();
                key.PersistKeyInCsp = false;
                key.Clear();
            }
        }

        /// <summary>The widget's page as the site answers /dtswidgets/embed?name=X to a user whose card names that banking-service user.</summary>
        private static string Embed(string fcsCode)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = new User { Code = "E" + fcsCode, FcsCode = fcsCode } };
                var context = new HttpContext(new System.Web.Hosting.SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "dtswidgets/embed", "name=X", TextWriter.Null));
                var route = new RouteData();
                route.Values["controller"] = "DTSWidgets";
                route.Values["action"] = "Embed";
                var request = new RequestContext(new HttpContextWrapper(context), route);
                var widgets = (DTSWidgetsController)new NextControllerFactory().CreateController(request, "DTSWidgets");
                widgets.ControllerContext = new ControllerContext(request, widgets);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(widgets, new MiroLin.Web.Logging.ControllerLogger());
                HttpContext.Current = context; // the service's host is named in the request's scheme
                try
                {
                    var result = (MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)widgets.Embed("X");
                    return SiteViews.Render(widgets.ControllerContext, result.ViewName, new ViewDataDictionary(result.Model));
                }
                finally
                {
                    HttpContext.Current = null;
                }
            }
        }
    }
}
