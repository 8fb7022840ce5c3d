using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A company's edit card posted as the site's binder makes it: a new template holding the posted fields
        /// (its contact's phones and net addresses not posted), merged onto the company the edit loads from the database.</summary>
        [TestMethod]
        public void CompanyCard_SavesTheEditedCompany()
        {
            var code = "EC" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                id = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = code, Description = "Company before" }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCacheByType<Company>(); // the edit's request loads the company anew
                var posted = IocContainer.Get<IRepository<Company, int>>().CreateNewTemplateWithAllExtenders();
                posted.Entity.Id = id;
                posted.Entity.Code = code;
                posted.Entity.Description = "Company after";
                var controller = CreateController("Common", "Company", "Edit");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                Call(controller, "Edit", id, posted);
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
                Assert.AreEqual("Company after", IocContainer.Get<IRepository<Company, int>>().Get(id).Description);
        }
    }
}
