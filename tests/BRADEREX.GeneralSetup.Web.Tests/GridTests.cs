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

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>No SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        public override void ReInitializeSBy() { }
        public override int GetTokenForCurrentContext() => throw new NotSupportedException();
    }

    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>A request outside a web server (System.Web's own HttpContext would switch the settings to a site's Web.config).</summary>
    public class TestHttpContext : HttpContextBase
    {
        private readonly TestRequest _request;
        private readonly TestResponse _response = new TestResponse();
        private readonly System.Collections.IDictionary _items = new System.Collections.Hashtable();
        public TestHttpContext(Uri url) { _request = new TestRequest(url); }
        public override HttpRequestBase Request => _request;
        public override HttpResponseBase Response => _response;
        public override System.Collections.IDictionary Items => _items;
    }

    public class TestRequest : HttpRequestBase
    {
        private readonly Uri _url;
        private readonly System.Collections.Specialized.NameValueCollection _empty = new System.Collections.Specialized.NameValueCollection();
        public TestRequest(Uri url) { _url = url; }
        public override Uri Url => _url;
        public override Uri UrlReferrer => _url;
        public override string ApplicationPath => "/";
        public override string AppRelativeCurrentExecutionFilePath => "~" + _url.AbsolutePath;
        public override string PathInfo => "";
        public override System.Collections.Specialized.NameValueCollection Params => _empty;
        public override System.Collections.Specialized.NameValueCollection QueryString => _empty;
        public override System.Collections.Specialized.NameValueCollection Form => _empty;
        public override System.Collections.Specialized.NameValueCollection Headers => _empty;
        public override string this[string key] => null;
        public override RequestContext RequestContext { get; set; }
        public override UnvalidatedRequestValuesBase Unvalidated => new TestUnvalidatedValues(_empty);
    }

    public class TestUnvalidatedValues : UnvalidatedRequestValuesBase
    {
        private readonly System.Collections.Specialized.NameValueCollection _values;
        public TestUnvalidatedValues(System.Collections.Specialized.NameValueCollection values) { _values = values; }
        public override System.Collections.Specialized.NameValueCollection QueryString => _values;
        public override System.Collections.Specialized.NameValueCollection Form => _values;
    }

    public class TestResponse : HttpResponseBase
    {
        public override string ContentType { get; set; }
        public override string ApplyAppPathModifier(string virtualPath) => virtualPath;
    }

    /// <summary>The banks' grid: code and description.</summary>
    public class BankGridModel : BaseReadOnlyModel<Bank, int>
    {
        public BankGridModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }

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
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,MiroLin.Web,ALRIMEX.Web.Main,BRADEREX.GeneralSetup.Web");
            Model.InitializeContainer();
            typeof(ALRIMEX.Web.Main.Startup).GetMethod("RegisterWebComponents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        private static long _profileId;

        /// <summary>The signed-in user's profile, with the site's public address (links are built on it).</summary>
        private static void SaveProfile()
        {
            var profile = new UserProfile { Code = "GRID" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            _profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
        }

        private static TController Open<TController>(TController controller, string action) where TController : Controller
        {
            var http = new TestHttpContext(new Uri("http://localhost/GeneralSetup/Bank/" + action));
            var route = new RouteData();
            route.Values["controller"] = "Bank";
            route.Values["action"] = action;
            route.DataTokens["area"] = "GeneralSetup";
            controller.ControllerContext = new ControllerContext(http, route, controller);
            var profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(_profileId);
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
                var ids = new[] { ("G" + tag + "A", "Zeta"), ("G" + tag + "B", "Alpha"), ("G" + tag + "C", "Mid"), ("H" + tag, "Other") }
                    .Select(b => IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = b.Item1, Description = b.Item2 }).Id).ToArray();
                SaveProfile();
                return ids;
            }
        }

        private static BaseGridController<Bank, int, BankGridModel, BankRights> BankController(string action) =>
            Open(new BaseGridController<Bank, int, BankGridModel, BankRights>(
                new Lazy<IBaseGridControllerHelper<Bank, int>>(() => IocContainer.Get<IBaseGridControllerHelper<Bank, int>>())), action);

        private static JObject Json(ContentResult result) => JObject.Parse(result.Content.Substring("while(1);".Length));

        [TestMethod]
        public void List_PagesSortsAndFiltersBanksByTheKendoRequest()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = BankController("_List");
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Bank>(b => b.Code)).GetColumnName();
                var description = new EntityViewColumnParameter(PropertyPathInfo.New<Bank>(b => b.Description)).GetColumnName();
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
                var lookup = Json(BankController("_ListLookup")._ListLookup(new DataSourceRequest { Page = 1, PageSize = 10 }, null, null, null, null,
                    new[] { ids[1], ids[3] }, null));
                var autocomplete = Json(BankController("_ListLookupAutocomplete")._ListLookupAutocomplete("G" + tag, null, null, null, null, null, false));

                CollectionAssert.AreEquivalent(new[] { ids[1], ids[3] }, lookup["Data"].Select(r => (int)r["Id"]).ToArray());
                CollectionAssert.AreEqual(new[] { "G" + tag + "A", "G" + tag + "B", "G" + tag + "C" },
                    autocomplete["Data"].Select(r => (string)r["MetaData"]["DisplayText"]).ToArray());
            }
        }
    }
}
