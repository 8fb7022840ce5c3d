using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ALRIMEX.Web.Main.Models.AuthenticationModel;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.FunctionalRights;
using MiroLin.Tech.BL.Config;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using RALRENEX.BL.Setup.Parties;
using ALRIMEX.Batigest.BL.Devis;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>Like the batch host's security manager: no SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        public override void ReInitializeSBy() { }
        public override int GetTokenForCurrentContext() => throw new System.NotSupportedException();
    }

    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton(),
                // The menu builder without the licence (the licence allows no module), and a session store outside a web session.
                Castle.MicroKernel.Registration.Component.For<IBaseMenuBuilder>().ImplementedBy<TechMenuBuilder>().Named("TechMenuBuilder").IsDefault(),
                Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>().Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).IsDefault());
    }

    /// <summary>Two menu tasks: reading banks and reading currencies, each behind its right.</summary>
    public class BanksTaskController : MiroLin.Web.Controllers.BaseController.CustomTaskController
    {
        [MiroLin.Web.Controllers.MenuEntry] public System.Web.Mvc.ActionResult Index() => null;
        public override void ConfigSecurity(FluentSecurity.ConfigurationExpression configurator) =>
            configurator.For<BanksTaskController>(x => x.Index()).RequireFunctionalRight<BankRights>(typeof(ReadRight));
    }

    public class CurrenciesTaskController : MiroLin.Web.Controllers.BaseController.CustomTaskController
    {
        [MiroLin.Web.Controllers.MenuEntry] public System.Web.Mvc.ActionResult Index() => null;
        public override void ConfigSecurity(FluentSecurity.ConfigurationExpression configurator) =>
            configurator.For<CurrenciesTaskController>(x => x.Index()).RequireFunctionalRight<CurrencyRights>(typeof(ReadRight));
    }

    /// <summary>The site's sign-in and main menu; needs PostgreSQL on 127.0.0.1:55432 (App.config; its database is made anew).</summary>
    [TestClass]
    public class MainWebTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            if (Model.IsInitialized) return; // the site's other test classes start the same site
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // The site's modules (BLModules as in its Web.config) in a fresh database of their own.
            var database = new Npgsql.NpgsqlConnectionStringBuilder(ConfigProvider.TenantsConfig.MainConectionString);
            using (var connection = new Npgsql.NpgsqlConnection(new Npgsql.NpgsqlConnectionStringBuilder(database.ConnectionString) { Database = "postgres" }.ConnectionString))
            {
                connection.Open();
                new Npgsql.NpgsqlCommand("DROP DATABASE IF EXISTS " + database.Database, connection).ExecuteNonQuery();
                new Npgsql.NpgsqlCommand("CREATE DATABASE " + database.Database, connection).ExecuteNonQuery();
            }
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",MiroLin.Web,ALRIMEX.Web.Main,ALRIMEX.Web.Main.Tests");
            Model.InitializeContainer();
            // The site's start (Global.asax): its web components, the menu files, the rights' policies.
            typeof(Startup).GetMethod("RegisterWebComponents", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { Model.Components });
            FileMenu.LoadMenu();
            // The controllers it creates ask System.Web's Membership for its provider: outside a web server that swaps the
            // settings for a site's Web.config; the test's settings are put back.
            var settings = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            var testSettings = settings.GetValue(null);
            FluentSecurityBootstrapper.SetupFluentSecurity();
            settings.SetValue(null, testSettings);
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<IModelHelper>().InitCfg();
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                    {
                        var users = IocContainer.Get<IUserRepository>();
                        var user = users.ByCode("SIGNINTEST", false);
                        if (user == null)
                        {
                            user = new EntityWithExtenders<User, int> { Entity = new User { Code = "SIGNINTEST", Name = "SIGNINTEST" } };
                            var profile = IocContainer.Get<IUserProfileRepository>().Update(new UserProfile { Code = "SIGNINTEST", Description = "SIGNINTEST", Type = UserProfileType.Personal });
                            user.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user.Entity, PersPrfl = profile };
                        }
                        user.Entity.PasswordHash = null;
                        NNMembershipProvider.ChangePassword(user, null, "Right-1", false);
                        users.Update(user);
                    });
            }
        }

        /// <summary>The right password signs in under the user's name; a wrong one is refused with the code's message.</summary>
        [TestMethod]
        public void SignIn_RightPasswordAccepted_WrongRefused()
        {
            using (IocContainer.BeginScope())
            {
                // The provider the site's Web.config names, given here: System.Web's Membership would switch the settings to a site's Web.config.
                var service = new AccountMembershipService(new NNMembershipProvider());
                Assert.IsTrue(service.ValidateUser("SIGNINTEST", "Right-1", false, out var name, out _));
                Assert.AreEqual("SIGNINTEST", name);
                Assert.IsFalse(service.ValidateUser("SIGNINTEST", "Wrong-1", false, out _, out var message));
                Assert.AreEqual(MiroLin.Tech.BL.SR.InvalidPassword, message);
            }
        }

        /// <summary>A locked user, and an inactive one, is refused with his right password, as a wrong password is.</summary>
        [TestMethod]
        public void SignIn_LockedOrInactiveUserRefused()
        {
            var code = "LK" + System.DateTime.Now.Ticks;
            foreach (var user in new[] { new User { Code = code, IsLocked = true }, new User { Code = code + "I", Active = false } })
            {
                InTransaction(() =>
                {
                    var withExtenders = new EntityWithExtenders<User, int> { Entity = user };
                    NNMembershipProvider.ChangePassword(withExtenders, null, "Right-1", false);
                    IocContainer.Get<IUserRepository>().Update(withExtenders);
                });
                using (IocContainer.BeginScope())
                {
                    Assert.IsFalse(new AccountMembershipService(new NNMembershipProvider()).ValidateUser(user.Code, "Right-1", false, out _, out var message), user.Code);
                    Assert.AreEqual(MiroLin.Tech.BL.SR.InvalidPassword, message);
                }
            }
        }

        /// <summary>A user whose role grants reading banks finds the banks in the menu, and not the currencies he has no right on.</summary>
        [TestMethod]
        public void MainMenu_HoldsOnlyTheTasksTheUsersRightsAllow()
        {
            using (IocContainer.BeginScope())
            {
                var policy = new SecurityPolicy { Code = "MENU" };
                policy.FunctionalRights.Add(new FunctionalRight { Id = FunctionalRightsContainer.FunctionalRightExpressions2Ids<BankRights>(typeof(ReadRight)).Single() });
                var role = new UserRole { Code = "MENU" };
                role.SecurityPolicies.Add(policy);
                var user = new User { Code = "MENU" + System.DateTime.Now.Ticks };
                user.UserRoles.Add(role);
                var session = IocContainer.Get<IUserSession>();
                session.CurrentUser = new EntityWithExtenders<User, int> { Entity = user };

                var menu = CacheOfTaskItems.GetUserMenu(session);

                var controllers = menu.ModuleMenus.Values.SelectMany(m => m.CategoryMenus.Values).SelectMany(Flatten)
                    .Select(m => (m.ActionMd as ControllerActionMd)?.ControllerName?.ToLowerInvariant()).ToList();
                CollectionAssert.Contains(controllers, "bankstask");
                CollectionAssert.DoesNotContain(controllers, "currenciestask");
            }
        }

        /// <summary>A second session of the user takes his menu cached by his other session (which built it after this session's
        /// sign-in): the page's layout (MenuModel, then the menu's entries) finds its entries.</summary>
        [TestMethod]
        public void MainMenu_SecondSessionReadsItsEntries_OfTheMenuCachedByTheOther()
        {
            using (IocContainer.BeginScope())
            {
                var session = IocContainer.Get<IUserSession>();
                session.CurrentUser = new EntityWithExtenders<User, int> { Entity = new User { Code = "TWO" + System.DateTime.Now.Ticks } };
                new MenuModel(null); // the other session's page
                IocContainer.Get<MiroLin.BL.WindsorTools.IMvcSessionStorage>().Remove("MENU_ENTRIES_BY_MODULE"); // this session has none yet

                new MenuModel(null);
                Assert.IsNull(CacheOfMenuItems.GetUserMenuEntry("none"));
            }
        }

        /// <summary>The menu built for a user other than the session's lists the filters of his own personal profile, not those of the session user's.</summary>
        [TestMethod]
        public void UserMenuBuilder_ForAnotherUser_ListsTheFiltersOfHisProfile()
        {
            var code = "OWN" + System.DateTime.Now.Ticks;
            InTransaction(() =>
            {
                var user = new EntityWithExtenders<User, int> { Entity = new User { Code = code } };
                var profile = new UserProfile { Code = code, Description = code, Type = UserProfileType.Personal };
                user.Extenders[typeof(UserTechInfo)] = new UserTechInfo { Master = user.Entity, PersPrfl = profile };
                IocContainer.Get<IUserRepository>().Update(user);
                Save<BRADEREX.Reconciliation.BL.Data.Portlets.RcnResultStatsFilter, long>(new BRADEREX.Reconciliation.BL.Data.Portlets.RcnResultStatsFilter { Code = code, Profile = profile });
            });
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().ByCode("SIGNINTEST");
                var filters = (System.Collections.IEnumerable)typeof(UserMenuBuilder).GetField("_allFilters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new UserMenuBuilder(code));
                CollectionAssert.Contains(filters.Cast<object>().Select(f => f.GetType().GetProperty("ConfigName").GetValue(f)).ToList(), code);
            }
        }

        /// <summary>An account's discrepancy limit: an amount, or a share of the filtered amount.</summary>
        private class Limit : Castle.DynamicProxy.IInterceptor
        {
            private readonly decimal _amount;
            private readonly bool _isPercentage;
            public Limit(decimal amount, bool isPercentage) { _amount = amount; _isPercentage = isPercentage; }
            public void Intercept(Castle.DynamicProxy.IInvocation invocation) { invocation.SetArgumentValue(2, _isPercentage); invocation.ReturnValue = _amount; }
        }

        /// <summary>A "greater than -100" amount filter of an account whose limit is an absolute 5 widens to -95, as with a limit of 5 % (it took -105).</summary>
        [TestMethod]
        public void DiscrepancyAmountFilter_OfANegativeAmount_AbsoluteLimitWidensAsAPercentageOne()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                foreach (var limit in new[] { new Limit(0.05m, true), new Limit(5m, false) })
                {
                    var view = new EntityViewParameters();
                    view.Columns.Add(EntityViewParameters.GetNewCalcColumn<DiscrepancyLimit, short>(new Expression<System.Func<DiscrepancyLimit, object>>[] { l => l.Amount }, (v, d) => v[0], "AmountFormatted", "Amount").Column);
                    var filters = new EntityFilterParameters();
                    var amount = filters.AddFilter<DiscrepancyLimit>(l => l.Amount, FilterOperator.GreaterThan, "-100");
                    filters.AddFilter<DiscrepancyLimit>(l => l.Account.Id, FilterOperator.Equal, "1");
                    var proxies = new Castle.DynamicProxy.ProxyGenerator();
                    var helper = proxies.CreateClassProxy<BaseReconciliationSharedStatementHelper<DiscrepancyLimit, short, DiscrepancyLimit, DiscrepancyLimit, Account2Rec, DiscrepancyLimit, DiscrepancyApplicability>>();
                    var limits = proxies.CreateInterfaceProxyWithoutTarget<IBaseDiscrepancyLimitRepository<DiscrepancyLimit, Account2Rec, DiscrepancyApplicability>>(limit);
                    helper.GetType().GetMethod("FillFilterAmount", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(helper, new object[] { view, filters, new[] { "AmountFormatted" }, limits, DiscrepancyApplicability.ManualRec });
                    Assert.AreEqual(-95m, decimal.Parse(amount.FilterPropertyValue, System.Globalization.CultureInfo.InvariantCulture));
                }
        }

        private static T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : System.IEquatable<TId> => IocContainer.Get<IRepository<T, TId>>().Update(entity);

        private static T Get<T, TId>(object id) where T : class, IEntity<TId> where TId : System.IEquatable<TId> => IocContainer.Get<IRepository<T, TId>>().Get((TId)id);

        private static void InTransaction(System.Action action)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // the menu test's user is not saved
                IocContainer.Get<ISessionHelper>().DoInTransaction(action);
            }
        }

        /// <summary>Cash, Reconciliation, Account authorization, DI and Batigest map into the one schema: an entity of each is saved and read back.</summary>
        [TestMethod]
        public void AllModules_OneSchema_AnEntityOfEachSavedAndRead()
        {
            object[] ids = null;
            InTransaction(() =>
            {
                var company = Save<Company, int>(new Company { Code = "ALL", Description = "All modules" });
                var glType = Save<GlType, short>(new GlType { Code = "ALL", Description = "Journal" });
                ids = new object[]
                {
                    Save<FlowCategory, int>(new FlowCategory { Code = "ALL", Description = "Operations" }).Id,
                    Save<DiscrepancyLimit, short>(new DiscrepancyLimit { Code = "ALL", Amount = 5m, IsPercentage = true, BalancingGlType = glType }).Id,
                    Save<LetterRule, int>(new LetterRule { Code = "ALL", Description = "Rule", Company = Save<Company2Auth, int>(new Company2Auth { Master = company }) }).Id,
                    Save<Company2DI, int>(new Company2DI { Master = company, Notes = "DI" }).Id,
                    Save<Devis, long>(new Devis { Code = "ALL", Date = new System.DateTime(2024, 5, 1) }).Id
                };
            });
            InTransaction(() =>
            {
                Assert.AreEqual("Operations", Get<FlowCategory, int>(ids[0]).Description);
                Assert.AreEqual("ALL", Get<DiscrepancyLimit, short>(ids[1]).BalancingGlType.Code);
                Assert.AreEqual("ALL", Get<LetterRule, int>(ids[2]).Company.Master.Code);
                Assert.AreEqual("DI", Get<Company2DI, int>(ids[3]).Notes);
                Assert.AreEqual(new System.DateTime(2024, 5, 1), Get<Devis, long>(ids[4]).Date);
            });
        }

        private static System.Collections.Generic.IEnumerable<SubMenu> Flatten(SubMenu menu) => new[] { menu }.Concat(menu.SubMenus.SelectMany(Flatten));
    }
}
