using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using FluentSecurity;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>Signed in with the administrator role's policy as the schema worker defines it (CT_SECPOLICY_A), the create cards of
        /// an alert definition and of a user-defined field pass the policies their controllers configure for the site's security filter
        /// (which answered them access denied: their rights had no class id, so none was stored, and the policy held none).</summary>
        [TestMethod]
        public void AdministratorRolesPolicy_PassesTheCreateCardsOfAlertDefinitionAndUserDefinedField()
        {
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            var security = new ConfigurationExpression(); // the site's configuration (FluentSecurityBootstrapper) is not made: later tests would read it
            foreach (var name in new[] { "AlertDefinition", "UDFDef" })
                using (IocContainer.BeginScope())
                {
                    var controller = (IxnedorBaseController)CreateController("Administration", name, "Create");
                    ALRIMEX.Web.Tests.TestSignIn.WithDefaultPolicies(policies, "CT_SECPOLICY_A");
                    controller.ConfigSecurity(security);
                    var create = (IPolicyContainer)security.For(controller.GetType(), (Expression<Func<AlertDefinitionController, ActionResult>>)(c => c.Create()));

                    Assert.IsFalse(create.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured), name);
                }
        }

        /// <summary>A request's security context as the site's filter gives it to the policies: no action entity yet.</summary>
        private class RequestSecurityContext : ISecurityContext
        {
            public Guid Id { get; } = Guid.NewGuid();
            public dynamic Data { get; } = new System.Dynamic.ExpandoObject();
            public ISecurityRuntime Runtime => null;
            public bool CurrentUserIsAuthenticated() => true;
            public IEnumerable<object> CurrentUserRoles() => FluentSecurityBootstrapper.UserRoles();
        }
    }
}
