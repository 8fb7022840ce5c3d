/*
 * Posts the automatic balancing filter card as a signed-in user who holds only two default
 * policies, and checks that the filter is saved with the posted personal profile. A first scope,
 * with rights checks off, creates the currency, a balancing transaction type with debit and credit
 * flow codes, a personal profile and a user. The post then runs in a scope without that switch,
 * and a last scope reads the filter back by code.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>The automatic balancing filter card posted with the user's personal profile by a user whose role holds the default policies
        /// of the cash setup's administration (GS_SIMPLESETUP_A) and of every user (WM_DASHBOARD_R): the filter is saved (a personal filter
        /// needs the grids' management right ManagePrivateFilterRight, which no policy held: every save was refused FR_FailedMessage).</summary>
        [TestMethod]
        public void AutomaticBalancingFilterCard_PostedWithThePersonalProfile_IsSavedForTheDefaultPoliciesRole()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var code = "AB" + tag;
            long profileId;
            int typeId, userId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Clears the current user, so the setup records are saved with no user signed in.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                if (IocContainer.Get<IRepository<Currency, string>>().Get("EUR") == null)
                    Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                // Each call saves a fresh category, subcategory and flow code with the given
                // direction; the prefix c keeps the debit and credit codes apart.
                FlowCode Code(string c, TrxDirection direction) => Save<FlowCode, int>(new FlowCode { Code = c + tag, Description = "Flow", FlowSubcategory = Save<FlowSubcategory, int>(
                    new FlowSubcategory { Code = "S" + c + tag, Description = "Flows", Direction = direction, FlowCategory = Save<FlowCategory, int>(new FlowCategory { Code = "K" + c + tag, Description = "Flows" }) }) });
                // The type is saved with category Balancing, a debit-direction debit flow and a
                // credit-direction credit flow; the form refers to it by id.
                typeId = Save<BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType, int>(new BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType { Code = "T" + tag, Description = "Balancing",
                    Category = BRADEREX.Cash.BL.Setup.Transaction.CashTransactionCategory.Balancing, DbFlow = Code("D", TrxDirection.Debit), CrFlow = Code("C", TrxDirection.Credit) }).Id;
                var profile = new UserProfile { Code = "CASH" + DateTime.Now.Ticks, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(profile).Id;
                userId = Save<User, int>(new User { Code = "AB" + tag, PrivateProfile = profile }).Id; // the revision names the user
            }
            // Registered on Model.Components outside any scope, under the test's own name, and
            // made the default.
            Model.Components.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>() // the saved filter clears the user's menu in the session
                .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("AutomaticBalancingFilterCard").IsDefault());
            // The tech and cash modules' initialisers fill one policies container, from which
            // WithDefaultPolicies later takes the two codes.
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            new CashDefSecurityPolicies(policies).OnInitRole();
            using (IocContainer.BeginScope())
            {
                // Related records are posted by their _SSL_Id fields, with Profile_SSL_Id carrying
                // the personal profile, and the date formulas as text.
                var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Profile_SSL_Id", profileId.ToString() },
                    { "Entity.Currency_SSL_Id", "EUR" }, { "Entity.TransactionType_SSL_Id", typeId.ToString() }, { "Entity.FromDateFormula", "SD:Addition;Day;First;DaysInterval;0;Days;" },
                    { "Entity.ToDateFormula", "SD:Addition;Day;First;DaysInterval;6;Days;" }, { "Entity.DateType", "Value" }, { "Entity.Status", "Original" } };
                // The helper is resolved lazily from the container, so it is created at first use
                // inside the scope where the action runs.
                var controller = SignedIn(new AutomaticBalancingFilterController(new Lazy<IBaseEditControllerHelper<AutomaticBalancingFilter, AutomaticBalancingFilter, long>>(
                    () => IocContainer.Get<IBaseEditControllerHelper<AutomaticBalancingFilter, AutomaticBalancingFilter, long>>())), "AutomaticBalancingFilter", profileId, form);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // The signed-in entity's id is set to the saved user's id, so the record's
                // revision names an existing user.
                IocContainer.Get<IUserSession>().CurrentUser.Entity.Id = userId;
                // Gives the signed-in user's role only the default policies under these two codes.
                ALRIMEX.Web.Tests.TestSignIn.WithDefaultPolicies(policies, "GS_SIMPLESETUP_A", "WM_DASHBOARD_R");
                var card = Posted<AutomaticBalancingFilter>(controller);

                controller.Create(card);

                // The assertion message joins every model state error, so a refused save reports
                // its reason.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            // Read back with rights checks off, so only the save itself ran under the two
            // policies.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(profileId, IocContainer.Get<IRepository<AutomaticBalancingFilter, long>>().Queryable.Single(f => f.Code == code).Profile.Id);
        }
    }
}
