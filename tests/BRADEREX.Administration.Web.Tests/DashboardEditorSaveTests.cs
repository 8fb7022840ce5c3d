using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Models.DashboardModels;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A dashboard posted by the dashboard editor is stored on the personal profile of the user signed in as the site signs him
        /// in (a user saved with his tech info, loaded by code).</summary>
        [TestMethod]
        public void SaveDashboard_StoresTheDashboardOnTheUsersPersonalProfile()
        {
            if (!IocContainer.Instance.Kernel.HasComponent("TestSessionStorage")) // the save clears the user's menus in his session
                IocContainer.Instance.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.WindsorTools.IMvcSessionStorage>()
                    .Instance(new MiroLin.Web.InMemorySessionStorage("test", false)).Named("TestSessionStorage").IsDefault());
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "DE" + DateTime.Now.Ticks.ToString().Substring(8);
                var users = IocContainer.Get<IUserRepository>();
                var user = new User { Code = code, Name = code };
                users.Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
                var controller = (DashboardController)CreateController("Administration", "Dashboard", "SaveDashboard");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var signedIn = users.ByCode(code, false);
                IocContainer.Get<IUserSession>().CurrentUser = signedIn;

                var model = new DashboardModel { Name = code, Columns = 1, Portlets = new List<List<PortletModel>> { new List<PortletModel> { new PortletModel { Type = PortletType.NotDefined } } } };
                var answer = controller.SaveDashboard(model).Content;

                var dashboard = IocContainer.Get<IRepository<Dashboard, long>>().Queryable.Single(d => d.Name == code);
                StringAssert.Contains(answer, "\"id\":" + dashboard.Id);
                Assert.AreEqual(((UserTechInfo)signedIn.Extenders[typeof(UserTechInfo)]).PersPrfl.Id, dashboard.Profile.Id);
            }
        }
    }
}
