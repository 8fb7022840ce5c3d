/*
 * Saves a cash grid structure with two tagged rows, then runs the structure controller's Edit
 * action and captures the HTML it draws in a string writer. The save and the drawing run in
 * separate container scopes. Between them, an in-memory session storage is registered as the
 * default, because the card reads the user's session. Before Edit executes, the drawing needs
 * HttpContext.Current, a route table, a URL helper, the view engines and the shared views folder
 * set up. The HTTP context and the current user are cleared afterwards so that later tests on the
 * thread start without them.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A cash grid structure's edit card draws its rows (data type CashGridRows) through the rows editor _CashGridRows, each stored
        /// row by its caption (it drew the rows' owner's type name).</summary>
        [TestMethod]
        public void CashGridStructureCard_ForEdit_DrawsItsRowsThroughItsEditor()
        {
            // The last digits of the clock's ticks make the codes and captions unique to this run.
            // Rows left in the database by earlier runs therefore never satisfy the assertions.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long id, profileId = NewProfile();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var structure = new CashGridStructure { Code = "S" + tag };
                // Two rows of different types and orders, with tagged captions, so that both
                // captions can be found in the drawn HTML.
                structure.Rows.Add(new CashGridRow { Order = 0, Type = CashGridRowType.Category, Value = "K" + tag, Caption = "First " + tag });
                structure.Rows.Add(new CashGridRow { Order = 1, Type = CashGridRowType.Code, Value = "F" + tag, Caption = "Second " + tag });
                id = Save<CashGridStructure, long>(structure).Id;
            }
            Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>() // the card reads the user's session
                .Instance(new MiroLin.Web.InMemorySessionStorage("CashGridStructureCard", false)).Named("CashGridStructureCard").IsDefault());
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the card's request reads the structure anew, as the site's next request does
                var controller = AreaController<CashGridStructureController>(typeof(CashGridStructureController), "CashGridStructure", profileId);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                // The request's URL is the card's Edit path. Its response writes to
                // TextWriter.Null, so the assertions read only the writer given to the
                // controller's response below.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashGridStructure/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                ViewEngines.Engines.Clear(); // the site's views, the area's editor templates, the site's and the area's precompiled views (_CashGridRows)
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                // DefaultViewLocationCache.Null turns off the engine's location cache, so each
                // view lookup searches again instead of reusing a location found in an earlier
                // test.
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                ViewEngines.Engines.Add(new Modularity.CashPrecompiledViewEngine { ViewLocationCache = DefaultViewLocationCache.Null });
                // Folders is static and outlives this test, so the area's shared views folder is
                // added only when it is not already there.
                if (!ALRIMEX.Web.Tests.SiteViews.Folders.Contains("BRADEREX.Cash.Web/src/BRADEREX.Cash.Web/Views/Cash/Shared"))
                    ALRIMEX.Web.Tests.SiteViews.Folders.Add("BRADEREX.Cash.Web/src/BRADEREX.Cash.Web/Views/Cash/Shared");
                var drawn = new System.IO.StringWriter();
                controller.HttpContext.Response.Output = drawn;
                // ExecuteResult draws the whole view into drawn before the assertions read it.
                controller.Edit(id).ExecuteResult(controller.ControllerContext);
                // Reset at once, so that no later code on this thread sees this fake request.
                System.Web.HttpContext.Current = null;
                IocContainer.Get<IUserSession>().CurrentUser = null;

                StringAssert.Contains(drawn.ToString(), "id=\"Entity_Rows_Tree\"");
                StringAssert.Contains(drawn.ToString(), "First " + tag);
                StringAssert.Contains(drawn.ToString(), "Second " + tag);
                // The card must draw the rows themselves, not the view model's full type name in
                // their place.
                Assert.IsFalse(drawn.ToString().Contains(typeof(Models.CashGridStructureVM).FullName));
            }
        }
    }
}
