using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>An action's unhandled error handed to the site's error handler (Global.asax's Application_Error), rendered by
    /// the site's error views.</summary>
    [TestClass]
    public class ErrorPageTests
    {
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            DashboardHomePageTests.Init(context);
            // Mono's: the application has started (its Response is then available to the error handler).
            var factory = typeof(HttpApplication).Assembly.GetType("System.Web.HttpApplicationFactory");
            factory.GetField("app_start_needed", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(factory.GetField("theFactory", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), false);
        }

        /// <summary>The page the site answers when the language switch is asked without its page (the action throws) by that user;
        /// posted, when the site's filters refuse the post for its missing anti-forgery token.</summary>
        private static string ErrorPage(string userName, bool posted = false)
        {
            IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().ByCode(userName, false); // signed in
            var output = new StringWriter();
            var context = new HttpContext(posted ? new PostRequest(output) : new System.Web.Hosting.SimpleWorkerRequest("/", AppDomain.CurrentDomain.BaseDirectory, "useraccount/switchuserlanguage", "langCode=French", output))
                { User = new GenericPrincipal(new GenericIdentity(userName), new string[0]) };
            var route = new RouteData();
            route.Values["controller"] = "Home";
            route.Values["action"] = "SwitchUserLanguage";
            var request = new RequestContext(new HttpContextWrapper(context), route);
            var home = (HomeController)new NextControllerFactory().CreateController(request, "Home");
            HttpContext.Current = context;
            context.AddError(posted ? Assert.ThrowsException<HttpAntiForgeryException>(() => new ValidateAntiForgeryTokenOnPost().OnAuthorization(
                    new AuthorizationContext(new ControllerContext(request, home), new ReflectedControllerDescriptor(typeof(HomeController)).FindAction(new ControllerContext(request, home), "SwitchUserLanguage"))))
                : (Exception)Assert.ThrowsException<ArgumentNullException>(() => home.SwitchUserLanguage(LocalCultureEnum.French, null, null)));

            var site = new Startup();
            typeof(HttpApplication).GetField("context", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(site, context); // Mono's field
            try // HttpContext.Current: the request's logger (per web request)
            {
                typeof(Startup).GetMethod("Application_Error", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(site, null);
            }
            finally
            {
                HttpContext.Current = null;
            }
            context.Response.Flush();
            Assert.AreEqual(500, context.Response.StatusCode);
            Assert.IsNull(context.Error);
            return output.ToString();
        }

        private class PostRequest : System.Web.Hosting.SimpleWorkerRequest
        {
            public PostRequest(TextWriter output) : base("/", AppDomain.CurrentDomain.BaseDirectory, "useraccount/switchuserlanguage", "", output) { }
            public override string GetHttpVerbName() => "POST";
        }

        /// <summary>A form posted without its anti-forgery token, refused by the site's filters, answers the friendly error page to a
        /// user: the error page is not refused again within the same post.</summary>
        [TestMethod]
        public void PostRefusedForItsToken_AnswersTheFriendlyPage()
        {
            ViewEngines.Engines.Clear(); // the site's views
            ViewEngines.Engines.Add(new SiteViews());
            GlobalFilters.Filters.Add(new ValidateAntiForgeryTokenOnPost()); // the site's filter (FilterConfig)
            try
            {
                using (IocContainer.BeginScope())
                    StringAssert.Contains(ErrorPage("SIGNINTEST", true), nameof(HttpAntiForgeryException));
            }
            finally
            {
                GlobalFilters.Filters.Clear();
            }
        }

        [TestMethod]
        public void ActionsError_AnswersTheFriendlyPage_AndToARoleADMINUserTheFullOne()
        {
            ViewEngines.Engines.Clear(); // the site's views
            ViewEngines.Engines.Add(new SiteViews());
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                {
                    var user = new EntityWithExtenders<User, int> { Entity = new User { Code = "ERRADMIN", Name = "ERRADMIN" } };
                    user.Entity.UserRoles.Add(IocContainer.Get<IRepository<UserRole, int>>().Update(new UserRole { Code = "ADMIN", Description = "ADMIN" }));
                    IocContainer.Get<IUserRepository>().Update(user);
                });

                var friendly = ErrorPage("SIGNINTEST");
                var full = ErrorPage("ERRADMIN");

                StringAssert.Contains(friendly, "ArgumentNullException");
                Assert.IsFalse(friendly.Contains(nameof(HomeController.SwitchUserLanguage)), friendly);
                StringAssert.Contains(full, new ArgumentNullException("url").Message);
                StringAssert.Contains(full, "HomeController." + nameof(HomeController.SwitchUserLanguage)); // its stack trace
            }
        }

        /// <summary>The banks' card, without its grid helper and its card's scripts.</summary>
        private class BankCard : ALRIMEX.Web.Main.Controllers.ReadOnlyController.BaseReadOnlyController<BRADEREX.GeneralSetup.BL.Bank, int, Models.ReadOnlyModel.BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.Bank, int>,
            MiroLin.Web.Models.CardModel.DefaultCardModel<BRADEREX.GeneralSetup.BL.Bank, int>, BRADEREX.GeneralSetup.BL.BankRights>
        {
            public BankCard() : base(null) { }
            protected override void InitializeDetails() { }
        }

        /// <summary>A card's error shown with no session open reads its record once when that read fails on a disposed session (it read it again
        /// and again, its session never cleared: a stack overflow).</summary>
        [TestMethod]
        public void CardError_WithoutASession_ReadsTheRecordOnce()
        {
            var reads = 0;
            System.Func<BRADEREX.GeneralSetup.BL.Bank> read = () => throw (++reads < 3 ? new ObjectDisposedException("session") : new InvalidOperationException()); // the third read ends the loop
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().EndSession(); // no session open
                Assert.ThrowsException<TargetInvocationException>(() => typeof(BankCard).BaseType.GetMethod("ProcessCardError", BindingFlags.NonPublic | BindingFlags.Instance)
                    .MakeGenericMethod(typeof(BRADEREX.GeneralSetup.BL.Bank)).Invoke(new BankCard(), new object[] { read, "error", false })); // no record to show
            }
            Assert.AreEqual(1, reads);
        }
    }
}
