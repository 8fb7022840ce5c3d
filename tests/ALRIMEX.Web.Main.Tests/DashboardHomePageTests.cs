/*
 * Tests that save a dashboard with its portlets, set a current user and then read the home page's
 * DashboardModel through HomePage, which builds the request and the factory-made HomeController
 * the way the site would. Init starts the shared site through MainWebTests.Init and then restores
 * the configuration settings that the first HTML encoding would replace. Each test opens its own
 * IoC scope and turns off functional-right checks while it runs. The dashboard must be saved
 * before HomePage is called, because Index receives only its id.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>The home page (HomeController as the site's factory makes it) of a dashboard.</summary>
    [TestClass]
    public class DashboardHomePageTests
    {
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            // MainWebTests.Init returns at once when the model is already initialized, so every
            // class that calls it shares one site and one database.
            MainWebTests.Init(context);
            // Mono's HttpUtility (the page's log entry) reads System.Web's settings once, which swaps the settings for a
            // site's Web.config outside a web server: the test's settings are put back.
            var settings = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // The settings must be captured before the first encoding call and put back after it;
            // capturing them later would store the already replaced settings.
            var testSettings = settings.GetValue(null);
            // Only the call's side effect matters here, so its result is discarded.
            System.Web.HttpUtility.HtmlEncode("<");
            settings.SetValue(null, testSettings);
        }

        /// <summary>A predefined dashboard's page holds its portlets in their columns; a list portlet's content is its links' page.</summary>
        [TestMethod]
        public void HomePage_OfAPredefinedDashboard_HoldsItsPortletsInTheirColumns()
        {
            // Ticks make the dashboard and profile codes unique, so repeated tests in the same
            // database don't collide.
            var name = "D" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profiles = IocContainer.Get<IRepository<UserProfile, long>>();
                // Two columns; the portlets below sit in column 2 and column 1, each at position
                // 1, so each column holds exactly one portlet.
                var dashboard = new Dashboard { Name = name, Columns = 2, IsPredefined = true, ModuleName = "homem",
                    Profile = profiles.Update(new UserProfile { Code = name, Type = UserProfileType.Public }) };
                var list = new Portlet { Name = "Links", Type = PortletType.ListOfLinks, Column = 2, Position = 1, Owner = dashboard };
                dashboard.Portlets.Add(list);
                dashboard.Portlets.Add(new Portlet { Name = "Other", Type = PortletType.NotDefined, Column = 1, Position = 1, Owner = dashboard });
                IocContainer.Get<IRepository<Dashboard, long>>().Update(dashboard);

                // The user's personal profile gets the code name + "P" so that it doesn't clash
                // with the dashboard's public profile, which has the code name.
                var user = new User { Code = name, PrivateProfile = profiles.Update(new UserProfile { Code = name + "P", Type = UserProfileType.Personal }) };
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = user };
                var page = HomePage(dashboard.Id);

                Assert.AreEqual(name, page.Name);
                // Portlets is indexed by column minus one: "Other" in column 1 is at [0], and the
                // links portlet in column 2 is at [1]. Single fails if a column holds anything
                // else.
                Assert.AreEqual("Other", page.Portlets[0].Single().Name);
                var links = page.Portlets[1].Single();
                // A links portlet is shown through the editor page, which receives the portlet's
                // id as a string because SendId is set.
                Assert.AreEqual(list.Id.ToString(), links.Id);
                Assert.AreEqual("/Home/LinksPortletEditor", links.Url);
                Assert.IsTrue(links.SendId);
            }
        }

        /// <summary>The home page, in a request after one that opened a links portlet (its model reads the user's dashboards into the
        /// helper's cache), when no portlet has groups: it was refused (LazyInitializationException on Portlet.Groups).</summary>
        [TestMethod]
        public void HomePage_AfterALinksPortletWasOpened_HoldsItsPortlets()
        {
            var name = "L" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var dashboard = new Dashboard { Name = name, Columns = 1, IsPredefined = true, ModuleName = "homem",
                    Profile = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = name, Type = UserProfileType.Public }) };
                dashboard.Portlets.Add(new Portlet { Name = "Links", Type = PortletType.ListOfLinks, Column = 1, Position = 1, Owner = dashboard });
                IocContainer.Get<IRepository<Dashboard, long>>().Update(dashboard);
                // The helper's cache is emptied first so that only the links model below fills it.
                DashboardModel.ClearDashboardHelper();
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = new User { Code = name } };
                // The model runs in a session of its own, as a separate earlier request would, so
                // the cache is left holding dashboards read in a session that has since ended.
                IocContainer.Get<ISessionHelper>().OpenSessionPerAction(() => new ListOfLinksModel(dashboard.Portlets.Single().Id.ToString())); // its request

                Assert.AreEqual("Links", HomePage(dashboard.Id).Portlets[0].Single().Name);
            }
        }

        /// <summary>
        /// Builds a request for /home/index/{id}, lets the site's factory create the controller and
        /// calls Index. The result is cast to IxnedorViewResultFasade and its model to IndexModel,
        /// so any other result type makes the test fail with an InvalidCastException.
        /// </summary>
        private static DashboardModel HomePage(long dashboardId)
        {
            var http = new TestHttpContext(new Uri("http://localhost/home/index/" + dashboardId));
            var route = new RouteData();
            route.Values["controller"] = "Home";
            route.Values["action"] = "Index";
            var request = new RequestContext(http, route);
            // The request is linked back to its context so that code reading routes from the
            // request finds these values.
            http.Request.RequestContext = request;
            var home = (HomeController)new NextControllerFactory().CreateController(request, "Home");
            home.ControllerContext = new System.Web.Mvc.ControllerContext(request, home);
            // Logger is a non-public instance property of the base controller, so it is set by
            // reflection before Index runs.
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(home, new MiroLin.Web.Logging.ControllerLogger());
            return ((IndexModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)home.Index(dashboardId.ToString(), null)).Model).Dashboard;
        }
    }
}
