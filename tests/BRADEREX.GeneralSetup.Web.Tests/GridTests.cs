/*
 * Serves the bank grid as the site does, without a web server, and tests its paging, sorting,
 * filtering, lookup and autocomplete. Init runs once and sets up the container, the web components
 * and an in-memory grid session store. SaveProfile must run before Open, because Open signs in an
 * unstored user built on the profile stored under _profileId. SaveBanks stores four tagged banks
 * and then a profile. BankController wraps Open around a generic grid controller that uses
 * BankGridModel. Json parses a controller's JSON answer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.GeneralSetup.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json.Linq;
using ALRIMEX.Web.Tests;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The banks' grid: code and description.</summary>
    public class BankGridModel : BaseReadOnlyModel<Bank, int>
    {
        /// <summary>
        /// Both arguments are passed to the base model unchanged.
        /// </summary>
        public BankGridModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// The predefined view has two columns, Code and then Description, and each is added by a
        /// property expression.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            parametersView.AddColumn<Bank, int>(b => b.Code);
            parametersView.AddColumn<Bank, int>(b => b.Description);
        }
    }

    /// <summary>The General setup grids as the site serves them; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public partial class GridTests
    {
        /// <summary>
        /// This runs once before any test of the partial class, in any file.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // the test's settings kept once System.Web starts (the actions' redirects and links start it)
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SiteViews).TypeHandle);
            // Lifestyles are tied to the thread, because no web request is running.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // Only assemblies whose names match these parts are inspected for the model.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,MiroLin.Web,ALRIMEX.Web.Main,BRADEREX.GeneralSetup.Web,BRADEREX.Administration.Web");
            Model.InitializeContainer();
            // The web startup's non-public static RegisterWebComponents method is called by
            // reflection with the same component container.
            typeof(ALRIMEX.Web.Main.Startup).GetMethod("RegisterWebComponents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            // The configuration is initialized inside a scope, because scoped services can only be
            // resolved within one.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
            // the grids' store in the user's session (a list keeps the filters of its address there for its rows), outside a web request
            Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>().Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("GridSessionStorage").IsDefault(),
                Castle.MicroKernel.Registration.Component.For(typeof(ALRIMEX.Web.Main.Models.FilterGridModel.IModelSessionStore<,>)).ImplementedBy(typeof(ALRIMEX.Web.Main.Models.FilterGridModel.FilterModelSessionStore<,>))
                    .Named("GridModelSessionStore").LifestyleTransient().IsDefault());
        }

        /// <summary>
        /// This holds the id that SaveProfile stored last; Open and the dashboard test read it.
        /// </summary>
        private static long _profileId;

        /// <summary>The signed-in user's profile, with the site's public address (links are built on it).</summary>
        private static void SaveProfile()
        {
            // The code's tick suffix keeps each profile unique.
            var profile = new UserProfile { Code = "GRID" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            _profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
        }

        /// <summary>
        /// Whatever the controller is, its context is routed as the Bank action of the GeneralSetup
        /// area, so a HandlerController gets the same address.
        /// </summary>
        private static TController Open<TController>(TController controller, string action) where TController : Controller
        {
            var http = new TestHttpContext(new Uri("http://localhost/GeneralSetup/Bank/" + action));
            var route = new RouteData();
            route.Values["controller"] = "Bank";
            route.Values["action"] = action;
            route.DataTokens["area"] = "GeneralSetup";
            controller.ControllerContext = new ControllerContext(http, route, controller);
            var profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(_profileId);
            // The user is built in memory and never stored; its private profile, and its tech info
            // extender, point to the stored profile.
            var user = new User { Code = "grid", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;
            return controller;
        }

        /// <summary>Banks G{tag}A "Zeta", G{tag}B "Alpha", G{tag}C "Mid" and H{tag} "Other"; their ids.</summary>
        private static int[] SaveBanks(string tag)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The banks are stored in order A, B, C and then H, so ids[1] is bank B and ids[3]
                // is bank H.
                var ids = new[] { ("G" + tag + "A", "Zeta"), ("G" + tag + "B", "Alpha"), ("G" + tag + "C", "Mid"), ("H" + tag, "Other") }
                    .Select(b => IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = b.Item1, Description = b.Item2 }).Id).ToArray();
                // A profile is stored here as well, so that Open can run right after this call.
                SaveProfile();
                return ids;
            }
        }

        /// <summary>
        /// The grid helper is resolved lazily from the container, inside the caller's scope.
        /// </summary>
        private static BaseGridController<Bank, int, BankGridModel, BankRights> BankController(string action) =>
            Open(new BaseGridController<Bank, int, BankGridModel, BankRights>(
                new Lazy<IBaseGridControllerHelper<Bank, int>>(() => IocContainer.Get<IBaseGridControllerHelper<Bank, int>>())), action);

        /// <summary>
        /// The controller's answer begins with "while(1);", and this is cut off before parsing.
        /// </summary>
        private static JObject Json(ContentResult result) => JObject.Parse(result.Content.Substring("while(1);".Length));

        [TestMethod]
        public void List_PagesSortsAndFiltersBanksByTheKendoRequest()
        {
            // Tags built at different times differ, so this run's banks are the only ones whose
            // codes start with "G" and the tag.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = BankController("_List");
                // Column names are taken from the view's column parameters, so the request uses
                // the names the grid itself uses.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Bank>(b => b.Code)).GetColumnName();
                var description = new EntityViewColumnParameter(PropertyPathInfo.New<Bank>(b => b.Description)).GetColumnName();
                // StartsWith "G"+tag matches A, B and C but not H. Sorting by description
                // descending gives Zeta (A), Mid (C), Alpha (B). Page 1 of size 2 keeps A and C,
                // while the total stays 3.
                var request = new DataSourceRequest
                {
                    Page = 1, PageSize = 2,
                    Sorts = { new SortDescriptor(description, ListSortDirection.Descending) },
                    Filters = { new FilterDescriptor(code, Kendo.Mvc.FilterOperator.StartsWith, "G" + tag) }
                };

                var json = Json(controller._List(request, null, null));

                Assert.AreEqual(3, (int)json["Total"]);
                CollectionAssert.AreEqual(new[] { "G" + tag + "A", "G" + tag + "C" }, json["Data"].Select(r => (string)r["Code"]).ToArray());
            }
        }
    
        [TestMethod]
        public void Lookup_OffersTheGivenIds_AutocompleteTheCodesContainingTheQuery()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var ids = SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The lookup is given ids[1] and ids[3], the B and H banks, and is asked for their
                // rows.
                var lookup = Json(BankController("_ListLookup")._ListLookup(new DataSourceRequest { Page = 1, PageSize = 10 }, null, null, null, null,
                    new[] { ids[1], ids[3] }, null));
                // The query "G"+tag is found in the codes of A, B and C but not in H's.
                var autocomplete = Json(BankController("_ListLookupAutocomplete")._ListLookupAutocomplete("G" + tag, null, null, null, null, null, false));

                // AreEquivalent ignores the order in which the lookup answers its rows.
                CollectionAssert.AreEquivalent(new[] { ids[1], ids[3] }, lookup["Data"].Select(r => (int)r["Id"]).ToArray());
                // Autocomplete rows carry their text in MetaData.DisplayText, and the order A, B,
                // C is asserted.
                CollectionAssert.AreEqual(new[] { "G" + tag + "A", "G" + tag + "B", "G" + tag + "C" },
                    autocomplete["Data"].Select(r => (string)r["MetaData"]["DisplayText"]).ToArray());
            }
        }
    }
}
