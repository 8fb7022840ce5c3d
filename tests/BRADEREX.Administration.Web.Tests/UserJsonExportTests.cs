using System;
using System.Text;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A user's card exported to JSON (ExportEntityToJSON) is written as the list's export of checked records writes him, his role
        /// by its key (it wrote his whole graph: his roles with their users, policies and rights, as the export of all users did until the site fell).</summary>
        [TestMethod]
        public void UserCard_JsonExportOfAUserWithARole_IsWrittenAsTheExportOfCheckedRecords()
        {
            var code = "UJ" + DateTime.Now.Ticks.ToString().Substring(8);
            var user = new User { Code = code, Name = code, Description = code };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                user.UserRoles.Add(IocContainer.Get<IRepository<UserRole, int>>().Update(new UserRole { Code = code, Description = "Role" }));
                IocContainer.Get<IUserRepository>().Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts (the query's parsing)
                object Run(string action, params object[] args) // the action of the controller the site's factory gives for it (an extension's)
                {
                    var controller = CreateController("Administration", "User", action);
                    controller.ControllerContext = new ControllerContext(new ALRIMEX.Web.Tests.TestHttpContext(new Uri("http://localhost/Administration/User/" + action + "?entityToExportId=" + user.Id)),
                        controller.RouteData, controller);
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    return controller.GetType().GetMethod(action).Invoke(controller, args);
                }
                string Written(string json) { var file = Newtonsoft.Json.Linq.JObject.Parse(json); file.Remove("ExportDate"); return file.ToString(); } // but the time of the export
                Assert.AreEqual(Written(Encoding.UTF8.GetString(((FileContentResult)Run("ExportChecked", new object[] { new[] { user.Id } })).FileContents)),
                    Written(((ContentResult)Run("ExportEntityToJSON")).Content));
            }
        }
    }
}
