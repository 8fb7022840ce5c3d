/*
 * Drives the Batigest web area through the site's own wiring: the class setup builds the container
 * from the tenants' configured BL modules plus the web assemblies, runs Startup's private
 * RegisterWebComponents through reflection and initialises the model configuration.
 * CreateController, shared with the other part of this partial class, signs in a new test user and
 * builds a controller for an area, controller and action with the site's NextControllerFactory
 * over a test HTTP context. The list test stores a quote with a unique code and checks that this
 * code appears in the JSON that the Devis grid action answers.
 */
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
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Tests;

namespace ALRIMEX.Batigest.Web.Tests
{
    /// <summary>The Batigest area as the site loads it (Startup's container and controller factory); needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public partial class BatigestWebTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",MiroLin.Web,ALRIMEX.Web.Main");
            Model.InitializeContainer();
            // The method is found by name; if it is renamed or made public, GetMethod returns null
            // and Invoke throws, so every test in the class fails in setup.
            typeof(Startup).GetMethod("RegisterWebComponents", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            // The scope is disposed as soon as InitCfg returns.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>The controller the site's factory makes for the request's area, controller and action; the signed-in user's profile holds the site's public address.</summary>
        private static Controller CreateController(string area, string controller, string action)
        {
            // The ticks make the code unique on each call, so repeated runs never produce a
            // profile code that is already stored.
            var profile = new UserProfile { Code = "BATI" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            IocContainer.Get<IRepository<UserProfile, long>>().Update(profile);
            var user = new User { Code = "bati", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            // The user's technical extender links back to the user and to the same profile, so
            // code that reads the profile through either one finds the localhost address.
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            // The session's user is set before the controller is made, so anything the factory or
            // the controller resolves sees this user.
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;

            var http = new TestHttpContext(new Uri("http://localhost/" + area + "/" + controller + "/" + action));
            var route = new RouteData();
            // ASP.NET MVC reads a route's area from DataTokens, not from Values, so this is where
            // the factory looks for it.
            route.DataTokens["area"] = area;
            route.Values["controller"] = controller;
            route.Values["action"] = action;
            var context = new RequestContext(http, route);
            // Attaching the context to the request makes code that reads Request.RequestContext
            // see the same route data.
            http.Request.RequestContext = context;
            var ctrl = (Controller)new NextControllerFactory().CreateController(context, controller);
            // MVC's pipeline normally sets the controller's context before an action runs; here
            // the action is called directly, so it is set by hand.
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
                // The tick count has 18 digits, so Substring(8) keeps its last 10: ticks
                // 638500000012345678 give "D0012345678".
                var code = "D" + DateTime.Now.Ticks.ToString().Substring(8);
                // Functional rights are not checked inside this using block, so storing the quote
                // needs no rights for the test user.
                IocContainer.Get<IRepository<Devis, long>>().Update(new Devis { Code = code, Date = new DateTime(2024, 5, 1) });

                var controller = (DevisController)CreateController("Batigest", "Devis", "_List");
                // With one page of up to 1000 rows, the new quote is found only if it falls within
                // the first 1000 rows the grid answers.
                var json = controller._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content;

                StringAssert.Contains(json, code);
            }
        }
    }
}
