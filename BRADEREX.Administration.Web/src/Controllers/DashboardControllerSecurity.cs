/*
 * Registers FluentSecurity policies for the dashboard controller. GridPortletConstructor,
 * GridPortletConfig and ToggleDefaultDashboard are each set to deny anonymous access.
 */
using System;
using System.Web;
using FluentSecurity;
using MiroLin.Web.FunctionalRights;

namespace BRADEREX.Administration.Web.Controllers
{
    public class DashboardControllerSecurity : IFluentSecurityConfigurator
    {
        #region IFluentSecurityConfigurator implementation

        /// <summary>
        /// Configures the security.
        /// </summary>
        /// <param name="configurator">The configurator for actions.</param>
        public virtual void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
                throw new ArgumentNullException("configurator");

            // The arguments in these expressions only pick the action method; expression trees are
            // not executed, so null and 0 are never passed.
            foreach (var action in new System.Linq.Expressions.Expression<Func<DashboardController, object>>[]
                    {
                        x => x.GridPortletConstructor(),
                        x => x.GridPortletConfig(null),
                        x => x.ToggleDefaultDashboard(0)
                    })
            {
                configurator.For(action).DenyAnonymousAccess();
            }
        }

        #endregion IFluentSecurityConfigurator implementation
    }
}
