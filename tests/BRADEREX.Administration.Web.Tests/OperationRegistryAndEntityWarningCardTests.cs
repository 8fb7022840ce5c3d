using System;
using System.Linq;
using System.Linq.Expressions;
using FluentSecurity;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>An operation registry row's card and an entity warning's card (the lists' Details) pass their policies for a user whose
        /// role holds the logs' administration policy (CT_LOG_A): their rights had no class id and no policy held them, so both cards
        /// answered everyone, ADMIN too, FR_FailedMessage.</summary>
        [TestMethod]
        public void OperationRegistryAndEntityWarningDetails_PassForTheLogsPolicy()
        {
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            using (IocContainer.BeginScope())
            {
                var registry = (OperationRegistryController)CreateController("Administration", "OperationRegistry", "Details");
                var warnings = (EntityWarningsController)CreateController("Administration", "EntityWarnings", "Details");
                ALRIMEX.Web.Tests.TestSignIn.WithDefaultPolicies(policies, "CT_LOG_A");
                var security = new ConfigurationExpression();
                registry.ConfigSecurity(security);
                warnings.ConfigSecurity(security);
                var registryDetails = (IPolicyContainer)security.For(registry.GetType(), (Expression<Func<OperationRegistryController, object>>)(c => c.Details(default(long))));
                var warningDetails = (IPolicyContainer)security.For(warnings.GetType(), (Expression<Func<EntityWarningsController, object>>)(c => c.Details(default(long))));

                Assert.IsFalse(registryDetails.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured), "operation registry");
                Assert.IsFalse(warningDetails.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured), "entity warnings");
            }
        }
    }
}
