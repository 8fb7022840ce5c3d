/*
 * Renders the Common area's account deactivation card through the site's own metadata provider,
 * view engines and routes, for an account saved with both its Cash extension and its authorization
 * settings. The bank, branch, owner and account are saved first. The global MVC metadata provider
 * and the current System.Web context are then set for the render and put back afterwards, and the
 * output is checked for a field of the authorization form.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Tests;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace RALRENEX.Web.Tests
{
    public partial class DIWebTests
    {
        /// <summary>The deactivation card of an account with its Cash and its authorization settings, as the site (every module's area) draws it:
        /// the authorization settings' form draws its sets of delegations and letters (their multi-select lookup's attribute was looked up by the
        /// view data's path, which indexes no extender: NullReferenceException), and its choices.</summary>
        [TestMethod]
        public void AccountWithCashAndAuthorizationSettings_DeactivationCard_DrawsTheAuthorizationForm()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Keeping only the trailing tick digits makes the tag unique per run; each saved
                // record takes it with its own prefix letter.
                var tag = "AD" + DateTime.Now.Ticks.ToString().Substring(9);
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "R" + tag, Description = "Branch", Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var account = new Account { Code = tag, Description = "Deactivated", AccOwner = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag, Description = "Owner" }), Currency = EUR(), Branch = branch };
                // Saved through the base company-account repository with the Cash extender
                // attached, so the account and its Account2Cash are stored together; account.Id is
                // read only after this save.
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = account }
                    .AddExtender(new Account2Cash { Master = account }));
                var id = account.Id;
                IocContainer.Get<IRepository<Account2Auth, long>>().Update(new Account2Auth { Master = account });
                var metadata = ModelMetadataProviders.Current;
                ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // the site's (Global.asax)
                // Only the site views and the main site assembly's precompiled views are searched,
                // and the null location cache keeps view lookups from being remembered between
                // renders.
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                var controller = CreateController("Account", "Deactivate", "Common");
                // Limits controller lookup for this route to the general setup controllers'
                // namespace.
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var routes = new RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                // The render runs with a current System.Web context for this address; the finally
                // below resets it and the metadata provider even if rendering throws.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/Account/Deactivate", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                string drawn;
                // Deactivate has more than one method of that name; reflection picks the one whose
                // single parameter is a long, the account's id.
                try { drawn = Render(controller, (ActionResult)controller.GetType().GetMethods().Single(m => m.Name == "Deactivate" && m.GetParameters().Single().ParameterType == typeof(long)).Invoke(controller, new object[] { id })); }
                finally { ModelMetadataProviders.Current = metadata; System.Web.HttpContext.Current = null; }

                // This field name shows up in the output only when the authorization form's
                // delegations were drawn.
                StringAssert.Contains(drawn, ".Value.DeleteDelegation\"");
            }
        }
    }
}
