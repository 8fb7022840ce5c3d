using System;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers.Authentication;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Main.Models.AuthenticationModel;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>The signed-in user's own password change (UserAccountController.ChangePassword), and his sign-out.</summary>
    [TestClass]
    public class ChangePasswordTests
    {
        [ClassInitialize]
        public static void Init(TestContext context) => DashboardHomePageTests.Init(context);

        private class SignedInHttpContext : TestHttpContext
        {
            public SignedInHttpContext(Uri url) : base(url) { }
            public override IPrincipal User { get; set; }
        }

        /// <summary>A signed-in user with the password Old-pass1 and his page's controller with the provider the site's Web.config names.</summary>
        private static UserAccountController SignedInUsersPage(string code, out AccountMembershipService service)
        {
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                {
                    var user = new EntityWithExtenders<User, int> { Entity = new User { Code = code, Name = code } };
                    var profile = IocContainer.Get<IUserProfileRepository>().Update(new UserProfile { Code = code, Description = code, Type = UserProfileType.Personal });
                    user.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user.Entity, PersPrfl = profile };
                    NNMembershipProvider.ChangePassword(user, null, "Old-pass1", false);
                    IocContainer.Get<IUserRepository>().Update(user);
                });
            var http = new SignedInHttpContext(new Uri("http://localhost/useraccount/changepassword")) { User = new GenericPrincipal(new GenericIdentity(code), new string[0]) };
            var route = new RouteData();
            route.Values["controller"] = "UserAccount";
            route.Values["action"] = "ChangePassword";
            var request = new RequestContext(http, route);
            http.Request.RequestContext = request;
            var controller = (UserAccountController)new NextControllerFactory().CreateController(request, "UserAccount");
            controller.ControllerContext = new ControllerContext(request, controller);
            service = new AccountMembershipService(new NNMembershipProvider()); // the provider the site's Web.config names
            controller.MembershipService = service;
            return controller;
        }

        /// <summary>A wrong password of his is refused with the program's message on the form; his own one changes it, and the new one signs him in.</summary>
        [TestMethod]
        public void ChangePassword_WrongOldOneRefused_TheNewOneSignsIn()
        {
            var code = "PW" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            {
                var controller = SignedInUsersPage(code, out var service);
                var http = controller.HttpContext;
                controller.ChangePassword(new User { OldPassword = "Wrong-1", NewPassword = "New-pass1", NewPassword2 = "New-pass1" });
                HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/useraccount/changepassword", ""), new HttpResponse(System.IO.TextWriter.Null)) { User = http.User }; // the form's token
                StringAssert.Contains(SiteViews.Render(controller.ControllerContext, "UserAccount/ChangePassword", controller.ViewData), HttpUtility.HtmlEncode(MiroLin.Tech.BL.SR.InvalidPassword));
                HttpContext.Current = null;
                controller.ModelState.Clear(); // the next post: a request of its own
                var changed = (RedirectToRouteResult)controller.ChangePassword(new User { OldPassword = "Old-pass1", NewPassword = "New-pass1", NewPassword2 = "New-pass1" });

                Assert.AreEqual("ChangePasswordSuccess", changed.RouteValues["action"]);
                Assert.IsTrue(service.ValidateUser(code, "New-pass1", false, out _, out _));
                Assert.IsFalse(service.ValidateUser(code, "Old-pass1", false, out _, out _));
            }
        }

        /// <summary>A signed-in cookie whose session has ended (no current user) is sent to LogOff by the site's check (AuthCheckFilter),
        /// which lets LogOff run, to sign out (it sent LogOff to itself again and again).</summary>
        [TestMethod]
        public void SignedInCookieWithoutItsSession_LogOffRuns()
        {
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // a new session
                var http = new SignedInHttpContext(new Uri("http://localhost/useraccount/logoff")) { User = new GenericPrincipal(new GenericIdentity("SIGNINTEST"), new string[0]) };
                var route = new RouteData();
                route.Values["controller"] = "UserAccount";
                route.Values["action"] = "LogOff";
                var request = new RequestContext(http, route);
                http.Request.RequestContext = request;
                var controller = new ControllerContext(request, (UserAccountController)new NextControllerFactory().CreateController(request, "UserAccount"));
                var context = new ActionExecutingContext(controller, new ReflectedControllerDescriptor(typeof(UserAccountController)).FindAction(controller, "LogOff"),
                    new System.Collections.Generic.Dictionary<string, object>());

                new MiroLin.Web.ActionFilters.AuthCheckFilterAttribute().OnActionExecuting(context);

                Assert.IsNull(context.Result);
            }
        }

        /// <summary>A new password shorter than the rules ask, and one its confirmation does not repeat, are refused with the rules' messages
        /// on the form; his old password still holds.</summary>
        [TestMethod]
        public void ChangePassword_TooShortOrUnconfirmedRefused_TheOldOneHolds()
        {
            var code = "PS" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            {
                var controller = SignedInUsersPage(code, out var service);
                Assert.IsInstanceOfType(controller.ChangePassword(new User { OldPassword = "Old-pass1", NewPassword = "x", NewPassword2 = "x" }), typeof(ViewResult));
                Assert.IsInstanceOfType(controller.ChangePassword(new User { OldPassword = "Old-pass1", NewPassword = "New-pass1", NewPassword2 = "Other-1" }), typeof(ViewResult));

                CollectionAssert.AreEqual(new[] { MiroLin.Tech.BL.SR.PasswordTooShort, MiroLin.Tech.BL.SR.PasswordsDontMatch }, controller.ModelState[string.Empty].Errors.Select(e => e.ErrorMessage).ToList());
                Assert.IsTrue(service.ValidateUser(code, "Old-pass1", false, out _, out _));
            }
        }
    }
}
