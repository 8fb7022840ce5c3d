/*
 * Checks that the account grid answers through a view defined in code, chosen by its id in the
 * list call. A first scope creates a company, bank, branch and account with reconciliation
 * extenders, makes sure a public profile exists, and saves a personal profile. A second scope
 * resolves the controller by the site's name and gives it a route and a test HTTP context. It
 * signs in a user with that profile and filters the list to the new account's code. The single row
 * in the answer must carry the account's bank code, reached through its master, branch and bank.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Tests;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.BaseController;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Reconciliation.Web.Tests
{
    /// <summary>The accounts' views defined in code, as their list (Account2RecController) offers them; needs PostgreSQL (App.config).</summary>
    [TestClass]
    public class Account2RecPredefinedViewsTests
    {
        [ClassInitialize]
        public static void Init(TestContext context)
        {
            // A non-null IocContainer.Instance means another class has already built the
            // container, so it is not built a second time.
            if (IocContainer.Instance == null) // once per run, as the area's other tests set it up
                ReconciliationWebTests.Init(context);
        }

        /// <summary>The list asked with the "current balance by bank" view (id 4) answers its rows with the view's bank column.</summary>
        [TestMethod]
        public void Account2RecList_WithTheCurrentByBankView_AnswersTheAccountsBanks()
        {
            // The tag makes the account's code unique per run, so the equality filter later finds
            // just this account.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = new Company { Code = "C" + tag, Description = "Company " + tag };
                IocContainer.Get<IRepository<Company, int>>().Update(new EntityWithExtenders<Company, int> { Entity = company }.AddExtender(new Company2Rec { Master = company }));
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "BR" + tag, Description = "Branch",
                    Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var account = new Account { Code = "V" + tag, Description = "Account", AccOwner = company, Branch = branch, Currency = eur };
                IocContainer.Get<IRepository<Account, long>>().Update(new EntityWithExtenders<Account, long> { Entity = account }.AddExtender(new Account2Rec { Master = account }));
                // A test user cannot read the columns' settings from a profile that doesn't exist.
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the balance columns read the direction symbols from it
                    IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                var profile = new UserProfile { Code = "RPV" + tag, Type = UserProfileType.Personal };
                // The setting is written onto the profile before the profile is saved.
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Controllers are registered under "area/controller#entity full name" in lower
                // case, so the key has to be built in the same way.
                var controller = (Account2RecController)IocContainer.Get<IIxnedorBaseController>(("Recon/Account2Rec#" + typeof(Account2Rec).FullName).ToLowerInvariant());
                var route = new RouteData();
                route.Values["controller"] = "Account2Rec";
                route.Values["action"] = "_List";
                route.DataTokens["area"] = "Recon";
                // The route's controller, action and area, together with the test HTTP context,
                // make up what the controller sees as its current request.
                controller.ControllerContext = new ControllerContext(new TestHttpContext(new Uri("http://localhost/Recon/Account2Rec/_List")), route, controller);
                var user = new User { Code = "rpv", PrivateProfile = IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId) };
                // The UserTechInfo extender carries the same personal profile, so the signed-in
                // user resolves to that profile.
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user, PersPrfl = user.PrivateProfile });
                var code = new MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnParameter(PropertyPathInfo.New<Account2Rec>(a => a.Master.Code)).GetColumnName();
                // IsEqualTo narrows the list to exactly this run's account.
                var request = new DataSourceRequest { Page = 1, PageSize = 10, Filters = { new Kendo.Mvc.FilterDescriptor(code, Kendo.Mvc.FilterOperator.IsEqualTo, "V" + tag) } };

                // The content starts with the "while(1);" prefix, which is cut off by its length
                // before parsing; "4" is passed as the view id.
                var json = JObject.Parse(controller._List(request, null, "4").Content.Substring("while(1);".Length));
                // The user is cleared before the asserts run, so a failing assert does not leave
                // the user in the session.
                IocContainer.Get<IUserSession>().CurrentUser = null;

                // Single fails unless exactly one row came back.
                Assert.AreEqual("B" + tag, (string)json["Data"].Single()["Master"]["Branch"]["Bank"]["Code"]);
            }
        }
    }
}
