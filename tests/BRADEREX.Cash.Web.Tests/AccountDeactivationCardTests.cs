using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Account.Deactivation;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashFlowListTests
    {
        /// <summary>The deactivation card of an account with its Cash settings (the account card's Deactivate, the dialog's OK: Common/Account/Deactivate/id)
        /// holds the Cash settings' deactivation form (it answered InvalidCastException: no extender's deactivation form was registered for the account's,
        /// and the Cash settings were given the account's deactivation form as their account).</summary>
        [TestMethod]
        public void AccountWithCashSettings_DeactivationCard_HoldsTheCashSettingsDeactivationForm()
        {
            AccountDeactivationCard((controller, result) =>
                Assert.IsTrue(((EntityWithExtenders<AccountDeactivationViewModel, long>)controller.ViewData.Model).Extenders.Values.OfType<Models.Accounts.Account2CashDeactivationViewModel>().Single().Active));
        }

        /// <summary>That card drawn: the Cash settings' deactivation form draws its own fields, by its configurator (its account, its owner and
        /// its flags were drawn as fields: no extender view model's configurator was found, and the account's sets answered NullReferenceException).</summary>
        [TestMethod]
        public void AccountWithCashSettings_DeactivationCard_DrawsTheCashSettingsActiveField()
        {
            var drawn = new System.IO.StringWriter();
            AccountDeactivationCard((controller, result) =>
            {
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Common/Account/Deactivate", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                controller.HttpContext.Response.Output = drawn;
                result.ExecuteResult(controller.ControllerContext);
                System.Web.HttpContext.Current = null;
            });

            StringAssert.Contains(drawn.ToString(), "name=\"Extenders[0].Value.Active\"");
            Assert.IsFalse(drawn.ToString().Contains("Extenders[0].Value.Owner."));
        }

        /// <summary>Its deactivation posted with the account unticked and its Cash settings left active is refused: the card answers again with
        /// the refusal's message (it answered NullReferenceException: a posted extender form has no Master), and both stay active.</summary>
        [TestMethod]
        public void AccountWithCashSettings_PartialDeactivation_AnswersTheCardWithTheRefusal()
        {
            long id = 0;
            AccountDeactivationCard((controller, result) =>
            {
                id = ((EntityWithExtenders<AccountDeactivationViewModel, long>)controller.ViewData.Model).Entity.Id;
                var posted = new EntityWithExtenders<AccountDeactivationViewModel, long> { Entity = new AccountDeactivationViewModel { Id = id } };
                posted.Extenders[typeof(Models.Accounts.Account2CashDeactivationViewModel)] = new Models.Accounts.Account2CashDeactivationViewModel { Id = id, Active = true };

                var answer = controller.GetType().GetMethods().Single(m => m.Name == "Deactivate" && m.GetParameters().Single().ParameterType == posted.GetType()).Invoke(controller, new object[] { posted });

                Assert.IsNotInstanceOfType(answer, typeof(JsonResult));
                StringAssert.Contains(controller.ModelState["Entity"].Errors.Single().ErrorMessage, "You must successfully deactivate all extenders for deactivation");
            });
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.IsTrue(IocContainer.Get<IRepository<Account, long>>().Get(id).Active);
                Assert.IsTrue(IocContainer.Get<IRepository<Account2Cash, long>>().Get(id).Active);
            }
        }

        /// <summary>An account with its Cash settings, and its deactivation card as the site's controller factory answers Common/Account/Deactivate/id.</summary>
        private static void AccountDeactivationCard(Action<Controller, ActionResult> card)
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "DR" + tag, Description = "Branch", Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "DB" + tag, Description = "Bank" }) });
                var acc2Cash = new Account2Cash { Master = new Account { Code = "D" + tag, Description = "Deactivated", AccOwner = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "DC" + tag, Description = "Owner" }), Currency = eur, Branch = branch } };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                id = acc2Cash.Master.Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var http = new TestHttpContext(new Uri("http://localhost/Common/Account/Deactivate/" + id));
                var route = new RouteData();
                (route.DataTokens["area"], route.DataTokens["Namespaces"], route.Values["controller"], route.Values["action"]) = ("Common", new[] { "BRADEREX.GeneralSetup.Web.Controllers" }, "Account", "Deactivate");
                var request = new RequestContext(http, route);
                http.Request.RequestContext = request;
                var controller = (Controller)new NextControllerFactory().CreateController(request, "Account");
                controller.ControllerContext = new ControllerContext(request, controller);
                var routes = new RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(request, routes);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SiteViews).TypeHandle); // System.Web started (the card's scripts' paths)
                card(controller, (ActionResult)controller.GetType().GetMethods().Single(m => m.Name == "Deactivate" && m.GetParameters().Single().ParameterType == typeof(long)).Invoke(controller, new object[] { id }));
            }
        }
    }
}
