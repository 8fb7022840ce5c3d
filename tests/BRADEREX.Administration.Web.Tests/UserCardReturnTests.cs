using System;
using System.Web.Mvc;
using System.Web.Routing;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Tests;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The user card opened from the users' list saves and returns to the list (it went to /administration, the area's missing
        /// home: the list's address, part of the sign-in page's /administration/useraccount/logon, was taken for it).</summary>
        [TestMethod]
        public void UserCard_Save_ReturnsToTheUserList()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (UserController)CreateController("Administration", "User", "Create");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SiteViews).TypeHandle); // the site's path, for its links
                var routes = new RouteCollection(); // the site's routes, the area's first
                new Modularity.AdministrationAreaRegistration().RegisterArea(new AreaRegistrationContext("Administration", routes));
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                var http = new TestHttpContext(new Uri("http://localhost/administration/user")); // the card's referrer: the users' list
                var request = new RequestContext(http, routes.GetRouteData(http));
                http.Request.RequestContext = request;
                controller.ControllerContext = new ControllerContext(request, controller);
                controller.Url = new UrlHelper(request, routes);
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored

                var saved = controller.Create(new EntityWithExtenders<User, int> { Entity = new User { Code = "R" + DateTime.Now.Ticks.ToString().Substring(8), Name = "Returning user", NewPassword = "Card-pass1" } });

                Assert.AreEqual("/administration/user", (saved as RedirectResult)?.Url);
            }
        }
    }
}
