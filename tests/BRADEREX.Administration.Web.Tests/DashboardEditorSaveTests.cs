/*
 * Tests that the dashboard editor's save stores dashboards on the signed-in user's personal
 * profile, and under the right module. Each test first ensures an in-memory session storage is
 * registered. It then saves a user with a UserTechInfo extender and loads him back by code as the
 * session's current user. Only after that does it post a DashboardModel to SaveDashboard. The
 * third test also renders the home page and the editor views, taking the module from the page's
 * link and the form's posted field before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Tests;
using ALRIMEX.Web.Main.Models.DashboardModels;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A dashboard posted by the dashboard editor is stored on the personal profile of the user signed in as the site signs him
        /// in (a user saved with his tech info, loaded by code).</summary>
        [TestMethod]
        public void SaveDashboard_StoresTheDashboardOnTheUsersPersonalProfile()
        {
            // Every test calls this first; it registers the storage at most once per container.
            RegisterSessionStorage();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "DE" + DateTime.Now.Ticks.ToString().Substring(8);
                var users = IocContainer.Get<IUserRepository>();
                var user = new User { Code = code, Name = code };
                // The user is saved together with his tech info extender; the profile the
                // dashboard is compared against is read from the user loaded by code below.
                users.Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
                var controller = (DashboardController)CreateController("Administration", "Dashboard", "SaveDashboard");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // The current user must be set after CreateController, which installs its own
                // unsaved user. Loading by code puts the stored user, with his tech info, into the
                // session instead.
                var signedIn = users.ByCode(code, false);
                IocContainer.Get<IUserSession>().CurrentUser = signedIn;

                // The model has one column holding one portlet of type NotDefined.
                var model = new DashboardModel { Name = code, Columns = 1, Portlets = new List<List<PortletModel>> { new List<PortletModel> { new PortletModel { Type = PortletType.NotDefined } } } };
                var answer = controller.SaveDashboard(model).Content;

                var dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Queryable.Single(d => d.Name == code);
                // The save's answer must name the stored dashboard's id as "id".
                StringAssert.Contains(answer, "\"id\":" + dashboard.Id);
                // The dashboard's profile must be the personal profile on the loaded user's tech
                // info.
                Assert.AreEqual(((UserTechInfo)signedIn.Extenders[typeof(UserTechInfo)]).PersPrfl.Id, dashboard.Profile.Id);
            }
        }

        /// <summary>A dashboard posted with an empty column (bound as null) is saved.</summary>
        [TestMethod]
        public void SaveDashboard_WithANullColumn_StoresTheDashboard()
        {
            RegisterSessionStorage();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "DN" + DateTime.Now.Ticks.ToString().Substring(8);
                var users = IocContainer.Get<IUserRepository>();
                var user = new User { Code = code, Name = code };
                users.Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
                var controller = (DashboardController)CreateController("Administration", "Dashboard", "SaveDashboard");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = users.ByCode(code, false);

                // The case under test is a model with two columns where the first column is null,
                // as binding leaves an empty column.
                controller.SaveDashboard(new DashboardModel { Name = code, Columns = 2, Portlets = new List<List<PortletModel>> { null, new List<PortletModel> { new PortletModel { Type = PortletType.NotDefined } } } });

                Assert.IsTrue(IocContainer.Get<IRepository<Dashboard, long>>().Queryable.Any(d => d.Name == code));
            }
        }

        /// <summary>
        /// The name check keeps repeated calls from registering twice. IsDefault makes this
        /// instance the one IMvcSessionStorage resolved.
        /// </summary>
        internal static void RegisterSessionStorage()
        {
            if (!IocContainer.Instance.Kernel.HasComponent("TestSessionStorage")) // the save clears the user's menus in his session
                IocContainer.Instance.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("TestSessionStorage").IsDefault());
        }

        /// <summary>A dashboard made from the home page's link (the editor it opens, saved with the module its form posts) belongs to the
        /// page's module, and the home page answers with it.</summary>
        [TestMethod]
        public void SaveDashboard_FromTheHomePagesLink_KeepsThePagesModule()
        {
            RegisterSessionStorage();
            AdministrationPortletsTests.Init(null); // the test's settings kept from System.Web's (the page's log entry)
            // RouteTable.Routes is static and shared by all tests, so routes are registered only
            // when the table is still empty.
            if (System.Web.Routing.RouteTable.Routes.Count == 0) // the page's links (Html.ActionLink)
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "DM" + DateTime.Now.Ticks.ToString().Substring(8);
                var users = IocContainer.Get<IUserRepository>();
                var user = new User { Code = code, Name = code };
                users.Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
                var home = (HomeController)CreateController(null, "Home", "Index");
                var save = (DashboardController)CreateController("Administration", "Dashboard", "SaveDashboard");
                // Both controllers get the logger that execution would normally set, since the
                // views and the save run outside it.
                foreach (var controller in new Controller[] { home, save })
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = users.ByCode(code, false);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/home/index", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the editor form's token

                // Index must run before the render so the home view has its ViewData.
                home.Index(null, null);
                // The module is taken from the rendered home page's link to the dashboard editor.
                var link = Regex.Match(SiteViews.Render(home.ControllerContext, "Home/Index", home.ViewData), "href=\"/home/dashboardeditor\\?module=(\\w+)\"");
                home.DashboardEditor(null, false, link.Groups[1].Value);
                // The pattern accepts an empty value, so an editor form with no module still
                // yields a posted string.
                var posted = Regex.Match(SiteViews.Render(home.ControllerContext, "Home/DashboardEditor", home.ViewData), "name=\"ModuleName\" value=\"(\\w*)\"").Groups[1].Value;
                // HttpContext.Current is cleared before the save, so only the rendering saw the
                // request.
                System.Web.HttpContext.Current = null;
                save.SaveDashboard(new DashboardModel { Name = code, ModuleName = posted, Columns = 1, Portlets = new List<List<PortletModel>> { new List<PortletModel> { new PortletModel { Type = PortletType.NotDefined } } } });

                // The stored dashboard must carry the module taken from the page's form.
                Assert.AreEqual("homem", IocContainer.Get<IRepository<Dashboard, long>>().Queryable.Single(d => d.Name == code).ModuleName);
                // The home page's model for that module must list the new dashboard by name.
                Assert.IsTrue(new ALRIMEX.Web.Main.Models.IndexModel(null, true, false, "homem").Dashboards.Any(d => d.Name == code)); // the home page's model
            }
        }
    }
}
