/*
 * Tests the correspondence table's card: one test edits a stored table, the other creates a table
 * with a new row. Each test runs in separate container scopes. The first scope stores the setup
 * data with the functional-right check disabled. The second builds a signed-in controller from
 * posted form values, binds the card and calls Edit or Create, expecting a redirect. The last
 * scope reads the table back; the edit test also draws the edit page into a string and searches
 * it.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A correspondence table posted unchanged on its edit card with its stored row: stored (the rows its card bound, the evicted stored ones,
        /// were put in the reloaded table's set: "a different object with the same identifier value").</summary>
        [TestMethod]
        public void Btc2FlowCorrespondenceCard_EditPostedWithItsStoredRow_StoresItAndKeepsItsRow()
        {
            // The tail of the current tick count makes the codes of each run distinct, so repeated
            // runs do not collide on stored codes.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long id, rowId, profileId;
            int ver;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The current user is cleared before saving, so the stored rows name no user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The row maps one statement type on its left to one flow code on its right; the
                // flow code needs its subcategory and category stored first.
                var row = new Btc2FlowCorrespondenceRow { CorrespondenceType = CorrespondenceType.Reconciliation };
                row.LeftMap.Add(Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined }));
                row.RightMap.Add(Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts",
                    Direction = TrxDirection.Undefined, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) }));
                var table = new Btc2FlowCorrespondence { Code = "BF" + tag, Description = "Table" };
                // The row's owner is set and the row is added to the table's set, so both ends of
                // the link are set before the table is saved.
                row.Owner = table;
                table.Correspondences.Add(row);
                (id, ver) = (Save<Btc2FlowCorrespondence, long>(table).Id, table.Ver);
                // The row's id is read from the saved table, so the form can post the stored row
                // back by its id.
                rowId = table.Correspondences.Single().Id;
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                // The public URL is set on the profile before it is stored.
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The form posts the stored Id and Ver with a changed description. The row is
                // given only by its id, under Correspondences1, so the stored row is all the card
                // binds for it.
                var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", id.ToString() }, { "Entity.Ver", ver.ToString() }, { "Entity.Code", "BF" + tag }, { "Entity.Description", "Edited" },
                    { "Entity.Correspondences1[0].Id", rowId.ToString() } };
                // The controller is resolved from the container by the component name derived from
                // the entity type and the module area, so it is built as the site builds it.
                var name = typeof(Btc2FlowCorrespondence).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((Btc2FlowCorrespondenceController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "Btc2FlowCorrespondence", profileId, form);
                // Logger is a non-public instance property of the base controller, so it is set by
                // reflection.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var card = Posted<Models.Btc2FlowCorrespondenceVM>(controller);
                // The user is cleared after binding and before saving, so the save stores no test
                // user.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                // HttpContext.Current holds a request to the card's Edit address only while Edit
                // runs; it is reset to null right after, so later code does not see it.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/Btc2FlowCorrespondence/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var result = controller.Edit(id, card);
                System.Web.HttpContext.Current = null;
                // The assert message joins every model-state error with its exception, so a failed
                // save shows why.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Evicting the session's first-level cache makes the next Get read the table from
                // the database rather than return the cached object.
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var stored = IocContainer.Get<IRepository<Btc2FlowCorrespondence, long>>().Get(id);
                // One row means the edit kept the stored row, neither dropping it nor adding a
                // copy.
                Assert.AreEqual(("Edited", 1), (stored.Description, stored.Correspondences.Count));

                // Its edit card as the site draws it: the rows table's data holds no row's set as its set's own properties (LeftMap__Comparer: written
                // unquoted, the table's script did not parse).
                Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("Btc2FlowCorrespondenceCard").IsDefault());
                // A new controller and scope draw the card as a fresh request would.
                var controller = AreaController<Btc2FlowCorrespondenceController>(typeof(Btc2FlowCorrespondence), "Btc2FlowCorrespondence", profileId);
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/Btc2FlowCorrespondence/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var routes = new System.Web.Routing.RouteCollection();
                ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                // The view engines are replaced: the site's views first, then the main web
                // assembly's precompiled views with no location cache, so Edit draws with the
                // site's views.
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                var drawn = new System.IO.StringWriter();
                // The response writes into the StringWriter, so the drawn page can be searched
                // afterwards.
                controller.HttpContext.Response.Output = drawn;
                // Executing the result against the controller context renders the whole edit page,
                // scripts included.
                controller.Edit(id).ExecuteResult(controller.ControllerContext);
                System.Web.HttpContext.Current = null;
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The row's id appears in the rows table's data as "Id: " followed by its value,
                // so the stored row reached the drawn card.
                StringAssert.Contains(drawn.ToString(), "Id: " + rowId);
                // On failure the whole drawn page is the message, so the offending script can be
                // read.
                Assert.IsFalse(drawn.ToString().Contains("LeftMap__"), drawn.ToString());
            }
        }

        /// <summary>A correspondence table created on its card with one new row (its table's Correspondences1, not on the entity: the binder looked it up
        /// there, 500; the table's plain set gave the row no owner) is stored with its row.</summary>
        [TestMethod]
        public void Btc2FlowCorrespondenceCard_CreatedWithARow_StoresIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            short typeId;
            int flowId;
            long profileId;
            // The setup scope stores a statement type and a flow code and keeps only their ids,
            // since the form posts ids.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                typeId = Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined }).Id;
                flowId = Save<FlowCode, int>(new FlowCode { Code = "F" + tag, Description = "Receipt", FlowSubcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Receipts",
                    Direction = TrxDirection.Undefined, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Operations" }) }) }).Id;
                profileId = NewProfile();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Id 0 and Ver 0 make the post a create. The new row is marked IsNewRow and names
                // its maps by the stored ids, as the card posts them.
                var form = new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", "BN" + tag }, { "Entity.Description", "Table" },
                    { "Entity.Correspondences1[0].Id", "0" }, { "Entity.Correspondences1[0].IsNewRow", "true" }, { "Entity.Correspondences1[0].LeftMap", typeId.ToString() }, { "Entity.Correspondences1[0].RightMap", flowId.ToString() } };
                var controller = AreaController<Btc2FlowCorrespondenceController>(typeof(Btc2FlowCorrespondence), "Btc2FlowCorrespondence", profileId, form);
                // Here the request context is set before binding, so binding and Create both run
                // under the Create address.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/Btc2FlowCorrespondence/Create", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var card = Posted<Models.Btc2FlowCorrespondenceVM>(controller);
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                // Create is handed the bound card; a redirect means the table was saved.
                var result = controller.Create(card);
                System.Web.HttpContext.Current = null;
                // The errors are joined into the message, as in the edit test.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Single on the code and on the rows checks that exactly one table was stored,
                // with exactly one row.
                var row = IocContainer.Get<IRepository<Btc2FlowCorrespondence, long>>().Queryable.Single(t => t.Code == "BN" + tag).Correspondences.Single();
                // The row's maps must hold exactly the posted statement type and flow code.
                Assert.AreEqual((typeId, flowId), (row.LeftMap.Single().Id, row.RightMap.Single().Id));
            }
        }
    }
}
