using System;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.Security;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>An alert's link to the two banks it found opens the bank list (its Index) filtered on their ids. Declared after the company
        /// card's tests, as the search page's: the security configuration it sets stays.</summary>
        [TestMethod]
        public void AlertLink_OfTwoBanks_OpensTheBankListFilteredOnThem()
        {
            var ids = SaveBanks(DateTime.Now.Ticks.ToString().Substring(8));
            new ALRIMEX.Web.Tests.SiteViews(); // the link's encoding starts System.Web: the test's settings are kept
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var alerts = Open(new AlertDefinitionController(new Lazy<IBaseEditControllerHelper<AlertDefinition, AlertDefinition, int>>(
                    () => IocContainer.Get<IBaseEditControllerHelper<AlertDefinition, AlertDefinition, int>>())), "ProcessAlertLinkGrid");
                FluentSecurity.SecurityConfigurator.Configure(c => { c.Advanced.IgnoreMissingConfiguration(); c.For<BankController>(); }); // the bank list allowed

                var link = ((RedirectResult)alerts.ProcessAlertLinkGrid("0", MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Bank)),
                    new[] { ids[0].ToString(), ids[1].ToString() }, "ALERT")).Url;
                var query = HttpUtility.ParseQueryString(link.Substring(link.IndexOf('?')));

                StringAssert.StartsWith(link.ToLowerInvariant(), "/common/bank/index?");
                Assert.AreEqual((string)new PropertyPathInfo(typeof(Bank), "Id"), query["filterPropertyPath"]);
                Assert.AreEqual("In", query["filterOperator"]);
                Assert.AreEqual(ids[0] + "," + ids[1], query["filterValue"]);
            }
        }
    }
}
