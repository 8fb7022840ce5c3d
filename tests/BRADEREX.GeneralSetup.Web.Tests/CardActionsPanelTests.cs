using System;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A bank's edit card, in the cards' layout, draws its actions panel: Save and new posts the card's form to its action, Delete
        /// links to the bank's delete (the layout drew the body and a bare Save).</summary>
        [TestMethod]
        public void BankEditCard_DrawsItsActionsPanel()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var id = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "AP" + DateTime.Now.Ticks.ToString().Substring(8), Description = "Bank with actions" }).Id;
                var controller = OnRequest(CreateController("Common", "Bank", "Edit"), "/common/bank/edit/" + id);
                FluentSecurity.SecurityConfigurator.Configure(c => c.Advanced.IgnoreMissingConfiguration()); // every action allowed, as in FullTextSearchTests
                string page;
                try { page = Written(controller, (ActionResult)Call(controller, "Edit", id)); }
                finally
                {
                    System.Web.HttpContext.Current = null;
                    IocContainer.Get<MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.IHtmlHelperContainer>().HtmlHelper = null; // the card's helper, left on this thread (one a request on the site)
                    typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null); // unconfigured again, as the other tests find it
                }

                StringAssert.Contains(page, "<div class=\"card-actions-panel\">");
                StringAssert.Contains(page, "formaction=\"/common/bank/SaveAndNew/" + id + "\"");
                StringAssert.Contains(page, "href=\"/common/bank/DeleteSingle/" + id + "\"");
            }
        }

        /// <summary>An active country's edit card offers Deactivate and not Activate (it offered both: their modes shared the card's Edit bit,
        /// and the card's availability held no state of its record).</summary>
        [TestMethod]
        public void ActiveCountryEditCard_OffersDeactivateOnly()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var countries = IocContainer.Get<IRepository<Country, string>>();
                if (countries.Get("QA") == null)
                    countries.Update(new Country { Id = "QA", Description = "Country with actions" });
                var controller = OnRequest(CreateController("Common", "Country", "Edit"), "/common/country/edit/QA");
                FluentSecurity.SecurityConfigurator.Configure(c => c.Advanced.IgnoreMissingConfiguration());
                string page;
                try { page = Written(controller, (ActionResult)Call(controller, "Edit", "QA")); }
                finally
                {
                    System.Web.HttpContext.Current = null;
                    IocContainer.Get<MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.IHtmlHelperContainer>().HtmlHelper = null;
                    typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }

                StringAssert.Contains(page, "/DeactivateEntity/QA\"");
                Assert.IsFalse(page.Contains("/ActivateEntity/QA\""), "Activate offered on an active country's card");
            }
        }
    }
}
