/*
 * Tests the cash flow's edit card through CashFlowController, on an account, a flow code and a
 * profile that BalancingParties sets up for a per-run tag. The first test stores a flow and builds
 * the form the card posts from its stored version. It checks that the bound model has no
 * ModelState errors and that Edit then redirects. The second test stores a flow and a fee flow
 * whose parent it is. It renders the fee's Edit view through the site's routes and view engines
 * into a string, and looks there for the parent lookup's field carrying the parent's id.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A cash flow's edit card posted back unchanged, as it draws it (its account by id, its read-only currency), saves it (the currency was refused with an empty message).</summary>
        [TestMethod]
        public void CashFlowCard_EditPostedBackUnchanged_IsSaved()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // Of the tuple only the account id and the profile id are used. The flow code "D" +
            // tag read below must exist exactly once for this tag, as Single throws on none or
            // several.
            var (accountId, _, _, profileId) = BalancingParties(tag);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // A fixed day, which the form below writes month first, as "5/2/2024".
                var day = new DateTime(2024, 5, 2);
                id = Save<CashFlow, long>(new CashFlow { Account = IocContainer.Get<IRepository<Account2Cash, long>>().Get(accountId), FlowCode = IocContainer.Get<IRepository<FlowCode, int>>().Queryable.Single(c => c.Code == "D" + tag),
                    IsDebit = true, Amount = 40m, TrnAmount = 40m, TrnCurrency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR"), TrnDate = day, ValueDate = day, Description = "Edit " + tag }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Read back so the form posts the stored version.
                var stored = IocContainer.Get<IRepository<CashFlow, long>>().Get(id);
                // Amounts go with two decimals, 40m as "40.00". The read-only Currency_SSL_Id
                // posts "EUR", like TrnCurrency_SSL_Id.
                var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", id.ToString() }, { "Entity.Ver", stored.Ver.ToString() }, { "Entity.XEyeState", "None" },
                    { "Entity.Account_SSL_Id", accountId.ToString() }, { "Entity.Currency_SSL_Id", "EUR" }, { "Entity.FlowCode_SSL_Id", stored.FlowCode.Id.ToString() }, { "Entity.TrnCurrency_SSL_Id", "EUR" },
                    { "Entity.Amount", "40.00" }, { "Entity.TrnAmount", "40.00" }, { "Entity.TrnDate", "5/2/2024" }, { "Entity.ValueDate", "5/2/2024" }, { "Entity.Description", "Edit " + tag }, { "Entity.IsDebit", "true" }, { "Entity.AppliedRate", "0.00" }, { "Entity.Number", "1" },
                    { "Entity.RecState", "NotReconciled" }, { "Entity.Status", "Confirmed" }, { "Entity.Origin.Id", "3" }, { "Entity.OriginFlags", "NotEdited" }, { "Entity.UseInBalanceVal", "true" }, { "Entity.UseInBalanceTrn", "true" } };
                // The controller is resolved by the component name registered for CashFlow in the
                // module's area, then signed in on the profile with this form.
                var controller = SignedIn((Controllers.CashFlowController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                    typeof(CashFlow).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)))), "CashFlow", profileId, form);
                controller.RouteData.Values["id"] = id.ToString(); // the site's route: /cash/cashflow/edit/<id>
                // As Edit is called outside the MVC pipeline, its non-public Logger is set by
                // hand.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var card = Posted<Models.CashFlowModels.CashFlowVM>(controller);
                // Joins only the keys with errors, each as the key, a colon and its messages split
                // by commas, with keys split by "; ". An error with an empty message still shows
                // its key.
                string Refused() => string.Join("; ", controller.ModelState.Where(p => p.Value.Errors.Count > 0).Select(p => p.Key + ": " + string.Join(",", p.Value.Errors.Select(e => e.ErrorMessage))));
                // Checked before Edit, so a failure here points at binding, not at the save.
                Assert.IsTrue(controller.ModelState.IsValid, Refused()); // the card as drawn binds (its read-only currency was refused, with no message)

                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                // A type's static constructor runs at most once, so this call does nothing more
                // when SiteViews has already been started by another test.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashFlow/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var result = controller.Edit(id, card);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), Refused()); // saved: back to the list
            }
        }

        /// <summary>A fee flow's edit card draws its parent flow's lookup with the parent's id (it drew the flow's type name,
        /// "BRADEREX.Cash.BL.Data.CashFlow", which posted back unchanged was refused).</summary>
        [TestMethod]
        public void CashFlowCard_ForAFee_DrawsItsParentFlowById()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var (accountId, _, _, profileId) = BalancingParties(tag);
            long parentId, feeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var day = new DateTime(2024, 5, 2);
                // Builds and saves a flow for this tag's account and flow code on the fixed day; a
                // null parent gives a top-level flow.
                CashFlow Flow(decimal amount, CashFlow parent) => Save<CashFlow, long>(new CashFlow { Account = IocContainer.Get<IRepository<Account2Cash, long>>().Get(accountId),
                    FlowCode = IocContainer.Get<IRepository<FlowCode, int>>().Queryable.Single(c => c.Code == "D" + tag), IsDebit = true, Amount = amount, TrnAmount = amount,
                    TrnCurrency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR"), TrnDate = day, ValueDate = day, Description = "Fee " + tag, ParentFlow = parent });
                var parentFlow = Flow(40m, null);
                parentId = parentFlow.Id;
                // The fee is saved after its parent, so it refers to a stored flow with an id.
                feeId = Flow(2m, parentFlow).Id;
            }
            // IsDefault makes this in-memory store the one resolved for IMvcSessionStorage from
            // here on. Its own name keeps the registration apart from the store
            // CashFlowListTests.Init registers for the same service.
            Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>() // the card reads the user's session
                .Instance(new MiroLin.Web.InMemorySessionStorage("CashFlowFeeCard", false)).Named("CashFlowFeeCard").IsDefault());
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // No form is given, as Edit(feeId) only draws the card.
                var controller = AreaController<Controllers.CashFlowController>(typeof(CashFlow), "CashFlow", profileId);
                controller.RouteData.Values["id"] = feeId.ToString(); // the site's route: /cash/cashflow/edit/<id>
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashFlow/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                // The site's routes give the UrlHelper the addresses the view's links are drawn
                // with.
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                ViewEngines.Engines.Clear(); // the site's views, the site's and the area's precompiled views
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                // The null location cache makes each lookup search again rather than reuse a path
                // found earlier.
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                ViewEngines.Engines.Add(new Modularity.CashPrecompiledViewEngine { ViewLocationCache = DefaultViewLocationCache.Null });
                var drawn = new System.IO.StringWriter();
                // The response writes into a StringWriter, so the drawn HTML can be searched
                // afterwards.
                controller.HttpContext.Response.Output = drawn;
                // ExecuteResult renders the view that Edit returns into that response.
                controller.Edit(feeId).ExecuteResult(controller.ControllerContext);
                System.Web.HttpContext.Current = null;
                // The user left in the session is cleared for the tests that follow.
                IocContainer.Get<IUserSession>().CurrentUser = null;

                // For example, with a parent id of 51 the card must contain
                // name="Entity.ParentFlow_SSL_Id" value="51".
                StringAssert.Contains(drawn.ToString(), "name=\"Entity.ParentFlow_SSL_Id\" value=\"" + parentId + "\"");
            }
        }
    }
}
