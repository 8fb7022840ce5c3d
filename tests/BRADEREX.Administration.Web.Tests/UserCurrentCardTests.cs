/*
 * Two tests drive the administration area's user cards against the container's repositories. Each
 * stores a fresh user in a scope with functional right checks off. Each then makes the controller
 * as the site does, sets its non-public Logger by reflection and calls the action in a second
 * scope. The first reads the saved e-mail back in a third scope. The second renders the edit view
 * into a StringWriter and searches the HTML.
 */
using System;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The layout's personal account settings (UserCurrent/EditCurrent): the signed-in user's changed e-mail posted
        /// back from his card is saved.</summary>
        [TestMethod]
        public void UserCurrentCard_SavesTheSignedInUsersChangedEmail()
        {
            // The name check keeps the storage from being registered twice when both tests run in
            // one process, and IsDefault makes it the component resolved for IMvcSessionStorage.
            if (!IocContainer.Instance.Kernel.HasComponent("TestSessionStorage")) // the save clears the user's tasks in his session
                IocContainer.Instance.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("TestSessionStorage").IsDefault());
            // The tick count has 18 digits for present dates, so Substring(8) keeps the last ten:
            // ticks 638400000012345678 give UC0012345678, a code no earlier run stored.
            var code = "UC" + DateTime.Now.Ticks.ToString().Substring(8);
            var user = new User { Code = code, Name = code, Description = code };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<IUserRepository>().Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
            // The store, the post and the check each use a scope of their own, so the final read
            // goes through a repository resolved anew.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (UserCurrentController)CreateController("Administration", "UserCurrent", "EditCurrent");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // EditCurrent works on the signed-in user, so the session's current user is the
                // stored one, read back by its code.
                IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().ByCode(code, false);

                var posted = new User { Id = user.Id, Code = code, Name = code, Description = code, Email = code + "@example.com" };
                controller.EditCurrent(new EntityWithExtenders<User, int> { Entity = posted }.AddExtender(new UserTechInfo { Master = posted }));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(code + "@example.com", IocContainer.Get<IRepository<User, int>>().Get(user.Id).Email);
        }

        /// <summary>A user's edit card draws no field of his stored password hash (it drew it as an editable text field, the salt and hash its value).</summary>
        [TestMethod]
        public void UserCard_DrawsNoPasswordHash()
        {
            if (!IocContainer.Instance.Kernel.HasComponent("TestSessionStorage")) // the card's dates read the user's time shift from his session
                IocContainer.Instance.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("TestSessionStorage").IsDefault());
            var code = "UH" + DateTime.Now.Ticks.ToString().Substring(8);
            // The hash holds the run's code, so finding "salt" plus the code in the page can only
            // mean this user's hash was written.
            var user = new User { Code = code, Description = code, PasswordHash = "salt" + code + ":hash" };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<IUserRepository>().Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
            // The provider is global for the process, so it is kept here and put back in finally,
            // with HttpContext.Current cleared.
            var metadata = ModelMetadataProviders.Current;
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // the site's (Global.asax)
            var drawn = new System.IO.StringWriter();
            try
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var controller = (UserController)CreateController("Administration", "User", "Edit");
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Administration/User/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                    var routes = new System.Web.Routing.RouteCollection();
                    ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                    controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                    // Only two engines are searched: SiteViews first, then the main site's
                    // precompiled views, whose Null location cache keeps lookups from being
                    // cached.
                    ViewEngines.Engines.Clear();
                    ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                    ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                    // ExecuteResult writes the page to the response output, so pointing that at
                    // drawn captures the HTML.
                    controller.HttpContext.Response.Output = drawn;
                    controller.Edit(user.Id).ExecuteResult(controller.ControllerContext);
                }
            }
            finally { ModelMetadataProviders.Current = metadata; System.Web.HttpContext.Current = null; }

            // The e-mail field proves the card was drawn with its fields, so the two checks below
            // cannot pass on an empty page.
            StringAssert.Contains(drawn.ToString(), "name=\"Entity.Email\"");
            Assert.IsFalse(drawn.ToString().Contains("PasswordHash"));
            Assert.IsFalse(drawn.ToString().Contains("salt" + code));
        }
    }
}
