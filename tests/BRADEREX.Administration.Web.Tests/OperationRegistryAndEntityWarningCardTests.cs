using System;
using System.Linq;
using System.Linq.Expressions;
using FluentSecurity;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>An operation registry row's card and an entity warning's card (the lists' Details) pass their policies for a user whose
        /// role holds the logs' administration policy (CT_LOG_A) as the schema worker stores it: their rights had no class id, so the
        /// rights' synchronization stored none of them and no policy held them, and both cards answered everyone, ADMIN too, FR_FailedMessage.</summary>
        [TestMethod]
        public void OperationRegistryAndEntityWarningDetails_PassForTheStoredLogsPolicy()
        {
            using (IocContainer.BeginScope())
            {
                var session = IocContainer.Get<ISessionHelper>();
                session.BeginTransaction(); // rolled back: the other tests' database keeps its rights
                try
                {
                    var policies = IocContainer.Get<ISecurityPoliciesRepository>();
                    SecurityPolicy logs;
                    using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    {
                        IocContainer.Get<IUserSession>().CurrentUser = null;
                        policies.MigrateData(); // as the schema worker stores them
                        IocContainer.Get<IFunctionalRightRepository>().SynchronizeDefinedFunctionalRightsWithDB();
                        session.Flush();
                        policies.SynchronizeDefaultSecPoliciesWithDB();
                        session.Flush();
                        logs = policies.Queryable.Single(p => p.Code == "CT_LOG_A");
                    }
                    var registry = (OperationRegistryController)CreateController("Administration", "OperationRegistry", "Details");
                    var warnings = (EntityWarningsController)CreateController("Administration", "EntityWarnings", "Details");
                    var role = new UserRole { Code = "SECUAUD" };
                    role.SecurityPolicies.Add(logs);
                    var user = IocContainer.Get<IUserSession>().CurrentUser;
                    user.Entity.UserRoles.Add(role);
                    IocContainer.Get<IUserSession>().CurrentUser = user; // signed in again with its role
                    var security = new ConfigurationExpression(); // the policies the controllers configure for the site's security filter
                    registry.ConfigSecurity(security);
                    warnings.ConfigSecurity(security);

                    var registryDetails = (IPolicyContainer)security.For(registry.GetType(), (Expression<Func<OperationRegistryController, object>>)(c => c.Details(default(long))));
                    var warningDetails = (IPolicyContainer)security.For(warnings.GetType(), (Expression<Func<EntityWarningsController, object>>)(c => c.Details(default(long))));
                    Assert.IsFalse(registryDetails.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured), "operation registry");
                    Assert.IsFalse(warningDetails.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured), "entity warnings");
                }
                finally
                {
                    session.RollbackTransaction();
                }
            }
        }
    }
}
