using System;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A user's audit lists through the screen's audit extension: the user as it is now (its profile's settings refer back to
        /// the profile), no revisions.</summary>
        [TestMethod]
        public void UserAudit_ListsTheUser_AndItsRevisions()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "AU" + DateTime.Now.Ticks.ToString().Substring(8);
                var profile = new UserProfile { Code = code, Type = UserProfileType.Personal };
                IocContainer.Get<MiroLin.Tech.BL.Settings.PublicSXAUrlSetting>().SetValueOn(profile, "http://localhost");
                IocContainer.Get<IRepository<UserProfile, long>>().Update(profile);
                var user = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = code, Name = "Audited user", PrivateProfile = profile });

                string List(string action, params object[] args)
                {
                    var controller = CreateController("Administration", "User", action);
                    return ((ContentResult)controller.GetType().GetMethod(action).Invoke(controller, args)).Content;
                }

                StringAssert.Contains(List("_RevisionsList", user.Id.ToString(), null), "{\"Id\":" + user.Id);
                StringAssert.Contains(List("_DeletedRevisionsList", null, 1, 10), "\"Total\":0");
                StringAssert.Contains(List("_RevisionsForAuditHierarchy", user.Id, 1, 10), "\"Total\":0");
            }
        }
    }
}
