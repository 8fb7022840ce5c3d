/*
 * Checks that the personal account card saves a changed e-mail for the signed-in user. The user is
 * created in one scope. In a second scope, that user is made the session's current user and the
 * card's EditCurrent action is called. A third scope reads the user back by id, so the e-mail
 * asserted is the stored one.
 */
using System;
using System.Reflection;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The layout's personal account settings (UserCurrent/EditCurrent): the signed-in user's changed e-mail posted
        /// back from his card is saved.</summary>
        [TestMethod]
        public void UserCurrentCard_SavesTheSignedInUsersChangedEmail()
        {
            // The session storage is registered only when no component of that name exists yet, so
            // the test can run again in the same process without registering it twice.
            if (!IocContainer.Instance.Kernel.HasComponent("TestSessionStorage")) // the save clears the user's tasks in his session
                IocContainer.Instance.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("TestSessionStorage").IsDefault());
            var code = "UC" + DateTime.Now.Ticks.ToString().Substring(8);
            var user = new User { Code = code, Name = code, Description = code };
            // The user is saved with a UserTechInfo extender whose Master is the user, the same
            // shape the card posts below.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<IUserRepository>().Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (UserCurrentController)CreateController("Administration", "UserCurrent", "EditCurrent");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // ByCode loads the stored user in this scope and makes it the session's current
                // user, the one whose own card EditCurrent edits.
                IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().ByCode(code, false);

                // The posted user carries the saved id and the same code, name and description,
                // with only Email changed.
                var posted = new User { Id = user.Id, Code = code, Name = code, Description = code, Email = code + "@example.com" };
                controller.EditCurrent(new EntityWithExtenders<User, int> { Entity = posted }.AddExtender(new UserTechInfo { Master = posted }));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(code + "@example.com", IocContainer.Get<IRepository<User, int>>().Get(user.Id).Email);
        }
    }
}
