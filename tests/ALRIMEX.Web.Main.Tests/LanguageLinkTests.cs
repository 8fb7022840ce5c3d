/*
 * Checks that the language link's URL routes to SwitchUserLanguage, and that the action switches
 * the signed-in user's culture and redirects back. The route comes from the site's RouteConfig.
 * The request is a SignedInHttpContext whose System.Web context carries a principal named after
 * the user's code. A user with a freshly saved personal profile is put on the session before the
 * controller the route names is created. At the end the user's culture is switched back to
 * English.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.App_Start;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>The layout's language list, whose links name UserAccount/SwitchUserLanguage (HtmlHelperExtension).</summary>
    [TestClass]
    public class LanguageLinkTests
    {
        /// <summary>
        /// Runs MainWebTests' one-time setup, which returns at once when another class has already
        /// initialised the model.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext context) => MainWebTests.Init(context);

        /// <summary>A request of the site's signed-in user: the application's own context is the one the action reads his name from.</summary>
        private class SignedInHttpContext : TestHttpContext
        {
            private readonly HttpApplication _application = new HttpApplication();

            public SignedInHttpContext(Uri url, string userName) : base(url)
            {
                var context = new HttpContext(new HttpRequest("", url.GetLeftPart(UriPartial.Path), url.Query.TrimStart('?')), new HttpResponse(TextWriter.Null))
                    { User = new GenericPrincipal(new GenericIdentity(userName), new string[0]) };
                // HttpApplication's Context property has no setter, so its backing field is
                // written by reflection.
                typeof(HttpApplication).GetField("context", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_application, context); // Mono's field
            }

            /// <summary>
            /// Assignments are ignored, so the prepared application with its signed-in context
            /// stays in place.
            /// </summary>
            public override HttpApplication ApplicationInstance { get => _application; set { } }
        }

        /// <summary>A language's link reaches the home page's SwitchUserLanguage, which switches the signed-in user's culture and
        /// sends him back to his page.</summary>
        [TestMethod]
        public void LanguageLink_SwitchesTheSignedInUsersCulture()
        {
            // A tick-suffixed code keeps this user's name and profile apart from rows left by
            // earlier runs in the shared database.
            var code = "LL" + DateTime.Now.Ticks;
            var routes = new RouteCollection();
            RouteConfig.RegisterRoutes(routes);
            var http = new SignedInHttpContext(new Uri("http://localhost/useraccount/switchuserlanguage?langCode=French&url=%2Fcommon%2Fbank"), code);
            // Matching the URL against the registered routes also tests the link's path, since the
            // action name is asserted below.
            var route = routes.GetRouteData(http);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Only the profile is saved; the user is just set on the session, with that saved
                // profile as his private profile.
                var profile = IocContainer.Get<IUserProfileRepository>().Update(new UserProfile { Code = code, Description = code, Type = UserProfileType.Personal });
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = new User { Code = code, PrivateProfile = profile } };
                var request = new RequestContext(http, route);
                http.Request.RequestContext = request;
                var controller = (HomeController)new NextControllerFactory().CreateController(request, (string)route.Values["controller"]);
                controller.ControllerContext = new ControllerContext(request, controller);
                controller.Url = new UrlHelper(request, routes);

                Assert.AreEqual("SwitchUserLanguage", route.Values["action"]);
                // The action is called directly with the parsed arguments, and its redirect must
                // lead back to the page it was given.
                Assert.AreEqual("/common/bank", ((RedirectResult)controller.SwitchUserLanguage(LocalCultureEnum.French, "/common/bank", null)).Url);
                Assert.AreEqual("fr-FR", IocContainer.GetUserLocalization().CultureInfo.Name);
                MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.TrySwitchCulture(LocalCultureEnum.English, code); // the other tests' culture
            }
        }
    }
}
