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
        /// <summary>A report result's card (the list's Details) passes its policies for a user whose role holds the logs' administration
        /// policy (CT_LOG_A) and not for another: the report results' rights had no class id and no policy held them, so the card answered
        /// everyone, ADMIN too, FR_FailedMessage.</summary>
        [TestMethod]
        public void ReportExecutionResultDetails_PassesForTheLogsPolicysRoleOnly()
        {
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            foreach (var policy in new[] { "CT_LOG_A", "CT_USERS_R" })
                using (IocContainer.BeginScope())
                {
                    var controller = (ReportExecutionResultController)CreateController("Administration", "ReportExecutionResult", "Details");
                    ALRIMEX.Web.Tests.TestSignIn.WithDefaultPolicies(policies, policy);
                    var security = new ConfigurationExpression();
                    controller.ConfigSecurity(security);
                    var details = (IPolicyContainer)security.For(controller.GetType(), (Expression<Func<ReportExecutionResultController, object>>)(c => c.Details(default(long))));

                    Assert.AreEqual(policy != "CT_LOG_A", details.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured), policy);
                }
        }
    }
}
