/*
 * Saves the tagged banks and one bank in France. It then reads, from the rendered filter form, the
 * property path the form offers for the bank's country, saves a new filter configuration that
 * requires that path to equal FR, and reads the tagged rows through the saved filter's id.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ALRIMEX.Web.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>The filter form's field for the bank's country, saved with a country's code, narrows the rows to the banks of that country.</summary>
        [TestMethod]
        public void Configuration_AFilterSavedOnTheCountryTheFormOffersNarrowsTheRowsToItsBanks()
        {
            // Drops the first eight digits of the tick count and keeps the fast-changing tail,
            // which makes this run's codes unique.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                SaveBankInFrance("G" + tag + "F");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var page = ConfigurationPage();
                var controller = BankPage("Configuration");
                var form = SiteViews.Render(controller.ControllerContext, "FilterGrid/Configuration/_FilterConfigurationTab", new System.Web.Mvc.ViewDataDictionary(page.ConfigurationModel.FilterModel));
                // Picks the option whose value ends in #Country or #Country.Id, so the test
                // filters on the path the form actually draws.
                var country = Regex.Match(form, "<option value=\"([^\"]*#Country(\\.Id)?)\"").Groups[1].Value;
                var filter = new
                {
                    ConfigurationParameters = new { Code = "F" + tag, page.ConfigurationModel.FilterModel.ConfigurationParameters.EntityPath },
                    IsNewConfiguration = true,
                    Filters = new[] { new { PropertyPath = country, FilterList = new[] { new { Operator = "Equal", FilterValue = "FR" } } } }
                };
                var id = SaveConfiguration(c => c.SaveFilterConfiguration, "SaveFilterConfiguration", filter);

                // Only the France bank's code may come back, and only once.
                CollectionAssert.AreEqual(new[] { "G" + tag + "F" }, Rows(tag, id.ToString(), null).Select(r => (string)r["Code"]).ToArray());
            }
        }
    }
}
