using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.AuthenticationModel;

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
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>The site's sign-in as UserAccountController calls it; needs PostgreSQL on 127.0.0.1:55432 (database postgres, App.config).</summary>
    [TestClass]
    public class SignInTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,ALRIMEX.Web.Main.Tests");
            Model.InitializeContainer();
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
    }
}
