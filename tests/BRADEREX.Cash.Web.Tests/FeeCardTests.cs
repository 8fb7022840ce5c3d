/*
 * Tests in this file check that the cash module's fee, commission and pooling-term cards keep
 * their values through the web layer. FeeParties stores the euro, a debit subcategory and a user
 * profile. PostCard binds a posted form through the registered model binder and runs a controller
 * action; DrawnCard renders a card's view and scrapes its inputs into a form. Each test stores its
 * records in one container scope, draws or posts in another and reads the stored result back in a
 * fresh scope. Tagged codes keep records from separate runs apart.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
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
        /// <summary>The euro, a debit subcategory and a user's profile.</summary>
        private static (Currency eur, FlowSubcategory subcategory, long profileId) FeeParties(string tag)
        {
            // Clears the session's user before these saves, as PostCard does before its action.
            IocContainer.Get<IUserSession>().CurrentUser = null;
            // Reuses a stored EUR row when one exists, so repeated runs share a single two-decimal
            // currency instead of inserting a duplicate id.
            var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
            // The subcategory and its new category both carry the tag, so their codes differ
            // between runs.
            var subcategory = Save<FlowSubcategory, int>(new FlowSubcategory { Code = "S" + tag, Description = "Fees", Direction = TrxDirection.Debit,
                FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + tag, Description = "Bank fees" }) });
            // The ticks make the profile code unique for each call.
            var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            // Update returns the stored profile, and its id is what the callers sign in with.
            return (eur, subcategory, IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id);
        }

        /// <summary>The card's post of the form through the site's model binder and the controller the area's installer registers; true when saved.</summary>
        private static bool PostCard<T, TController>(string name, long profileId, System.Collections.Specialized.NameValueCollection form, Func<TController, EntityWithExtenders<T, int>, ActionResult> save)
            where T : class, IEntity<int> where TController : Controller
        {
            // The controller is resolved by a component name built from the entity type and the
            // area of the installer's module, then signed in with the card name, profile and form.
            var controller = SignedIn((TController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(
                typeof(T).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)))), name, profileId, form);
            // Sets the base controller's non-public Logger property by reflection, since no public
            // setter exists.
            typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
            var type = typeof(EntityWithExtenders<T, int>);
            // Binding errors land in the controller's ModelState, so the assertion below reports
            // them together with the action's errors. The form keys begin with Entity., and MVC
            // matches that prefix to "entity" without regard to case.
            var card = (EntityWithExtenders<T, int>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type),
                ModelName = "entity", FallbackToEmptyPrefix = true, ModelState = controller.ModelState, ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } });
            IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
            // The action runs under a request for the card's Edit address, with its response
            // output discarded. The context is cleared right after the action.
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/" + name + "/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
            var result = save(controller, card);
            System.Web.HttpContext.Current = null;
            // The message joins every model error with its exception, so a failing binder or
            // validator shows its cause.
            Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            // A redirect counts as saved. A returned view, which is how a refused card comes back,
            // gives false.
            return result is RedirectToRouteResult;
        }

        /// <summary>A general fee posted on its card with a fixed, a unit, a minimum and a maximum cost is stored (its validator compared the decimal costs with an int, which threw).</summary>
        [TestMethod]
        public void GeneralFeeCard_PostedWithItsCosts_IsStored()
        {
            // Keeps the digits after the eighth, the fast-changing part of the ticks, as the tag
            // for this run's codes.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (_, subcategory, profileId) = FeeParties(tag);
                // Id and Ver of 0 post a new fee. The costs are sent as whole-number strings and
                // the currency by its id.
                Assert.IsTrue(PostCard<GeneralFee, Controllers.GeneralFeeController>("GeneralFee", profileId, new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", "G" + tag },
                    { "Entity.Description", "Fee" }, { "Entity.Currency_SSL_Id", "EUR" }, { "Entity.FlowSubcategory_SSL_Id", subcategory.Id.ToString() }, { "Entity.FixedCost", "5" }, { "Entity.UnitCost", "1" },
                    { "Entity.MinimumCost", "2" }, { "Entity.MaximumCost", "50" } }, (c, card) => c.Create(card)));
            }
            using (IocContainer.BeginScope())
            {
                var fee = IocContainer.Get<IRepository<GeneralFee, int>>().Queryable.Single(f => f.Code == "G" + tag);
                // Tuple equality compares the decimals by value, so a stored 5.00 still equals 5m.
                Assert.AreEqual((5m, 1m, 2m, 50m), (fee.FixedCost, fee.UnitCost, fee.MinimumCost, fee.MaximumCost));
            }
        }

        /// <summary>The fields of the card the controller draws, as a browser posts them; the request's context kept for the post's binding (the card's actions read it).</summary>
        private static System.Collections.Specialized.NameValueCollection DrawnCard<TController>(Type type, string name, long profileId, Func<TController, ActionResult> draw) where TController : Controller
        {
            var form = new System.Collections.Specialized.NameValueCollection();
            // The form is left empty here and filled only from the inputs scraped after the view
            // runs.
            var controller = AreaController<TController>(type, name, profileId);
            // Without this namespace token, view and link resolution would not place the
            // controller in the area.
            controller.RouteData.DataTokens["Namespaces"] = new[] { typeof(Controllers.GeneralFeeController).Namespace }; // as the area's route names it
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
            System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/" + name + "/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
            var routes = new System.Web.Routing.RouteCollection();
            ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
            // Links in the drawn view are built from the site's own routes, registered into a
            // fresh collection.
            controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
            // The test views are searched first, then the views precompiled into the main site's
            // assembly. A null location cache makes every lookup search again instead of reusing a
            // cached path.
            ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
            var drawn = new System.IO.StringWriter();
            controller.HttpContext.Response.Output = drawn;
            // The response output is swapped for a StringWriter first, so executing the view
            // result captures its markup.
            draw(controller).ExecuteResult(controller.ControllerContext);
            // Matches input tags whose name starts with Entity. and whose value attribute comes
            // after the name. A tag with disabled or checkbox anywhere inside it is skipped. For
            // example, an input named Entity.UnitCost with value 0.002500 gives that key and
            // value.
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(drawn.ToString(), "<input(?![^>]*(?:disabled|checkbox))[^>]*name=\"(Entity\\.[^\"]*)\"[^>]*value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = m.Groups[2].Value;
            return form;
        }

        /// <summary>A general fee's unit cost of four decimals, its card drawn and posted as drawn, is stored the same, drawn with the six decimals its configuration
        /// gives it (the card drew it with MVC's two places, 0.00: refused).</summary>
        [TestMethod]
        public void GeneralFeeCard_PostedAsDrawn_KeepsTheUnitCostsDecimals()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            // Declared outside the scopes so the id and profile carry from the save to the draw
            // and the post.
            int id;
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (eur, subcategory, profile) = FeeParties(tag);
                (id, profileId) = (Save<GeneralFee, int>(new GeneralFee { Code = "G" + tag, Description = "Fee", Currency = eur, FlowSubcategory = subcategory, UnitCost = 0.0025m }).Id, profile);
            }
            System.Collections.Specialized.NameValueCollection form;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                form = DrawnCard<Controllers.GeneralFeeController>(typeof(GeneralFee), "GeneralFee", profileId, c => c.Edit(id));
            Assert.AreEqual("0.002500", form["Entity.UnitCost"]);
            // The scraped fields hold only Entity. keys, so the id is added the way the commission
            // edit form sends it.
            form["id"] = id.ToString();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.IsTrue(PostCard<GeneralFee, Controllers.GeneralFeeController>("GeneralFee", profileId, form, (c, card) => c.Edit(id, card)));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(0.0025m, IocContainer.Get<IRepository<GeneralFee, int>>().Get(id).UnitCost);
        }

        /// <summary>A pooling term's tolerance of five decimals, a decimal without configured decimals, is drawn on its card with them (drawn 12.35).</summary>
        [TestMethod]
        public void CashPoolingTermCard_DrawsADecimalWithoutConfiguredDecimalsWithAllItsDecimals()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (eur, _, profileId) = FeeParties(tag);
                // DebitTolerance is given five decimals, and the drawn field must show all of
                // them.
                var id = Save<AutomaticCashPoolingTerm, long>(new AutomaticCashPoolingTerm { Currency = eur, Company = Save<Company, int>(new Company { Code = "C" + tag, Description = "Pooled" }), DebitTolerance = 12.34567m }).Id;
                Assert.AreEqual("12.34567", DrawnCard<Controllers.AutomaticCashPoolingTermController>(typeof(AutomaticCashPoolingTerm), "AutomaticCashPoolingTerm", profileId, c => c.Edit(id))["Entity.DebitTolerance"]);
            }
        }

        /// <summary>A stored commission's new step posted alone on its edit card is stored beside its steps (the steps were checked in the set's order, the new one after the open-ended one).</summary>
        [TestMethod]
        public void CommissionCard_NewStepPostedAlone_IsStoredBesideItsSteps()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            int id, ver;
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var (eur, subcategory, profile) = FeeParties(tag);
                var commission = new Commission { Code = "M" + tag, Description = "Transfer fee", FlowSubcategory = subcategory, Currency = eur, Fees = CommissionFeeType.Amount };
                // Two stored steps: one with a ceiling of 100, and an open-ended one with no
                // ceiling.
                commission.AmountSteps.Add(new RateStep { Rate = 0.01m, Ceiling = 100m });
                commission.AmountSteps.Add(new RateStep { Rate = 0.02m });
                (id, ver, profileId) = (Save<Commission, int>(commission).Id, commission.Ver, profile);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.IsTrue(PostCard<Commission, Controllers.CommissionController>("Commission", profileId, new System.Collections.Specialized.NameValueCollection { { "id", id.ToString() }, { "Entity.Id", id.ToString() }, { "Entity.Ver", ver.ToString() },
                    { "Entity.Code", "M" + tag }, { "Entity.AmountSteps[0].Id", "0" }, { "Entity.AmountSteps[0].IsNewRow", "true" }, { "Entity.AmountSteps[0].Rate", "0.015" }, { "Entity.AmountSteps[0].Ceiling", "500" } }, (c, card) => c.Edit(id, card)));
            // The ceilings are compared in any order. 100 and null show the stored steps were
            // kept, and 500 shows the new step was added.
            using (IocContainer.BeginScope())
                CollectionAssert.AreEquivalent(new decimal?[] { 100m, 500m, null }, IocContainer.Get<IRepository<Commission, int>>().Queryable.Single(c => c.Code == "M" + tag).AmountSteps.Select(s => s.Ceiling).ToList());
        }
    }
}
