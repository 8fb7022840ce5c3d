using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Tests;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Cash.Web.Tests
{
    /// <summary>The cash flows' list page and the cash grid's predefined filter, through the controllers the site's factory makes.</summary>
    [TestClass]
    public class CashFlowListTests
    {
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            if (IocContainer.Instance == null) // once per run, whichever class starts first
                CashGridTests.Init(context);
            // A session store outside a web session (the predefined filters' dates read the user's time shift from it).
            Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).IsDefault());
        }

        private static Controller CreateController(string controller, string action)
        {
            var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            IocContainer.Get<IRepository<UserProfile, long>>().Update(profile);
            var user = new User { Code = "cash", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;
            var http = new TestHttpContext(new Uri("http://localhost/Cash/" + controller + "/" + action));
            var route = new RouteData();
            route.DataTokens["area"] = "Cash";
            route.Values["controller"] = controller;
            route.Values["action"] = action;
            var request = new RequestContext(http, route);
            http.Request.RequestContext = request;
            var ctrl = (Controller)new NextControllerFactory().CreateController(request, controller);
            ctrl.ControllerContext = new ControllerContext(request, ctrl);
            return ctrl;
        }

        [TestMethod]
        public void CashFlowList_OffersTheRelatedListsAndTheChartOfTheFlowsCompanies()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var from = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag + "A", Description = "Payer" });
                var to = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag + "B", Description = "Payee" });
                // Each company's intercompany account with the other, the link's pair.
                Account2Cash Account(Company owner, Company related)
                {
                    var acc2Cash = new Account2Cash { Master = new IntercoAccount { Code = "A" + tag + owner.Code, Description = "Interco", AccOwner = owner, RelatedCmp = related, Currency = eur } };
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (AccountBaseCompany)acc2Cash.Master }.AddExtender(acc2Cash));
                    return acc2Cash;
                }
                var link = new IntercoChartLink { From = from, To = to };
                link.Pairs.Add(new IntercoChartLinkPair { Ccy = eur, From = Account(from, to), To = Account(to, from), IsDefault = true });
                var chart = new IntercoChart { Code = "I" + tag, Description = "Group chart", DefaultCcy = eur };
                chart.Links.Add(IocContainer.Get<IRepository<IntercoChartLink, long>>().Update(link));
                chart.Companies.Add(new IntercoChartCmp { Cmp = from, Description = "Payer" });
                chart.Companies.Add(new IntercoChartCmp { Cmp = to, Description = "Payee" });
                var chartId = IocContainer.Get<IRepository<IntercoChart, long>>().Update(chart).Id;

                var controller = (Controllers.CashFlowController)CreateController("CashFlow", "Index");
                // The links the list page's task model takes. Every action allowed, as in CashGridTests, but each linked list has
                // its (empty) policies: outside a request no instance of it can be made to look through its extensions'.
                FluentSecurity.SecurityConfigurator.Configure(c =>
                {
                    c.Advanced.IgnoreMissingConfiguration();
                    c.For<Controllers.BankTransactionController>(); c.For<Controllers.CashRcnProcessParamsController>();
                    c.For<Controllers.ManualRcn.ManualRcnController>(); c.For<Controllers.Account2CashController>();
                });
                var links = (IEnumerable<LedgerRelatedLink>)typeof(Controllers.CashFlowController).GetMethod("GetRelatedLinks", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, null);
                var json = JObject.Parse(((ContentResult)controller.GetChartModel(from.Id, to.Id)).Content);

                CollectionAssert.AreEqual(new[] { "/cash/banktransaction/Index/", "/cash/cashrcnprocessparams/Index/", "/cash/manualrcn/Index/", "/cash/account2cash/Index/" },
                    links.Select(l => l.Url).ToArray());
                Assert.AreEqual(chartId.ToString(), (string)json["chartId"]);
                CollectionAssert.AreEquivalent(new[] { "C" + tag + "A", "C" + tag + "B" }, json["chartModel"]["Vertices"].Select(v => (string)v["Name"]).ToArray());
            }
        }

        [TestMethod]
        public void CashGrid_ListsAndAppliesThePredefinedEuroFilter()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (Controllers.CashGridController)CreateController("CashGrid", "Index");
                var page = (CashLedgerModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Index("1", null, null)).Model;

                var selected = page.FiltersList.Single(f => f.Selected);
                Assert.AreEqual(("Predefined EUR", true), (selected.ConfigurationName, selected.IsPredefined));
                Assert.AreEqual(("EUR", "EUR", "Transaction"), (page.QFModel.CurrencyId, page.QFModel.CPWCurrencyId, page.QFModel.GetDateTypeImpl().ToString()));
            }
        }
    }
}
