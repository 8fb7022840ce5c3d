using System.Web;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// The web programs' security manager (the batch host has its own): the SBy token is the id of the user the
    /// request is signed in as (HttpContext.Current.User), when he is the session's user; else 0, which no user has.
    /// </summary>
    public class WebSecurityManager : SecurityManager
    {
        public override void ReInitializeSBy() { }

        public override int GetTokenForCurrentContext()
        {
            var name = HttpContext.Current?.User?.Identity?.Name;
            var user = IocContainer.Get<IUserSession>().CurrentUser?.Entity;
            return user != null && user.Code == name ? user.Id : 0;
        }
    }

    /// <summary>A fallback: a program that registers its own ISecurityManager (the batch host, tests) gets that one.</summary>
    public class WebSecurityIocInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store) =>
            container.Register(Component.For<ISecurityManager>().ImplementedBy<WebSecurityManager>().LifestyleSingleton().IsFallback());
    }
}
