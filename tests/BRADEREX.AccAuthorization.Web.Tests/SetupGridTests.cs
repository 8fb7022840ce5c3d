/*
 * Runs the AccAuth area's grid and report actions against PostgreSQL, with the web container built
 * the way the site's start builds it. Init runs once for the class: it sets a per-thread lifestyle
 * configurer, limits the assemblies that are inspected, builds the container, registers the web
 * components and loads the configuration. Each test saves rows under a tag made from clock ticks,
 * inside a container scope with functional right checks switched off. It then calls a controller
 * action and reads back the JSON rows or the PDF text. List signs in a fresh user and builds the
 * controller context before it calls _List.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.BaseController;
using Newtonsoft.Json.Linq;
using ALRIMEX.Web.Tests;

namespace BRADEREX.AccAuthorization.Web.Tests
{
    /// <summary>The Account authorization area's grids (setup, delegations) as the site joins them; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public class SetupGridTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Set before InitializeContainer runs, so the configurer is in place when the
            // container is built.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // The comma-separated name parts choose the assemblies to scan. AccAuthorization.Web
            // is among them, so the area's controllers, such as AccAuthController, get registered.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.AccAuthorization.BL,MiroLin.Web,ALRIMEX.Web.Main,BRADEREX.AccAuthorization.Web");
            Model.InitializeContainer();
            // RegisterWebComponents is private and static on Startup, so it is reached through
            // reflection. If the method is renamed, GetMethod returns null and the Invoke call
            // throws.
            typeof(ALRIMEX.Web.Main.Startup).GetMethod("RegisterWebComponents", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>The area's controller of an entity as the site resolves it by its component name, or its own controller of that type (registered as the site's start does); a signed-in user with the site's public address.</summary>
        private static ContentResult List<T>(string action, DataSourceRequest request, Type controllerType = null)
        {
            // The tick count makes each call save a profile with a new code.
            var profile = new UserProfile { Code = "AAGRID" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
            IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
            // The saved instance returned by Update replaces the local one, so the user and its
            // tech info below refer to the stored profile.
            profile = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile);
            // The user itself is never saved. It exists only in the session, and the UserTechInfo
            // extender ties it to the profile.
            var user = new User { Code = "aagrid", PrivateProfile = profile };
            var signedIn = new EntityWithExtenders<User, int> { Entity = user };
            signedIn.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user, PersPrfl = profile };
            IocContainer.Get<IUserSession>().CurrentUser = signedIn;

            // A given controllerType is resolved directly. Otherwise the controller is looked up
            // by the component name built for the entity type and the "AccAuth" module. Either way
            // it must also be an MVC Controller, because of the cast a few lines down.
            var controller = controllerType != null ? (IIxnedorBaseController)IocContainer.Get(controllerType) : IocContainer.Get<IIxnedorBaseController>(typeof(T).GetModuleControllerComponentName("AccAuth"));
            var route = new RouteData();
            // The route values repeat what the URL below carries: controller is the entity type's
            // name and the area is AccAuth.
            route.Values["controller"] = typeof(T).Name;
            route.Values["action"] = action;
            route.DataTokens["area"] = "AccAuth";
            var mvc = (Controller)controller;
            mvc.ControllerContext = new ControllerContext(new TestHttpContext(new Uri("http://localhost/AccAuth/" + typeof(T).Name + "/" + action)), route, mvc);
            // _List is not reached through the interface's static type, so the call is bound at
            // run time. The string casts give the binder a type for the two null arguments.
            return ((dynamic)controller)._List(request, (string)null, (string)null);
        }

        [TestMethod]
        public void SignatureTypeList_AnswersTheSavedTypesSortedByCode()
        {
            // Substring(10) keeps the tick count's tail. With an 18-digit count such as
            // 638000000012345678, the tag becomes "S12345678".
            var tag = "S" + DateTime.Now.Ticks.ToString().Substring(10);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var types = IocContainer.Get<IRepository<SignatureType, short>>();
                // Type B is saved before type A, so the A-then-B order that is checked below
                // cannot come from insertion order alone.
                types.Update(new SignatureType { Code = tag + "B", Description = "Second" });
                types.Update(new SignatureType { Code = tag + "A", Description = "First" });
                // This is the grid's column name for Code. The StartsWith filter on the tag keeps
                // rows from other runs out of the answer.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<SignatureType>(t => t.Code)).GetColumnName();

                var result = List<SignatureType>("_List", new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(code, Kendo.Mvc.FilterOperator.StartsWith, tag) } });

                // The content starts with a "while(1);" prefix, which is cut off before parsing.
                // Without that prefix, the first nine characters of the JSON would be lost and
                // parsing would fail.
                var json = JObject.Parse(result.Content.Substring("while(1);".Length));
                // CollectionAssert.AreEqual checks count and order, so the answer must hold
                // exactly these two codes, in this order.
                CollectionAssert.AreEqual(new[] { tag + "A", tag + "B" }, json["Data"].Select(r => (string)r["Code"]).ToArray());
            }
        }

        [TestMethod]
        public void DelegationList_AnswersTheSavedDelegationOfTheAccount()
        {
            // Substring(9) keeps nine digits, so each saved code ("C", "B", "BR" plus the tag, or
            // the tag itself) belongs to this run.
            var tag = "D" + DateTime.Now.Ticks.ToString().Substring(9);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // saved as no one, like the module's own tests (the grids sign in a user of their own)
                // EUR is read if it exists and created only otherwise, so repeated runs reuse a
                // single currency.
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag, Description = "Company " + tag });
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank " + tag });
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag, Bank = bank });
                // Each Update's result feeds the next entity: the bank goes into the branch, and
                // the company, branch and currency go into the account. The order of the saves
                // follows these references.
                var account = IocContainer.Get<IRepository<Account, long>>().Update(new Account { Code = tag, Description = "Account " + tag, AccOwner = company, Branch = branch, Currency = eur });
                // The delegation does not point at the Account directly but at this Account2Auth
                // wrapper around it.
                var acc2Auth = IocContainer.Get<IRepository<Account2Auth, long>>().Update(new Account2Auth { Master = account });
                IocContainer.Get<IAccAuthRepository>().Update(new AccAuth { Account = acc2Auth, Currency = eur, Status = AccAuthStatus.Submitted, LimitMax = 1000 });
                // The filter column follows the path through the wrapper down to the account's
                // code.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<AccAuth>(a => a.Account.Master.Code)).GetColumnName();

                // The controller type is passed explicitly instead of being looked up by component
                // name.
                var result = List<AccAuth>("_List", new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new FilterDescriptor(code, Kendo.Mvc.FilterOperator.IsEqualTo, tag) } }, typeof(Controllers.AccAuthController));

                // Single throws unless exactly one row matches, so the filter must find just this
                // run's delegation.
                var row = JObject.Parse(result.Content.Substring("while(1);".Length))["Data"].Single();
                Assert.AreEqual(tag, (string)row["Account"]["Master"]["Code"]);
                Assert.AreEqual(1000m, (decimal)row["LimitMax"]);
            }
        }

        /// <summary>The delegations' report by company, exported by the area's report controller through the report class of AccAuthorization.Reporting.Crystal.</summary>
        [TestMethod]
        public void DelegationReportByCompany_ExportsTheDelegationAsPdf()
        {
            // Same tag scheme as the delegation test, so every saved code is unique to this run.
            var tag = "R" + DateTime.Now.Ticks.ToString().Substring(9);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "BR" + tag, Description = "Branch " + tag,
                    Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank " + tag }) });
                var account = IocContainer.Get<IRepository<Account, long>>().Update(new Account { Code = tag, Description = "Account " + tag, Branch = branch, Currency = eur,
                    AccOwner = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "C" + tag, Description = "Company " + tag }) });
                // The same chain of saves as in the grid test, written inline: bank, branch,
                // company, account, wrapper, delegation.
                var accAuth = IocContainer.Get<IAccAuthRepository>().Update(new AccAuth { Account = IocContainer.Get<IRepository<Account2Auth, long>>().Update(new Account2Auth { Master = account }), Currency = eur, Status = AccAuthStatus.Submitted, LimitMax = 1000 });
                // The report's template, as the module's initializer stores it.
                MiroLin.Tech.BL.Reporting.CrystalReportManager.ReportStore<BL.Reporting.AccAuthBsdReport, BL.Reporting.AccAuthBsdReportFileStore>("AccAuthReportByCompany.rpt", new BL.Reporting.AccAuthBsdReport
                    { Code = "AccAuthReportByCompany", Description = "AccAuthReportByCompany", MainEntity = typeof(BL.Reporting.AccAuthRptModelMaster).FullName });
                // Resolved straight from the container, not through the site's controller factory.
                // Its context gets an empty RouteData.
                var controller = IocContainer.Get<Controllers.AccAuthReportController>();
                controller.ControllerContext = new ControllerContext(new TestHttpContext(new Uri("http://localhost/AccAuth/AccAuthReport/ShowReportByCompany")), new RouteData(), controller);

                // Ids holds only this delegation's id. The action's result must be a
                // FileStreamResult, or the cast throws.
                var file = (FileStreamResult)controller.ShowReportByCompany(new ALRIMEX.Web.Main.Models.ReportModel.SingleDateReportsFilterModel { Ids = new[] { accAuth.Id } });
                // ISO-8859-1 maps every byte to exactly one character, so the binary PDF reads
                // without decoding errors and its ASCII text stays searchable.
                var pdf = new System.IO.StreamReader(file.FileStream, System.Text.Encoding.GetEncoding("ISO-8859-1")).ReadToEnd();

                // Checks the PDF header.
                StringAssert.StartsWith(pdf, "%PDF-1.4");
                StringAssert.Contains(pdf, "(AccAuthReportByCompany) '"); // the report class of AccAuthorization.Reporting.Crystal
                // The report line lays out account code, account description, company code and
                // company name, with four spaces before each.
                StringAssert.Contains(pdf, "    " + tag + "    Account " + tag + "    C" + tag + "    Company " + tag);
            }
        }
    }
}
