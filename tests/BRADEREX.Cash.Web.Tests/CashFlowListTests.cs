/*
 * Tests cash list pages through controllers that the site's NextControllerFactory makes for a fake
 * request, signed in on a freshly stored profile. They check the cash flow list's related-list
 * links and its intercompany chart model, and its Excel export of a flow's amount. They also check
 * which payment-transfer columns survive the rights filter for a user with and without the read
 * right, and that the cash grid opens on its predefined EUR filter. Init shares CashGridTests'
 * set-up and registers an in-memory session store. Each test works in its own container scope,
 * with codes built from a per-run tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Core.ControllerFactory;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Tests;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Cash.Web.Tests
{
    /// <summary>The cash flows' list page and the cash grid's predefined filter, through the controllers the site's factory makes.</summary>
    [TestClass]
    public partial class CashFlowListTests
    {
        /// <summary>
        /// Runs once before this class's tests, and registers the session store whether or not
        /// CashGridTests.Init ran here.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            if (IocContainer.Instance == null) // once per run, whichever class starts first
                CashGridTests.Init(context);
            // A session store outside a web session (the predefined filters' dates read the user's time shift from it).
            Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).IsDefault());
        }

        private static Controller CreateController(string controller, string action, System.Collections.Specialized.NameValueCollection form = null)
        {
            // The full ticks go into the code, so each call stores a profile of its own.
            var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            // The setting is put on the profile before it is stored, so it is stored with it.
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            IocContainer.Get<IRepository<UserProfile, long>>().Update(profile);
            var user = new User { Code = "cash", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;
            var http = new TestHttpContext(new Uri("http://localhost/Cash/" + controller + "/" + action), form);
            var route = new RouteData();
            route.DataTokens["area"] = "Cash";
            route.Values["controller"] = controller;
            route.Values["action"] = action;
            var request = new RequestContext(http, route);
            // The request carries the same RequestContext, so code reading routes from the request
            // sees the area, controller and action set above.
            http.Request.RequestContext = request;
            var ctrl = (Controller)new NextControllerFactory().CreateController(request, controller);
            // A context built on this request, so the controller's RouteData, Request and
            // HttpContext all refer to it.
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
                // EUR is read, or stored with two decimals when missing, so the test also runs on
                // a database without it.
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var from = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag + "A", Description = "Payer" });
                var to = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag + "B", Description = "Payee" });
                // Each company's intercompany account with the other, the link's pair.
                Account2Cash Account(Company owner, Company related)
                {
                    // Each call stores an intercompany account owned by owner and related to
                    // related, in EUR. It is saved as its AccountBaseCompany with the Account2Cash
                    // as extender, and the extender is returned for the pair.
                    var acc2Cash = new Account2Cash { Master = new IntercoAccount { Code = "A" + tag + owner.Code, Description = "Interco", AccOwner = owner, RelatedCmp = related, Currency = eur } };
                    IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (AccountBaseCompany)acc2Cash.Master }.AddExtender(acc2Cash));
                    return acc2Cash;
                }
                var link = new IntercoChartLink { From = from, To = to };
                // One default EUR pair: the payer's account with the payee, and the payee's
                // account with the payer.
                link.Pairs.Add(new IntercoChartLinkPair { Ccy = eur, From = Account(from, to), To = Account(to, from), IsDefault = true });
                var chart = new IntercoChart { Code = "I" + tag, Description = "Group chart", DefaultCcy = eur };
                // The link is stored before the chart takes it.
                chart.Links.Add(IocContainer.Get<IRepository<IntercoChartLink, long>>().Update(link));
                chart.Companies.Add(new IntercoChartCmp { Cmp = from, Description = "Payer" });
                chart.Companies.Add(new IntercoChartCmp { Cmp = to, Description = "Payee" });
                // The chart's id, to compare with the one the chart model names.
                var chartId = IocContainer.Get<IRepository<IntercoChart, long>>().Update(chart).Id;

                var controller = (Controllers.CashFlowController)CreateController("CashFlow", "Index");
                // The links the list page's task model takes. Every action allowed, as in CashGridTests, but each linked list has
                // its (empty) policies: outside a request no instance of it can be made to look through its extensions'.
                FluentSecurity.SecurityConfigurator.Configure(c =>
                {
                    // Controllers with no entry in this configuration do not fail the
                    // configuration check.
                    c.Advanced.IgnoreMissingConfiguration();
                    c.For<Controllers.BankTransactionController>(); c.For<Controllers.CashRcnProcessParamsController>();
                    c.For<Controllers.ManualRcn.ManualRcnController>(); c.For<Controllers.Account2CashController>();
                });
                // GetRelatedLinks is not public, so it is reached by reflection. The order it
                // returns matters, as AreEqual below compares in order.
                var links = (IEnumerable<LedgerRelatedLink>)typeof(Controllers.CashFlowController).GetMethod("GetRelatedLinks", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, null);
                // GetChartModel for the two companies returns JSON text holding chartId and
                // chartModel.Vertices.
                var json = JObject.Parse(((ContentResult)controller.GetChartModel(from.Id, to.Id)).Content);

                CollectionAssert.AreEqual(new[] { "/cash/banktransaction/Index/", "/cash/cashrcnprocessparams/Index/", "/cash/manualrcn/Index/", "/cash/account2cash/Index/" },
                    links.Select(l => l.Url).ToArray());
                Assert.AreEqual(chartId.ToString(), (string)json["chartId"]);
                // The vertices are compared in any order by name, and must be the two companies'
                // codes.
                CollectionAssert.AreEquivalent(new[] { "C" + tag + "A", "C" + tag + "B" }, json["chartModel"]["Vertices"].Select(v => (string)v["Name"]).ToArray());
            }
        }

        /// <summary>The list's print to Excel writes a flow's formatted amount (a calculated column) as its Excel action gives it: the amount, not its page template.</summary>
        [TestMethod]
        public void CashFlowList_PrintToExcel_WritesTheFlowsAmount()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                // An account of a new company at a new bank branch, in EUR, stored as its
                // AccountBaseCompany with the Account2Cash extender the flow refers to.
                var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag, Description = "Company" }), Currency = eur,
                    Branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank" }) }) } };
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                // A flow code with a new subcategory of undefined direction under a new category.
                var flowCode = IocContainer.Get<IRepository<FlowCode, int>>().Update(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = IocContainer.Get<IRepository<FlowSubcategory, int>>().Update(new FlowSubcategory { Code = "S" + tag,
                    Description = "Receipts", Direction = TrxDirection.Undefined, FlowCategory = IocContainer.Get<IRepository<FlowCategory, int>>().Update(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) });
                // One credit flow of 1234.5 EUR dated today, the value the export must write.
                IocContainer.Get<IRepository<CashFlow, long>>().Update(new CashFlow { Account = acc2Cash, FlowCode = flowCode, IsDebit = false, Amount = 1234.5m, TrnAmount = 1234.5m, TrnCurrency = eur,
                    TrnDate = DateTime.Today, ValueDate = DateTime.Today, Description = "Receipt " + tag });
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the flows' grid reads the direction symbols from it
                    IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                // The first page of ten, filtered on the flow's description, so the export holds
                // only this run's flow.
                var request = new DataSourceRequest { Page = 1, PageSize = 10 };
                request.Filters.Add(new FilterDescriptor(new EntityViewColumnParameter(PropertyPathInfo.New<CashFlow>(c => c.Description)).GetColumnName(), Kendo.Mvc.FilterOperator.IsEqualTo, "Receipt " + tag));

                var controller = CreateController("CashFlow", "GetGridExcel");
                // the request's logger, as the controller's BeginExecute sets it
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // GetGridExcel is overloaded. The first public overload with five parameters is
                // invoked with the request, an empty filter model, two nulls and default Excel
                // settings.
                var excel = (FileContentResult)controller.GetType().GetMethods().First(m => m.Name == "GetGridExcel" && m.GetParameters().Length == 5)
                    .Invoke(controller, new object[] { request, new GridFilterModel(), null, null, new ExcelSettings() });

                // An .xlsx file is a zip of XML parts. Every entry is read as text and joined, and
                // the sheet must hold the cell value <v>1234.5</v>: the bare number, not text
                // drawn from the page's template.
                using (var zip = new ZipArchive(new MemoryStream(excel.FileContents)))
                    StringAssert.Contains(string.Concat(zip.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd())), "<v>1234.5</v>");
            }
        }

        /// <summary>A payment transfers' list keeps to a user without its read right none of the transfer's columns (those of its components,
        /// GeneralInfo, were kept: no rights of their own), to one with it the transfer's own, without the debit account's code: an
        /// AccountBaseCompany is read with its subclasses' rights (Account's, IntercoAccount's), it was kept.</summary>
        [TestMethod]
        public void PaymentTransferList_KeepsTheColumnsOfTheEntitiesTheUserMayRead()
        {
            // Two cases. With no rights no column is kept; with PaymentTransferRights' ReadRight
            // only GeneralInfo.TrnNumber is kept. Each case runs in its own scope.
            foreach (var (rights, kept) in new[] { (new FunctionalRight[0], new string[0]),
                (new[] { FunctionalRightsContainer.FunctionalRightByType<BL.Data.Payment.PaymentTransferRights>(typeof(MiroLin.Tech.BL.Security.Rights.ReadRight)) }, new[] { "GeneralInfo.TrnNumber" }) })
                using (IocContainer.BeginScope())
                {
                    // The rights reach the user through one role holding one policy. No right
                    // check is disabled here, so the rights apply.
                    var role = new UserRole { Code = "PT" };
                    role.SecurityPolicies.Add(new SecurityPolicy { Code = "PT_R", FunctionalRights = rights.ToHashSet() });
                    var user = new User { Code = "reader" };
                    user.UserRoles.Add(role);
                    IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = user };
                    var view = new EntityViewParameters();
                    // Two columns: one on the transfer itself, and one reaching the debit
                    // account's code through Participants.AccToDb.Master.
                    view.AddColumn<BL.Data.Payment.PaymentTransfer, long>(t => t.GeneralInfo.TrnNumber);
                    view.AddColumn<BL.Data.Payment.PaymentTransfer, long>(t => t.Participants.AccToDb.Master.Code);

                    // Drops the columns whose entities the signed-in user may not read.
                    view.RemoveColsWithoutFunctionalRights();
                    // Cleared before the assertion, so a failing case leaves no user behind.
                    IocContainer.Get<IUserSession>().CurrentUser = null;

                    // Compared in order, by each remaining column's path from the transfer.
                    CollectionAssert.AreEqual(kept, view.Columns.Select(c => c.GetPropertyPathInfo().PropertyPathFromRoot).ToArray());
                }
        }

        [TestMethod]
        public void CashGrid_ListsAndAppliesThePredefinedEuroFilter()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Index("1", null, null) returns the site's view result, whose model is read as
                // the ledger page.
                var controller = (Controllers.CashGridController)CreateController("CashGrid", "Index");
                var page = (CashLedgerModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Index("1", null, null)).Model;

                // Single fails unless exactly one filter is marked selected.
                var selected = page.FiltersList.Single(f => f.Selected);
                // The selected filter must be the predefined one named "Predefined EUR".
                Assert.AreEqual(("Predefined EUR", true), (selected.ConfigurationName, selected.IsPredefined));
                // Its quick filter must set EUR for both currencies and use the transaction date
                // type.
                Assert.AreEqual(("EUR", "EUR", "Transaction"), (page.QFModel.CurrencyId, page.QFModel.CPWCurrencyId, page.QFModel.GetDateTypeImpl().ToString()));
            }
        }
    }
}
