using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.UI;
using BRADEREX.GeneralSetup.BL;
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
                var id = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Searched bank" }).Id;
                FullTextHelper.ReCreateIndex();
                FullTextHelper.PopulateIndex(GuiTaskHelper.GetTasksToIndex(IocContainerExt.GetControllerHandlers()));

                var controller = (SearchController)CreateController(null, "Search", "SearchFullTextResult");
                var found = ((SearchModel)((ViewResult)controller.SearchFullTextResult(code)).Model).Documents.Single();

                Assert.AreEqual("Common/Bank/Details/" + id, found.Id);
            }
        }
    }
}
