/*
 * Registers FluentSecurity rules that deny anonymous access to a fixed list of HomeController
 * actions.
 */
using System;
using System.Linq.Expressions;
using FluentSecurity;
using MiroLin.BL.Localization;
using MiroLin.Web.FunctionalRights;

namespace ALRIMEX.Web.Main.Controllers
{
    public class UserAccountControllerSecurity: IFluentSecurityConfigurator
    {
        public virtual void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }

            // Each lambda only identifies an action, so the placeholder arguments are never used.
            // A HomeController action left out of this list gets no rule from this configurator.
            var actions = new Expression<Func<HomeController, object>>[] {
                x => x.Index(null, null),
                x => x.ListOfLinksPortlet(string.Empty),
                x => x.DashboardEditor(null,false,null),
                x => x.DashboardDelete(0, null),
                x => x.SwitchUserLanguage(LocalCultureEnum.English, null, null),
                x => x.MainMenu(false, null),
                x => x.ReportUserTime(null, 0)
            };

            // Applies the same anonymous-access denial to each listed action in turn.
            foreach (var action in actions)
            {
                configurator.For<HomeController>(action).DenyAnonymousAccess();
            }
        }
    }
}
