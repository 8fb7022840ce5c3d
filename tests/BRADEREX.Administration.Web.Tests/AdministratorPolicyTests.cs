using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The administrator role's policy as the schema worker defines it (CT_SECPOLICY_A) lets its user create alert definitions
        /// and user-defined fields: their rights have class ids (so they are stored) and the policy holds them.</summary>
        [TestMethod]
        public void AdministratorRolesPolicy_GrantsCreatingAlertDefinitionsAndUserDefinedFields()
        {
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            var role = new UserRole { Code = "ADMIN" };
            role.SecurityPolicies.Add(policies.GetDefPolicies().Single(p => p.Code == "CT_SECPOLICY_A"));
            var user = new User { Code = "adm" };
            user.UserRoles.Add(role);
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = user };
                foreach (var rights in new[] { typeof(MiroLin.Tech.BL.Alerts.AlertDefinitionRights), typeof(MiroLin.Tech.BL.UDF.UDFDefRights) })
                {
                    Assert.IsTrue(MiroLin.Tools.ClassesByIdRegistry.IdByType.ContainsKey(rights), rights.Name);
                    Assert.IsTrue(IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted(rights, typeof(MiroLin.Tech.BL.Security.Rights.CreateRight)).Granted, rights.Name);
                }
            }
        }
    }
}
