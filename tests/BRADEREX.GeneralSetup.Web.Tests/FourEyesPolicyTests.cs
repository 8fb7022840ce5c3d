using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.XEye;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>The conditions dialogs of the four-eyes and security policy cards for a General setup entity (Employee) answer with its name.</summary>
        [TestMethod]
        public void PolicyConditionsDialogs_AnswerForTheEmployee()
        {
            var create = FunctionalRightsContainer.FunctionalRightByType(typeof(EmployeeRights), typeof(MiroLin.Tech.BL.Security.Rights.CreateRight));
            var classId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Employee));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                if (rights.Get(create.Id) == null)
                    rights.Update(new FunctionalRight { Id = create.Id, Code = create.SimpleRight.Name, RightType = create.RightType });
                IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Update(new XEyeProcessDefinition { Code = "Z" + DateTime.Now.Ticks.ToString().Substring(8) }); // its dialog lists the processes
                var xEye = (Administration.Web.Controllers.XEyePolicyController)CreateController("Administration", "XEyePolicy", "GetSetupConditionsModal");
                var security = (Administration.Web.Controllers.SecurityPolicyController)CreateController("Administration", "SecurityPolicy", "GetSetupConditionsModal");

                Assert.IsInstanceOfType(xEye.GetSetupConditionsModal(classId, create.Id, "[\"Both\"]"), typeof(System.Web.Mvc.PartialViewResult));
                security.GetSetupConditionsModal(classId, create.Id, "[\"Both\"]");
                Assert.AreEqual(BRADEREX.GeneralSetup.BL.SR.Employee, (string)xEye.ViewBag.EntityName);
                Assert.AreEqual(BRADEREX.GeneralSetup.BL.SR.Employee, (string)security.ViewBag.EntityName);
            }
        }
    }
}
