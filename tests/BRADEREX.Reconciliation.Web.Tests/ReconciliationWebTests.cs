/*
 * Exercises the Reconciliation area's web layer against a live database, through the same
 * container the site builds. Init runs once for the class and prepares the container, the site's
 * web components and a session store. Each test opens its own container scope and usually saves
 * fixtures with functional-right checks turned off. It then reads or calls back in a second scope,
 * so results come from the database and not from the first scope's objects. Grid tests resolve
 * controllers through SignedIn, call _List with a StartingWith request and parse the answer with
 * Json. Codes carry a tick-based tag so that repeated runs do not collide with rows left by
 * earlier ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Modularity;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.BaseController;
using Newtonsoft.Json.Linq;
using ALRIMEX.Web.Tests;

namespace BRADEREX.Reconciliation.Web.Tests
{
    /// <summary>The Reconciliation area as the site joins it; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public partial class ReconciliationWebTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // The thread lifestyle is set before InitializeContainer, so scoped components live
            // per thread; a test has no web request to tie them to.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // Only assemblies whose names contain one of these comma-separated parts are scanned
            // for components. The list reaches from the base libraries up to the area's own web
            // assembly, so its controllers and installers are found.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.Reconciliation.BL,MiroLin.Web,ALRIMEX.Web.Main,BRADEREX.Reconciliation.Web");
            Model.InitializeContainer();
            // The site's start (Global.asax): its web components, the areas' controllers among them.
            typeof(Startup).GetMethod("RegisterWebComponents", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            // The model helper is resolved and its configuration initialised inside a short-lived
            // scope that is disposed right after.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
            // A session store outside a web session (the portlets' filter dates read the user's time shift from it).
            IocContainer.Instance.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).IsDefault());
        }

        /// <summary>
        /// Strips the "while(1);" prefix by its length before parsing, so the content is expected
        /// to begin with exactly that prefix. The rest must be one JSON object, which gives access
        /// to fields such as Total and Data.
        /// </summary>
        private static JObject Json(ContentResult result) => JObject.Parse(result.Content.Substring("while(1);".Length));

        /// <summary>The companies taking part in reconciliation, from the database: narrowed by the Kendo request, in the grid's order (by code).</summary>
        [TestMethod]
        public void Company2RecList_AnswersTheCompaniesFromTheDatabase()
        {
            // The tick count printed as a decimal string loses its first eight digits and keeps
            // the fast-changing tail. For example, an 18-digit count keeps 10 digits, so each run
            // writes codes that earlier runs did not use.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Two codes share the prefix R plus tag and one does not. B is saved before A, so
                // the asserted A-then-B order can only come from the grid's sorting and not from
                // insertion order.
                foreach (var code in new[] { "R" + tag + "B", "R" + tag + "A", "S" + tag })
                {
                    var company = new Company { Code = code, Description = "Company " + code };
                    // Each company is saved together with its Company2Rec extender, which places
                    // it in reconciliation and therefore in the Company2Rec grid.
                    IocContainer.Get<IRepository<Company, int>>().Update(new EntityWithExtenders<Company, int> { Entity = company }.AddExtender(new Company2Rec { Master = company }));
                }
                // The personal profile is for the user SignedIn creates later. Only its id crosses
                // into the next scope; the entity itself is not reused.
                profileId = NewProfile("RCN" + tag);
            }
            // A fresh scope makes the grid read what was stored, not objects held by the saving
            // scope.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The filter must name the column as the grid knows it, so the name is derived
                // from the property path Master.Code rather than written by hand.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Company2Rec>(c => c.Master.Code)).GetColumnName();

                var json = Json(SignedIn<Company2RecController>("Company2Rec", typeof(Company2Rec), profileId)._List(StartingWith(code, "R" + tag), null, null));

                // Total is 2 because the S company does not start with R plus tag. With a page
                // size of ten, both matches also fit in Data.
                Assert.AreEqual(2, (int)json["Total"]);
                // Each row's code is read from Master.Code, so the JSON must nest each company
                // under Master.
                CollectionAssert.AreEqual(new[] { "R" + tag + "A", "R" + tag + "B" }, json["Data"].Select(r => (string)r["Master"]["Code"]).ToArray());
            }
        }

        /// <summary>The area's grid controller as the site names it, asked by a signed-in user.</summary>
        private static TController SignedIn<TController>(string name, Type entity, long profileId) where TController : Controller
        {
            // The container key is the area, the controller name and the entity's full name,
            // lower-cased, for example recon/company2rec# followed by the lower-cased full name of
            // Company2Rec. The cast fails if the registered controller is not a TController.
            var controller = (TController)IocContainer.Get<IIxnedorBaseController>(("Recon/" + name + "#" + entity.FullName).ToLowerInvariant());
            var route = new RouteData();
            route.Values["controller"] = name;
            route.Values["action"] = "_List";
            // The area goes into the data tokens, not the route values, matching where MVC records
            // the area of a route registered by an area.
            route.DataTokens["area"] = "Recon";
            // The controller context joins a test HTTP context for the _List URL, the route data
            // and the controller, so code that reads the request or the route finds them.
            controller.ControllerContext = new ControllerContext(new TestHttpContext(new Uri("http://localhost/Recon/" + name + "/_List")), route, controller);
            // The repository Get needs an open scope, so SignedIn is only called inside one. The
            // profile loaded here is the one NewProfile stored.
            var user = new User { Code = "rcn", PrivateProfile = IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId) };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            // The tech-info extender points at the same profile object, so the user's personal
            // settings are the same whether read from the user or from its extender.
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = user.PrivateProfile };
            // Setting the session's user makes the request count as signed in. The user stays on
            // the session for the rest of the scope.
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;
            return controller;
        }

        /// <summary>The first page, narrowed to the column's values starting so.</summary>
        private static DataSourceRequest StartingWith(string column, string startsWith) =>
            new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(column, Kendo.Mvc.FilterOperator.StartsWith, startsWith) } };

        /// <summary>
        /// Saves a personal profile and returns the id the repository gave it; it must run inside a
        /// scope.
        /// </summary>
        private static long NewProfile(string code)
        {
            var profile = new UserProfile { Code = code, Type = UserProfileType.Personal };
            // The public SXA URL setting is written onto the profile before it is saved, so the
            // stored profile already carries it.
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            return IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
        }

        /// <summary>The accounts under reconciliation, the reports' entry grid (Account2RecController), from the database in the grid's order.</summary>
        [TestMethod]
        public void Account2RecList_AnswersTheAccountsFromTheDatabase()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Clears any user a previous test left on this thread's session, so the fixtures
                // are saved without one.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // EUR is reused if an earlier run stored it, and otherwise created with two
                // decimals. Both branches yield a stored currency for the accounts.
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = new Company { Code = "C" + tag, Description = "Company " + tag }; // a company in reconciliation
                IocContainer.Get<IRepository<Company, int>>().Update(new EntityWithExtenders<Company, int> { Entity = company }.AddExtender(new Company2Rec { Master = company }));
                // The bank is saved inside the branch's initializer, before the branch that
                // references it.
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "BR" + tag, Description = "Branch",
                    Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank" }) });
                // As with the companies, saving B before A checks the grid's sort, and the S
                // account is there to be filtered out.
                foreach (var code in new[] { "R" + tag + "B", "R" + tag + "A", "S" + tag })
                {
                    var account = new Account { Code = code, Description = "Account " + code, AccOwner = company, Branch = branch, Currency = eur };
                    // The Account2Rec extender places the account under reconciliation and so in
                    // the grid.
                    IocContainer.Get<IRepository<Account, long>>().Update(new EntityWithExtenders<Account, long> { Entity = account }.AddExtender(new Account2Rec { Master = account }));
                }
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the balance columns read the direction symbols from it
                    IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                profileId = NewProfile("RCA" + tag);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Column name derived from Account2Rec's Master.Code path, as the grid names it.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Account2Rec>(a => a.Master.Code)).GetColumnName();

                var json = Json(SignedIn<Account2RecController>("Account2Rec", typeof(Account2Rec), profileId)._List(StartingWith(code, "R" + tag), null, null));

                // Two R-prefixed accounts match; the S account is excluded by the filter.
                Assert.AreEqual(2, (int)json["Total"]);
                CollectionAssert.AreEqual(new[] { "R" + tag + "A", "R" + tag + "B" }, json["Data"].Select(r => (string)r["Master"]["Code"]).ToArray());
            }
        }

        /// <summary>Every controller of the area resolves from the container as the site joins them (the site's start resolves each one for its security set-up).</summary>
        [TestMethod]
        public void AreaControllers_AllResolve()
        {
            using (IocContainer.BeginScope())
            {
                // Takes every registration of the controller interface, then keeps only those
                // implemented in the assembly of Account2RecController, that is, this area's
                // controllers.
                var failed = IocContainer.Instance.Kernel.GetHandlers(typeof(IIxnedorBaseController))
                    .Where(h => h.ComponentModel.Implementation.Assembly == typeof(Account2RecController).Assembly)
                    .Where(h => { try { IocContainer.Instance.Resolve<IIxnedorBaseController>(h.ComponentModel.Name); return false; } catch (Exception) { return true; } })
                    .Select(h => h.ComponentModel.Name).ToList();
                // The message lists every failing name, so one run reports them all.
                Assert.IsTrue(failed.Count == 0, string.Join(", ", failed));
            }
        }

        /// <summary>A discrepancy limit created through its card (the edit controller the area's installer registers) and read back from the database.</summary>
        [TestMethod]
        public void DiscrepancyLimitCard_CreatedAndReadBack()
        {
            // Keeps the tail of the tick count after its first ten digits. The same code is reused
            // for the journal type, the company and the limit.
            var code = "D" + DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // no unsaved user of another test on the revisions
                // The journal type and the company are stored first, because the limit references
                // both.
                var glType = IocContainer.Get<IRepository<GlType, short>>().Update(new GlType { Code = code, Description = "Journal " + code });
                var company = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Company " + code }); // a limit per scope
                // Resolved by the same lower-cased area/name#entity key as the grid controllers.
                var controller = (Controller)IocContainer.Get<IIxnedorBaseController>(
                    ("Recon/DiscrepancyLimit#" + typeof(DiscrepancyLimit).FullName).ToLowerInvariant());
                var route = new RouteData();
                route.Values["controller"] = "DiscrepancyLimit";
                route.Values["action"] = "Create";
                route.DataTokens["area"] = "Recon";
                controller.ControllerContext = new ControllerContext(new TestHttpContext(new Uri("http://localhost/Recon/DiscrepancyLimit/Create")), route, controller);
                // as the request's BeginExecute does
                typeof(IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());

                // Create receives the limit wrapped with no extenders: amount 2.5, IsPercentage
                // set, and the stored company and journal type.
                var result = ((IEditController<DiscrepancyLimit, short>)controller).Create(new EntityWithExtenders<DiscrepancyLimit, short>
                {
                    Entity = new DiscrepancyLimit { Code = code, Description = "Limit " + code, Company = company, Amount = 2.5m, IsPercentage = true, BalancingGlType = glType }
                });

                // The message joins every validation error, so a rejected card shows why it was
                // rejected.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
                // A redirect is the card's answer when the create succeeded.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Reads in a new scope so the values come from the database. Single also fails if
                // the code matches no row or more than one.
                var saved = IocContainer.Get<IRepository<DiscrepancyLimit, short>>().Queryable.Single(d => d.Code == code);
                Assert.AreEqual(2.5m, saved.Amount);
                Assert.AreEqual(code, saved.BalancingGlType.Code);
            }
        }

        /// <summary>A process card's view model (two rule lists) saved as the card does (its profiles, then the repository) keeps a rule's own options when RedefineOptions is on.</summary>
        [TestMethod]
        public void ProcessCard_RuleKeepsItsOwnOptions()
        {
            var code = "P" + DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The rule is stored before the process, so the link refers to a persisted rule.
                var rule = IocContainer.Get<IRepository<RcnRule, long>>().Update(new RcnRule { Code = code, Description = "Rule " + code, RuleType = RuleType.Reconciliation, MaxGroupCapacity = 2 });
                var process = new RcnProcess();
                // RulesC is an empty list of cancelling rules. RulesR holds one reconciling link
                // with order 1, RedefineOptions on, and AnalyzePrereconciled as the only option
                // set.
                var vm = new RcnProcessVM
                {
                    Code = code, Description = "Process " + code, Owner = process, RulesC = new List<RcnProcess2RuleV>(),
                    RulesR = new List<RcnProcess2RuleV> { new RcnProcess2RuleV { Rule = rule, Order = 1, RedefineOptions = true, AnalyzePrereconciled = true } }
                };
                // MapToModel copies the view model onto its Owner, the new process. Only the
                // process is then saved; the view model is not.
                vm.MapToModel();
                IocContainer.Get<IRepository<RcnProcess, long>>().Update(process);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The process is found by its code and must have exactly one rule link.
                var link = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable.Single(p => p.Code == code).Rules.Single();
                Assert.AreEqual(code, link.Rule.Code);
                Assert.AreEqual(true, link.AnalyzePrereconciled);
                // IsFirstMatchReconciled was left unset on the link, so null shows the link kept
                // only the options given to it.
                Assert.IsNull(link.IsFirstMatchReconciled);
            }
        }

        /// <summary>A process card posted without cancelling rules (RulesC null, as a form with none binds it) is mapped with its reconciling rule.</summary>
        [TestMethod]
        public void ProcessCard_WithoutCancellingRules_IsMapped()
        {
            // Nothing is saved here; only the mapping is checked.
            using (IocContainer.BeginScope())
            {
                var process = new RcnProcess();
                var rule = new RcnRule { Code = "R", RuleType = RuleType.Reconciliation };
                // RulesC is not set, so it stays null, as when a form posts no cancelling rules.
                // MapToModel must still map the reconciling rule.
                new RcnProcessVM { Code = "P", Owner = process, RulesR = new List<RcnProcess2RuleV> { new RcnProcess2RuleV { Rule = rule, Order = 1 } } }.MapToModel();
                // AreSame checks that the link holds the very rule object that was given.
                Assert.AreSame(rule, process.Rules.Single().Rule);
            }
        }

        /// <summary>A process-run setup's view model with a new process entry, saved as the card does (MapToModel, then the repository), is stored
        /// with that entry (it answered "not-null property references a null or transient value ... RcnProcess2Params.Owner") and its code.</summary>
        [TestMethod]
        public void ProcessParamsCard_NewProcessEntry_IsStored()
        {
            var code = "S" + DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The process is stored first, because the setup's entry refers to it.
                var process = IocContainer.Get<IRepository<RcnProcess, long>>().Update(new RcnProcess { Code = code, Description = "Process " + code });
                var setup = new RcnProcessParams();
                // One process entry with order 1 and one stored company; Code and Description both
                // take the code.
                var vm = new RcnProcessParamsVM { Code = code, Description = code, Owner = setup, ProcessesO = new List<RcnProcess2Params> { new RcnProcess2Params { Process = process, Order = 1 } },
                    Companies = new HashSet<Company> { IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Company " + code }) } };
                // MapToModel fills the new setup, its Owner, which is then saved on its own
                // together with the entry.
                vm.MapToModel();
                IocContainer.Get<IRepository<RcnProcessParams, long>>().Update(setup);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Looked up by Description, which also holds the code, so the Code checked below
                // is not also the lookup condition.
                var stored = IocContainer.Get<IRepository<RcnProcessParams, long>>().Queryable.Single(p => p.Description == code);
                // Comparing two tuples checks the entry's process code and the setup's code in one
                // assertion.
                Assert.AreEqual((code, code), (stored.Processes.Single().Process.Code, stored.Code)); // and the code its card draws (it was not copied)
            }
        }

        /// <summary>The menu (its builder without the licence) holds the rule grid as a task on the rule entity, as the worker's dashboards find it.</summary>
        [TestMethod]
        public void Menu_HoldsTheRuleTaskOnTheRuleEntity()
        {
            using (IocContainer.BeginScope())
            {
                // The file menu is loaded before the builder is created.
                ALRIMEX.Web.Main.Models.TaskModel.MainMenu.FileMenu.LoadMenu();
                // Flattens each category menu of each module into all its nested submenus, keeping
                // only entries whose action is an entity-controller action.
                var tasks = new ALRIMEX.Web.Main.Models.TaskModel.MainMenu.TechMenuBuilder().MenuRoot.ModuleMenus.Values.SelectMany(m => m.CategoryMenus.Values)
                    .SelectMany(Flatten).Select(m => m.ActionMd).OfType<ALRIMEX.Web.Main.Models.TaskModel.MainMenu.EntityControllerActionMd>();

                // SingleOrDefault fails if two tasks name the rule entity and gives null if none
                // does, which fails the comparison. The message then lists the entities that
                // RcnRuleController is paired with instead.
                Assert.AreEqual(typeof(RcnRuleController), tasks.SingleOrDefault(t => t.EntityTypeName == typeof(RcnRule).FullName)?.ControllerType,
                    string.Join(", ", tasks.Where(t => t.ControllerType == typeof(RcnRuleController)).Select(t => t.EntityTypeName)));
            }
        }

        /// <summary>
        /// Depth-first: the menu itself comes first, then each submenu's own flattened list, in
        /// order.
        /// </summary>
        private static IEnumerable<ALRIMEX.Web.Main.Models.TaskModel.MainMenu.SubMenu> Flatten(ALRIMEX.Web.Main.Models.TaskModel.MainMenu.SubMenu menu) =>
            new[] { menu }.Concat(menu.SubMenus.SelectMany(Flatten));

        /// <summary>Without the licence's Reconciliation feature (no licence verifies here) the area adds no route.</summary>
        [TestMethod]
        public void AreaRegistration_WithoutTheLicence_RegistersNoRoute()
        {
            // Starts from an empty route collection, so any route the area adds shows up in Count.
            var routes = new RouteCollection();
            var registration = new ReconAreaRegistration();

            // The context is built from the registration's own area name and the empty routes.
            registration.RegisterArea(new AreaRegistrationContext(registration.AreaName, routes));

            Assert.AreEqual("Recon", registration.AreaName);
            Assert.AreEqual(0, routes.Count);
        }
    }
}
