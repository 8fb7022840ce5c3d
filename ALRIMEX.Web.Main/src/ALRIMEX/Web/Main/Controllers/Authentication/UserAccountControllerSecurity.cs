/*
 * Configures FluentSecurity so that UserAccountController's log-off, both change-password
 * overloads and the change-password success page are open to any signed-in user but closed to
 * anonymous requests; no functional right is required. The null passed to ChangePassword only
 * selects the posting overload and is never evaluated.
 */
using FluentSecurity;
using System;
using MiroLin.Web.FunctionalRights;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Controllers.Authentication
{
    public class UserAccountControllerSecurity : IFluentSecurityConfigurator
    {
        public virtual void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null) { throw new ArgumentNullException(nameof(configurator)); }
            var publicValues = new[]
            {
                configurator.For<UserAccountController>(x => x.LogOff()),
                configurator.For<UserAccountController>(x => x.ChangePassword()),
                configurator.For<UserAccountController>(x => x.ChangePassword(null)),
                configurator.For<UserAccountController>(x => x.ChangePasswordSuccess()),
            };
            publicValues.ForEach(x => x.DenyAnonymousAccess());
        }
    }
}
