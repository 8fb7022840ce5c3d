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
        /// <summary>A user's audit lists through the screen's audit extension, asked as its grid asks: the user as it is now (its profile's settings refer back to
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

                // the action's parameters bound by their names from the query the audit grid sends (_AuditGrid's Read)
                string List(string action, string query)
                {
                    var controller = CreateController("Administration", "User", action);
                    var values = query.Split('&').Select(kv => kv.Split('=')).ToDictionary(kv => kv[0], kv => kv[1]);
                    var method = controller.GetType().GetMethod(action);
                    return ((ContentResult)method.Invoke(controller, method.GetParameters().Select(p => values.ContainsKey(p.Name)
                        ? Convert.ChangeType(values[p.Name], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture) : null).ToArray())).Content;
                }

                StringAssert.Contains(List("_RevisionsList", "ids=" + user.Id + ",&viewSettingsId=0"), "{\"Id\":" + user.Id);
                // the id also under the field the page's id column and its rows' revisions address read (AuditModel.EntityIdKey)
                StringAssert.Contains(List("_RevisionsList", "ids=" + user.Id + ",&viewSettingsId=0"), "\"MiroLin_Tech_BL_Users_User_Id\":" + user.Id);
                StringAssert.Contains(List("_DeletedRevisionsList", "page=1&pageSize=10"), "\"Total\":0");
                StringAssert.Contains(List("_RevisionsForAuditHierarchy", "id=" + user.Id + "&page=1&pageSize=10"), "\"Total\":0");
            }
        }
    }
}
