using System;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Batigest.BL.Devis;
using ALRIMEX.Batigest.Web.Controllers;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Batigest.Web.Tests
{
    /// <summary>The Batigest area as the site loads it (Startup's container and controller factory); needs PostgreSQL on 127.0.0.1:55432 (database batigest_web, made when missing).</summary>
    [TestClass]
    public class BatigestWebTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // The site's folder and path, as the web host gives them: System.Web reads its settings from the folder's Web.config.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // A database of its own: the BL tests build the Batigest tables with another dialect's column names.
            using (var db = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Port=55432;Username=postgres;Database=postgres"))
            {
                db.Open();
                if (new Npgsql.NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = 'batigest_web'", db).ExecuteScalar() == null)
                    new Npgsql.NpgsqlCommand("CREATE DATABASE batigest_web", db).ExecuteNonQuery();
            }
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",MiroLin.Web,ALRIMEX.Web.Main");
            Model.InitializeContainer();
            typeof(Startup).GetMethod("RegisterWebComponents", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>The controller the site's factory makes for the request's area, controller and action.</summary>
        private static Controller CreateController(string area, string controller, string action)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/" + area + "/" + controller + "/" + action, ""), new HttpResponse(new System.IO.StringWriter()));
            var http = new Mock<HttpContextBase> { DefaultValue = DefaultValue.Mock };
            var route = new RouteData();
            route.DataTokens["area"] = area;
            route.Values["controller"] = controller;
            route.Values["action"] = action;
            var context = new RequestContext(http.Object, route);
            http.Setup(h => h.Request.RequestContext).Returns(context);
            var ctrl = (Controller)new NextControllerFactory().CreateController(context, controller);
            ctrl.ControllerContext = new ControllerContext(context, ctrl);
            return ctrl;
        }

        /// <summary>A saved quote comes back in its grid's rows.</summary>
        [TestMethod]
        public void DevisList_AnswersSavedQuoteFromDatabase()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "D" + DateTime.Now.Ticks.ToString().Substring(8);
                IocContainer.Get<IRepository<Devis, long>>().Update(new Devis { Code = code, Date = new DateTime(2024, 5, 1) });

                var controller = (DevisController)CreateController("Batigest", "Devis", "_List");
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                StringAssert.Contains(json, code);
            }
        }
    }
}
