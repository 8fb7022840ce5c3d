using System;
using System.Linq;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.UI;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Web;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>The search page answers a saved bank by its code, linked to its card, once the index is rebuilt as platform management does it.</summary>
        [TestMethod]
        public void SearchPage_AnswersASavedBank()
        {
            var code = "SB" + DateTime.Now.Ticks;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null; // the revision names no user: the tests' users are not stored
                var id = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Searched bank" }).Id;
                FullTextHelper.ReCreateIndex();
                FullTextHelper.PopulateIndex(GuiTaskHelper.GetTasksToIndex(IocContainerExt.GetControllerHandlers()));

                var controller = (SearchController)CreateController(null, "Search", "SearchFullTextResult");
                FluentSecurity.SecurityConfigurator.Configure(c => { c.Advanced.IgnoreMissingConfiguration(); c.For<BankController>(); }); // the bank's card allowed

                controller.SearchFullTextResult(code);
                var found = ((SearchModel)controller.ViewData.Model).Documents.Single();

                Assert.AreEqual("common/bank/Details/" + id, found.Id);
            }
        }
    }
}
