using System;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>Signed in with the administrator role's policy (CT_SECPOLICY_A), the create cards of an alert definition and of a
        /// user-defined field pass the site's security filter (the controller's FluentSecurity configuration), which answered them access denied.</summary>
        [TestMethod]
        public void AdministratorsCreateCards_OfAlertDefinitionAndUserDefinedField_PassTheSitesSecurityFilter()
        {
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            var role = new UserRole { Code = "ADMIN" };
            role.SecurityPolicies.Add(policies.GetDefPolicies().Single(p => p.Code == "CT_SECPOLICY_A"));
            foreach (var name in new[] { "AlertDefinition", "UDFDef" })
                using (IocContainer.BeginScope())
                {
                    var controller = CreateController("Administration", name, "Create");
                    var session = IocContainer.Get<IUserSession>();
                    var user = session.CurrentUser;
                    user.Entity.UserRoles.Add(role);
                    session.CurrentUser = user; // the granted rights are read as the user signs in
                    FluentSecurity.SecurityConfigurator.Configure(c => // as the site's start configures it (FluentSecurityBootstrapper), for this controller
                    {
                        c.GetRolesFrom(new Func<System.Collections.Generic.IEnumerable<object>>(MiroLin.Web.FunctionalRights.FluentSecurityBootstrapper.UserRoles));
                        c.Advanced.IgnoreMissingConfiguration();
                        ((MiroLin.Web.Controllers.BaseController.IxnedorBaseController)controller).ConfigSecurity(c);
                    });
                    var create = controller.GetType().GetMethod("Create", Type.EmptyTypes);
                    var action = new ReflectedActionDescriptor(create, "Create", new ReflectedControllerDescriptor(controller.GetType()));
                    var authorization = new AuthorizationContext(controller.ControllerContext, action);
                    new FluentSecurity.HandleSecurityAttribute().OnAuthorization(authorization);

                    Assert.IsNull(authorization.Result, name); // no access-denied view: the card's action runs
                }
        }
    }
}
