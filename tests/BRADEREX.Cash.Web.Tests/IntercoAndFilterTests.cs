/*
 * Integration tests that resolve area controllers from the IoC container, bind posted form values
 * into their cards, call their actions and then check what the repositories hold. Most tests use
 * three container scopes with functional-right checks turned off: one to seed data, one to run the
 * action, and one to read the result back. The helpers build on each other. NewProfile gives the
 * signed-in user's profile, AreaController resolves a controller that is signed in and given a
 * logger, PostedChart creates a chart through its card, and CreatedPayment adds a transaction
 * type, account pairs and a payment made along the chart's link. Actions that read the request get
 * a temporary HttpContext.Current, which is cleared right after the call.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A personal profile for the signed-in user of a request.</summary>
        private static long NewProfile()
        {
            // The code is suffixed with the current ticks, so each call saves a profile under its
            // own code.
            var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            // The setting's value is placed on the profile before Update, so the profile passed to
            // the repository already carries it.
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            // Callers use the Id of the entity that Update returns as the profileId for SignedIn.
            return IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
        }

        /// <summary>The controller of the area's installer (its name for the type's controller), signed in, its card's logger set.</summary>
        private static T AreaController<T>(Type controllerType, string name, long profileId, NameValueCollection form = null) where T : Controller
        {
            // The container key is built from the controller type and the area name of the module
            // holding WindsorIocInstaller. A controller outside that module's area would get a
            // name the container does not know.
            var component = MiroLin.Web.Extenders.TypeExtension.GetModuleControllerComponentName(controllerType, MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
            // The controller is resolved through the base controller interface and then cast. If
            // the component found is not a T, the cast throws InvalidCastException.
            var controller = SignedIn((T)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(component), name, profileId, form);
            // Logger is a non-public instance property, so reflection is used to set it. If the
            // property is renamed, GetProperty returns null and SetValue throws
            // NullReferenceException.
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            return controller;
        }

        /// <summary>A chart of two companies and one new link between them (its id the editor's, else new), posted through its card: its id, the companies' ids.</summary>
        private static (long chartId, int fromId, int toId) PostedChart(string tag, long profileId, string edgeId = null)
        {
            // The ids are assigned inside the first scope and are still needed after it ends, for
            // the form and the result.
            int fromId, toId;
            // The first scope only seeds the companies and the currency, so the Create action
            // below runs in a scope of its own.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The session's user is cleared while seeding, so these saves run without a
                // signed-in user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // EUR is saved only when Get finds none, so every test and run that needs it
                // shares one currency rather than saving its key twice.
                if (IocContainer.Get<IRepository<Currency, string>>().Get("EUR") == null)
                    Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                // With tag "0012345678" the codes are "C0012345678A" and "C0012345678B", unique
                // per tag.
                fromId = Save<Company, int>(new Company { Code = "C" + tag + "A", Description = "Payer" }).Id;
                toId = Save<Company, int>(new Company { Code = "C" + tag + "B", Description = "Payee" }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The form carries what the chart's editor posts. Id 0 and Ver 0 describe a new
                // chart, the two vertices are the companies, and one edge runs from the payer to
                // the payee. The edge id is the caller's if given, otherwise a fresh GUID string.
                var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.Code", "I" + tag }, { "Entity.Description", "Group" },
                    { "Entity.DefaultCcy_SSL_Id", "EUR" }, { "Entity.ChartModel.Vertices[0].Id", fromId.ToString() }, { "Entity.ChartModel.Vertices[1].Id", toId.ToString() },
                    { "Entity.ChartModel.Edges[0].Id", edgeId ?? Guid.NewGuid().ToString() }, { "Entity.ChartModel.Edges[0].From", fromId.ToString() }, { "Entity.ChartModel.Edges[0].To", toId.ToString() } };
                // The controller is given the form here, so Posted can bind the card from those
                // values.
                var controller = AreaController<IntercoChartController>(typeof(IntercoChartController), "IntercoChart", profileId, form);
                var card = Posted<Models.Intercompany.IntercoChartVM>(controller);

                // The session's user is cleared again right before the action, as every action
                // call in these tests does.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The bound card is passed straight to Create, as MVC would pass the bound action
                // argument.
                var result = controller.Create(card);

                // A redirect means the card was accepted. Otherwise the failure message joins each
                // ModelState key with its error message and exception message.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception?.Message))));
            }
            // Single throws unless exactly one chart has code "I"+tag, so every call needs a tag
            // of its own.
            using (IocContainer.BeginScope())
                return (IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>>().Queryable.Single(c => c.Code == "I" + tag).Id, fromId, toId);
        }

        /// <summary>A chart posted with two companies and one new link is stored with its link, whose pairs its card then answers.</summary>
        [TestMethod]
        public void IntercoChartCard_PostedWithOneNewLink_IsStoredWithIt_AndItsPairsAnswered()
        {
            // Substring(8) keeps the fastest-changing digits. For example, the 18-digit ticks
            // "638400000012345678" give "0012345678".
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
                profileId = NewProfile();
            // PostedChart does the seeding and the Create call, and returns the stored chart's id.
            var (chartId, fromId, toId) = PostedChart(tag, profileId);
            long linkId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Single also checks that the chart was stored with exactly one link.
                var link = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>>().Get(chartId).Links.Single();
                // Comparing the tuples checks the direction too: the link must run from the first
                // company to the second.
                Assert.AreEqual((fromId, toId), (link.From.Id, link.To.Id));
                linkId = link.Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // No form is given, since GetLinkPairs takes only the link id.
                var controller = AreaController<IntercoChartController>(typeof(IntercoChartController), "IntercoChart", profileId);

                var answered = controller.GetLinkPairs(linkId);

                // Only the result type is checked, not the pairs the view would show.
                Assert.IsInstanceOfType(answered, typeof(ViewResult));
            }
        }

        /// <summary>A chart posted with a new link of id 0 (a default id, new) is stored with it (its id was read as a stored link's: NullReferenceException).</summary>
        [TestMethod]
        public void IntercoChartCard_PostedWithANewLinkOfIdZero_IsStoredWithIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
                profileId = NewProfile();

            // Edge id "0" replaces the fresh GUID that PostedChart uses by default. The chart must
            // still be stored with one link whose ends are the two companies.
            var (chartId, fromId, toId) = PostedChart(tag, profileId, "0");

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var link = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>>().Get(chartId).Links.Single();
                Assert.AreEqual((fromId, toId), (link.From.Id, link.To.Id));
            }
        }

        /// <summary>A chart's edit card posted with another chart's code and a new description, refused (its code is unique), leaves the stored chart as it was.</summary>
        [TestMethod]
        public void IntercoChartCard_RefusedEdit_LeavesTheStoredChartAsItWas()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
                profileId = NewProfile();
            // The first chart takes code "I"+tag. Only the second chart, "I"+tag+"E", is edited,
            // and it is posted with the first one's code.
            PostedChart(tag, profileId);
            var (chartId, fromId, toId) = PostedChart(tag + "E", profileId);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The stored link's id is posted back, so the edit keeps the link and differs only
                // in code and description.
                var linkId = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>>().Get(chartId).Links.Single().Id;
                // "id" is the Edit action's route argument and Entity.Id is the card's entity, and
                // both name the second chart. Entity.Code is the first chart's code.
                var form = new NameValueCollection { { "id", chartId.ToString() }, { "Entity.Id", chartId.ToString() }, { "Entity.Code", "I" + tag }, { "Entity.Description", "CEO refused" },
                    { "Entity.DefaultCcy_SSL_Id", "EUR" }, { "Entity.ChartModel.Vertices[0].Id", fromId.ToString() }, { "Entity.ChartModel.Vertices[1].Id", toId.ToString() },
                    { "Entity.ChartModel.Edges[0].Id", linkId.ToString() }, { "Entity.ChartModel.Edges[0].From", fromId.ToString() }, { "Entity.ChartModel.Edges[0].To", toId.ToString() } };
                var controller = AreaController<IntercoChartController>(typeof(IntercoChartController), "IntercoChart", profileId, form);
                var card = Posted<Models.Intercompany.IntercoChartVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // RunClassConstructor runs a static constructor at most once per AppDomain, so
                // repeating the call in each test does no harm.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                // The request has an empty file name and an empty query string. The response
                // writes to TextWriter.Null, so anything the action writes is discarded.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/IntercoChart/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request

                // The return value is not checked here. The refusal is judged by ModelState and by
                // the stored chart.
                controller.Edit(chartId, card);
                // The context is cleared so later code on this thread does not see this test's
                // request.
                System.Web.HttpContext.Current = null;

                // The errors of every ModelState key are joined, so the message is found whichever
                // key it was added under.
                StringAssert.Contains(string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => e.ErrorMessage))), "Suchalreadyexists");
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var chart = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>>().Get(chartId);
                // The stored chart must keep its own code "I"+tag+"E" and its original description
                // "Group".
                Assert.AreEqual(("I" + tag + "E", "Group"), (chart.Code, chart.Description));
            }
        }

        /// <summary>A chart of three companies and two links, its edit card posted whole without one company and its link (the chart's editor posts every
        /// company and link): stored without them, the link's row gone too (the binder kept a list's stored rows not posted; the card saved through the plain repository).</summary>
        [TestMethod]
        public void IntercoChartCard_PostedWithoutACompany_DropsIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, chartId, linkId, droppedId;
            Company[] cmps;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The seeding saves run without a signed-in user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = NewProfile();
                // The three companies get codes ending in A, B and C.
                cmps = new[] { "A", "B", "C" }.Select(c => Save<Company, int>(new Company { Code = "C" + tag + c, Description = "Company" })).ToArray();
                // The `??` saves EUR only when Get returns null, so a currency left by an earlier
                // test is reused.
                var chart = new BRADEREX.Cash.BL.Intercompany.IntercoChart { Code = "I" + tag, Description = "Group",
                    DefaultCcy = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 }) };
                foreach (var c in cmps)
                    chart.Companies.Add(new BRADEREX.Cash.BL.Intercompany.IntercoChartCmp { Cmp = c });
                // The two links are A to B, which is kept, and B to C, which is dropped by the
                // edit.
                chart.Links.Add(new BRADEREX.Cash.BL.Intercompany.IntercoChartLink { From = cmps[0], To = cmps[1] });
                chart.Links.Add(new BRADEREX.Cash.BL.Intercompany.IntercoChartLink { From = cmps[1], To = cmps[2] });
                // The link ids are read after Save, from the same link objects added above.
                chartId = Save<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>(chart).Id;
                // The links are told apart by their To company, compared with == against the
                // companies saved above.
                linkId = chart.Links.Single(l => l.To == cmps[1]).Id;
                droppedId = chart.Links.Single(l => l.To == cmps[2]).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Only companies A and B and the link from A to B are posted. Company C and the
                // link from B to C are absent from the form.
                var form = new NameValueCollection { { "id", chartId.ToString() }, { "Entity.Id", chartId.ToString() }, { "Entity.Code", "I" + tag }, { "Entity.Description", "Group" },
                    { "Entity.DefaultCcy_SSL_Id", "EUR" }, { "Entity.ChartModel.Vertices[0].Id", cmps[0].Id.ToString() }, { "Entity.ChartModel.Vertices[1].Id", cmps[1].Id.ToString() },
                    { "Entity.ChartModel.Edges[0].Id", linkId.ToString() }, { "Entity.ChartModel.Edges[0].From", cmps[0].Id.ToString() }, { "Entity.ChartModel.Edges[0].To", cmps[1].Id.ToString() } };
                var controller = AreaController<IntercoChartController>(typeof(IntercoChartController), "IntercoChart", profileId, form);
                var card = Posted<Models.Intercompany.IntercoChartVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/IntercoChart/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                // The edit must be accepted for the dropped rows to be checked below.
                var result = controller.Edit(chartId, card);
                System.Web.HttpContext.Current = null;
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var chart = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>>().Get(chartId);
                // AreEquivalent ignores order: the chart must hold exactly companies A and B.
                CollectionAssert.AreEquivalent(new[] { cmps[0].Id, cmps[1].Id }, chart.Companies.Select(c => c.Cmp.Id).ToArray());
                // The remaining link must be the stored A-to-B link, kept under its old id rather
                // than replaced.
                Assert.AreEqual(linkId, chart.Links.Single().Id);
                // The link repository is queried by id, so a row that is only detached from the
                // chart but still stored fails the test.
                Assert.IsFalse(IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChartLink, long>>().Queryable.Any(l => l.Id == droppedId)); // the dropped link's row too
            }
        }

        /// <summary>A predefined reconciliation parameter's edit card posted with a new name, refused (a predefined parameter's actions are not allowed), leaves the stored parameter as it was.</summary>
        [TestMethod]
        public void RcnPrmCard_RefusedEdit_LeavesTheStoredParameterAsItWas()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, prmId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                profileId = NewProfile();
                // The parameter is saved as predefined, which is what its card refuses to edit.
                prmId = Save<BRADEREX.Cash.BL.Setup.AutoRec.CashRcnPrm, long>(new BRADEREX.Cash.BL.Setup.AutoRec.CashRcnPrm { Code = "P" + tag, Name = "Given", PrmType = "System.String", IsPredefined = true }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Only the name is posted besides the ids.
                var form = new NameValueCollection { { "id", prmId.ToString() }, { "Entity.Id", prmId.ToString() }, { "Entity.Name", "CEO refused" } };
                var controller = AreaController<CashRcnPrmController>(typeof(CashRcnPrmController), "CashRcnPrm", profileId, form);
                // This card binds the entity type itself, not a view model.
                var card = Posted<BRADEREX.Cash.BL.Setup.AutoRec.CashRcnPrm>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashRcnPrm/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request

                // Only the stored parameter is checked afterwards, not the action's result or
                // ModelState.
                controller.Edit(prmId, card);
                System.Web.HttpContext.Current = null;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual("Given", IocContainer.Get<IRepository<BRADEREX.Cash.BL.Setup.AutoRec.CashRcnPrm, long>>().Get(prmId).Name);
        }

        /// <summary>An intercompany payment made by CreateNewPayment along a chart's link, as its chart's action posts it: stored with its two flows
        /// (its id, the signed-in user's profile, its type's id, its companies' ids and their accounts' by their company).</summary>
        private static (long paymentId, long profileId, int typeId, int fromId, int toId, System.Collections.Generic.Dictionary<int, long> accounts) CreatedPayment(string tag)
        {
            long profileId;
            int typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = NewProfile();
                // Each flow code gets its own subcategory, with the given direction, and its own
                // category. With c "D" and tag "0012345678" the codes are "D0012345678",
                // "SD0012345678" and "KD0012345678".
                FlowCode Code(string c, TrxDirection direction) => Save<FlowCode, int>(new FlowCode { Code = c + tag, Description = "Flow", FlowSubcategory = Save<FlowSubcategory, int>(
                    new FlowSubcategory { Code = "S" + c + tag, Description = "Flows", Direction = direction, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + c + tag, Description = "Flows" }) }) });
                // The transaction type is in the Intercompany category, with a debit flow and a
                // credit flow. Its code "T"+tag is later used to find the payment.
                typeId = Save<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>(new BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType { Code = "T" + tag, Description = "Interco",
                    Category = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionCategory.Intercompany, DbFlow = Code("D", TrxDirection.Debit), CrFlow = Code("C", TrxDirection.Credit) }).Id;
            }
            // The chart is posted with the same tag, so its companies are the payment's companies.
            var (chartId, fromId, toId) = PostedChart(tag, profileId);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The link's accounts pairs in euros, as the chart's action "generate accounts pairs" makes them.
                var linkId = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoChart, long>>().Get(chartId).Links.Single().Id;
                // No form is given, since GenerateLinkPairs takes its edges and currency as
                // arguments.
                var chartController = AreaController<IntercoChartController>(typeof(IntercoChartController), "IntercoChart", profileId);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The one edge passed carries the stored link's id and both company ids as
                // strings. The cast throws InvalidCastException if the action returns anything
                // other than a ContentResult.
                var pairs = ((ContentResult)chartController.GenerateLinkPairs(
                    new System.Collections.Generic.List<Models.Intercompany.ChartEdge> { new Models.Intercompany.ChartEdge { Id = linkId.ToString(), From = fromId.ToString(), To = toId.ToString() } }, "EUR")).Content;
                // The answer must contain "succeed" before the payment can draw on the pairs.
                StringAssert.Contains(pairs, "succeed");
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = AreaController<IntercoPaymentController>(typeof(IntercoPaymentController), "IntercoPayment", profileId);
                IocContainer.Get<IUserSession>().CurrentUser = null;

                // The route is the company ids joined by ";". The payment is for 10 in EUR under
                // the type with code "T"+tag.
                var answer = ((ContentResult)controller.CreateNewPayment(fromId + ";" + toId, "T" + tag, "EUR", 10m, null)).Content;

                StringAssert.Contains(answer, "succeed");
                // Single finds the payment by its type's code, so each tag may have only one
                // payment made here.
                var payment = IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoPayment, long>>().Queryable.Single(p => p.GeneralInfo.Type.Code == "T" + tag);
                // The owners of the flows' accounts must be exactly the two companies, in either
                // order.
                CollectionAssert.AreEquivalent(new[] { fromId, toId }, payment.CashFlows.Select(f => f.Account.Master.AccOwner.Id).ToArray());
                // ToDictionary throws ArgumentException if two flows share an owner. The assertion
                // above rules that out.
                return (payment.Id, profileId, typeId, fromId, toId, payment.CashFlows.ToDictionary(f => f.Account.Master.AccOwner.Id, f => f.Account.Id));
            }
        }

        /// <summary>A payment made by CreateNewPayment (stored with its two flows), then one from the payment's card, which draws and posts its
        /// transaction currency: stored with it. The card draws its chart with the chart's editor, as the chart's own card does.</summary>
        [TestMethod]
        public void IntercoPayment_CreateNewPayment_IsStoredWithItsFlows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // The payment's own id is not needed here, only its parties and accounts.
            var (_, profileId, typeId, fromId, toId, accounts) = CreatedPayment(tag);
            // The session storage is registered on the container itself, not within a scope.
            // IsDefault makes it the component used for that interface.
            Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>() // the card reads the user's session
                .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("IntercoPaymentCard").IsDefault());
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // A payment on those accounts from the payment's card: drawn with its transaction currency, posted as drawn, it reaches its validation with what it reads.
                var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.XEyeState", "None" }, { "Entity.GeneralInfo.Type_SSL_Id", typeId.ToString() },
                    { "Entity.Participants.From_SSL_Id", fromId.ToString() }, { "Entity.Participants.To_SSL_Id", toId.ToString() }, { "Entity.Participants.AcFrom_SSL_Id", accounts[fromId].ToString() },
                    { "Entity.Participants.AcTo_SSL_Id", accounts[toId].ToString() }, { "Entity.Properties.TrnAmount", "20" }, { "Entity.Properties.TrnCcy_SSL_Id", "EUR" }, { "Entity.Properties.TrnDate", "5/2/2024" },
                    { "Entity.Properties.CntrvAmount", "20" }, { "Entity.Properties.Route", fromId + ";" + toId }, { "Entity.SyncCashFlows", "True" }, { "Entity.IsDetailsDirty", "False" } };
                // Posted binds the card from this form.
                var controller = AreaController<IntercoPaymentController>(typeof(IntercoPaymentController), "IntercoPayment", profileId, form);
                var card = Posted<Models.Intercompany.IntercoPaymentVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/IntercoPayment/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                // The route table is filled from the site's RouteConfig, so the UrlHelper can
                // build the links the drawn card holds.
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                // Clearing the engines leaves only the two added here to find views. Setting
                // ViewLocationCache to Null stops view locations from being cached between
                // lookups.
                ViewEngines.Engines.Clear(); // the site's views, the area's cards among them, the editor templates precompiled
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                // Folders is checked before each Add, so running the test again does not add a
                // folder twice.
                if (!ALRIMEX.Web.Tests.SiteViews.Folders.Contains("BRADEREX.Cash.Web/Views/Cash/Shared"))
                    ALRIMEX.Web.Tests.SiteViews.Folders.Add("BRADEREX.Cash.Web/Views/Cash/Shared");
                if (!ALRIMEX.Web.Tests.SiteViews.Folders.Contains("BRADEREX.Cash.Web/src/BRADEREX.Cash.Web/Views/Cash/Shared"))
                    ALRIMEX.Web.Tests.SiteViews.Folders.Add("BRADEREX.Cash.Web/src/BRADEREX.Cash.Web/Views/Cash/Shared"); // the chart's editor
                // The response output goes to a StringWriter, so the HTML the card draws can be
                // searched.
                var drawnCard = new System.IO.StringWriter();
                controller.HttpContext.Response.Output = drawnCard;
                // The parameterless Create's result is executed against the controller's context,
                // which renders the card into drawnCard.
                controller.Create().ExecuteResult(controller.ControllerContext);
                // The drawn card must hold the transaction currency field that the form above
                // posts.
                StringAssert.Contains(drawnCard.ToString(), "name=\"Entity.Properties.TrnCcy_SSL_Id\"");
                StringAssert.Contains(drawnCard.ToString(), "name=\"Entity.ChartModel.Vertices["); // its chart drawn by the chart's editor (data type IntercoChart), not as plain fields

                // The card bound before the drawing is posted, with the same context still set.
                var result = controller.Create(card);
                System.Web.HttpContext.Current = null;

                // This action answers a RedirectResult on success, not a RedirectToRouteResult as
                // the chart's card does.
                Assert.IsInstanceOfType(result, typeof(RedirectResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
                // Amount 20 singles out this payment from the one CreateNewPayment made. Its
                // transaction currency must be the posted EUR.
                Assert.AreEqual("EUR", IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoPayment, long>>().Queryable.Single(p => p.GeneralInfo.Type.Code == "T" + tag && p.Properties.TrnAmount == 20m).Properties.TrnCcy.Id);

                // Along a route through a company the chart does not link (no pair of accounts): refused with its business rule's message (it drew none).
                form["Entity.Properties.Route"] = fromId + ";" + Save<Company, int>(new Company { Code = "C" + tag + "C", Description = "Unlinked" }).Id + ";" + toId;
                // A new context is needed because the previous one was cleared after the first
                // Create.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/IntercoPayment/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                // A new controller is resolved with the changed form, so the new route is bound
                // into a fresh card and ModelState starts empty.
                controller = AreaController<IntercoPaymentController>(typeof(IntercoPaymentController), "IntercoPayment", profileId, form);
                card = Posted<Models.Intercompany.IntercoPaymentVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The result is not checked here. Only ModelState's messages are.
                controller.Create(card);
                System.Web.HttpContext.Current = null;
                // The errors of every key are joined and must contain that text.
                StringAssert.Contains(string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => e.ErrorMessage))), "Pair of intercompany accounts");
            }
        }

        /// <summary>A payment's edit card posted with a new description, refused (its flows are Actual: read-only), leaves the stored payment as it was.</summary>
        [TestMethod]
        public void IntercoPayment_RefusedEdit_LeavesTheStoredPaymentAsItWas()
        {
            // The tag is taken from the ticks here, the same way the other tests take theirs.
            var (paymentId, profileId, _, _, _, _) = CreatedPayment(DateTime.Now.Ticks.ToString().Substring(8));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Only the description and the date are posted besides the ids.
                var form = new NameValueCollection { { "id", paymentId.ToString() }, { "Entity.Id", paymentId.ToString() }, { "Entity.GeneralInfo.Description", "CEO refused" },
                    { "Entity.Properties.TrnDate", DateTime.Today.ToString("M/d/yyyy") } }; // its date as the card draws it (the stored one holds its time)
                var controller = AreaController<IntercoPaymentController>(typeof(IntercoPaymentController), "IntercoPayment", profileId, form);
                var card = Posted<Models.Intercompany.IntercoPaymentVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/IntercoPayment/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request

                // The result is ignored. The refusal is read from ModelState below.
                controller.Edit(paymentId, card);
                System.Web.HttpContext.Current = null;

                // The joined messages must contain that key text.
                StringAssert.Contains(string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => e.ErrorMessage))), "ValidationErrUpdateReconciledSt");
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreNotEqual("CEO refused", IocContainer.Get<IRepository<BRADEREX.Cash.BL.Intercompany.IntercoPayment, long>>().Get(paymentId).GeneralInfo.Description);
        }

        /// <summary>The automatic balancing's items filtered by a company, the filter bound from the posted form as the site binds it.</summary>
        [TestMethod]
        public void AutomaticBalancingItems_FilteredByACompany_AnswersItsAccount()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            int companyId, typeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // Only the first and fifth of the five values PaymentParties returns are used: the
                // company and the transaction type.
                var (company, _, _, _, type) = PaymentParties(tag);
                (companyId, typeId, profileId) = (company.Id, type.Id, NewProfile());
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The keys carry the "filterModel" prefix that the binding context below uses. The
                // date formulas are posted as plain strings, exactly as the site posts them.
                var form = new NameValueCollection { { "filterModel.Companies", companyId.ToString() }, { "filterModel.Currency_SSL_Id", "EUR" }, { "filterModel.TransactionType_SSL_Id", typeId.ToString() },
                    { "filterModel.FromDateFormula", "SD:Addition;Day;First;DaysInterval;0;Days;" }, { "filterModel.ToDateFormula", "SD:Addition;Day;First;DaysInterval;6;Days;" }, { "filterModel.DateType", "Value" } };
                var controller = AreaController<AutomaticBalancingController>(typeof(AutomaticBalancingController), "AutomaticBalancing", profileId, form);
                // The binding context is built by hand. It uses the filter type's metadata, the
                // "filterModel" prefix, the controller's ModelState so binding errors appear in
                // the assertion, and a FormValueProvider over the controller's request form.
                var binding = new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(AutomaticBalancingFilter)), ModelName = "filterModel",
                    ModelState = controller.ModelState, ValueProvider = new FormValueProvider(controller.ControllerContext) };
                // GetBinder returns the binder registered for the filter type, or the default
                // binder if there is none. This is the same lookup MVC performs for an action
                // argument.
                var filter = (AutomaticBalancingFilter)ModelBinders.Binders.GetBinder(typeof(AutomaticBalancingFilter)).BindModel(controller.ControllerContext, binding);

                // An empty DataSourceRequest asks for the items with no paging or sorting.
                var result = controller.Items(new DataSourceRequest(), filter);

                // Binding and validation must leave ModelState without errors. The message lists
                // each key with its error and exception.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
                // The serialized answer must contain "A"+tag, the code expected for the filtered
                // company's account.
                StringAssert.Contains(Newtonsoft.Json.JsonConvert.SerializeObject(result.Data), "A" + tag);
            }
        }

        /// <summary>Two filters posted at once, each with its own currency, bound on two threads through the site's one binder: each gets its
        /// own currency (the binder kept the bind in progress in its fields, shared by all requests: a bind skipped the other's posted currency; beside
        /// the other's suffixed pass, a bind took its lookup without its metadata: KeyNotFoundException).</summary>
        [TestMethod]
        public void AutomaticBalancingFilters_BoundAtOnceByTheSiteBinder_EachGetsItsPostedCurrency()
        {
            // The ticks are in hexadecimal. Their last two characters make the codes: for example,
            // ticks ending in "3F" give "V3F" and "W3F".
            var tag = DateTime.Now.Ticks.ToString("X");
            var codes = new[] { "V" + tag.Substring(tag.Length - 2), "W" + tag.Substring(tag.Length - 2) };
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                foreach (var code in codes)
                    Save<Currency, string>(new Currency { Id = code, Description = "At once " + code, DecimalsNumber = 2 });
                profileId = NewProfile();
            }
            // The barrier holds two participants, one per thread, so each round both binds start
            // together.
            var barrier = new System.Threading.Barrier(2);
            // ConcurrentBag takes additions from both threads without locking.
            var wrong = new System.Collections.Concurrent.ConcurrentBag<string>();
            // Each thread has its own scope and binds only its own code.
            var threads = codes.Select(code => new System.Threading.Thread(() =>
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    for (var i = 0; i < 300; i++)
                    {
                        // A fresh controller and form are used in each round. The form posts only
                        // the filter's id and this thread's currency.
                        var controller = AreaController<AutomaticBalancingController>(typeof(AutomaticBalancingController), "AutomaticBalancing", profileId, new NameValueCollection { { "filterModel.Id", "0" }, { "filterModel.Currency_SSL_Id", code } });
                        var binding = new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(AutomaticBalancingFilter)), ModelName = "filterModel",
                            ModelState = controller.ModelState, ValueProvider = new FormValueProvider(controller.ControllerContext) };
                        // The barrier is placed after the controller is built and before the bind,
                        // so the two BindModel calls overlap. The try covers only the bind, so
                        // both threads must reach the barrier in every one of the 300 rounds.
                        barrier.SignalAndWait();
                        try
                        {
                            // Currency?.Id is null when no currency was bound. That case is
                            // recorded as "none".
                            var currency = ((AutomaticBalancingFilter)ModelBinders.Binders.GetBinder(typeof(AutomaticBalancingFilter)).BindModel(controller.ControllerContext, binding)).Currency?.Id;
                            if (currency != code)
                                wrong.Add(code + " bound as " + (currency ?? "none"));
                        }
                        catch (Exception e)
                        {
                            // GetBaseException records the innermost exception's message, not that
                            // of a wrapper.
                            wrong.Add(code + ": " + e.GetBaseException().Message);
                        }
                    }
            })).ToList();
            // All threads are started before any is joined, so they run side by side.
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());

            // Distinct collapses repeated messages from the 300 rounds in the failure text.
            Assert.AreEqual(0, wrong.Count, string.Join("; ", wrong.Distinct()));
        }

        /// <summary>The automatic balancing's items refuse a filter of an account without its currency with the validator's message (validating
        /// with a null tag, the validator stand-in ran no untagged rule: the items answered balances, or 500; the accounts' currency rule
        /// then read the missing currency: 500).</summary>
        [TestMethod]
        public void AutomaticBalancingItems_FilterWithoutCurrency_AnswersTheValidatorsMessage()
        {
            long profileId;
            Account2Cash account;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The seeding runs without a signed-in user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                (account, profileId) = (CashAccount(DateTime.Now.Ticks.ToString().Substring(8)), NewProfile());
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // No form is given, because the filter is built in code, not bound.
                var controller = AreaController<AutomaticBalancingController>(typeof(AutomaticBalancingController), "AutomaticBalancing", profileId);

                // The filter names one account and a date type but no currency. It goes straight
                // to Items, without the binder.
                controller.Items(new DataSourceRequest(), new AutomaticBalancingFilter { DateType = BRADEREX.Cash.BL.Data.CPW.CashDateType.Value, Accounts = { account } });

                // The refusal must set the response status to 400.
                Assert.AreEqual(400, controller.Response.StatusCode);
                // The error must be recorded under the bound name "filterModel.Currency", so the
                // card can show it against its currency field.
                Assert.IsTrue(controller.ModelState.ContainsKey("filterModel.Currency"));
            }
        }
    }
}
