using System;
using System.Linq;
using System.Linq.Expressions;
using FluentSecurity;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Administration.Web.Models.UserActivity;
using MiroLin.BL;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>An activity record's card (the list's Details) passes its policies for a user whose role holds the logs' administration
        /// policy (CT_LOG_A): the activity log's rights had no class id and no policy held them, so the card answered ADMIN FR_FailedMessage.</summary>
        [TestMethod]
        public void UserActivityLogDetails_PassesForTheLogsPolicysRole()
        {
            var policies = new DefSecurityPoliciesContainer();
            new TechDefSecurityPolicies(policies).OnInitRole();
            using (IocContainer.BeginScope())
            {
                var controller = (BaseReadOnlyWithExtentionsController<UserActivityLog, int, UserActivityLogIndexModel, UserActivityLogCardModel, UserActivityLogRights>)
                    CreateController("Administration", "UserActivityLog", "Details");
                ALRIMEX.Web.Tests.TestSignIn.WithDefaultPolicies(policies, "CT_LOG_A");
                var security = new ConfigurationExpression();
                controller.ConfigSecurity(security);
                var details = (IPolicyContainer)security.For(controller.GetType(), (Expression<Func<BaseReadOnlyController<UserActivityLog, int, UserActivityLogIndexModel, UserActivityLogCardModel, UserActivityLogRights>, object>>)(c => c.Details(default(int))));

                Assert.IsFalse(details.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured));
            }
        }
    }
}
