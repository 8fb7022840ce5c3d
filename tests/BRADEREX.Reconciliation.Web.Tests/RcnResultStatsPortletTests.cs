/*
 * Tests the statistics portlet's per-account rows end to end. A first scope creates a company,
 * bank and branch plus the accounts, keeps their ids as a comma-separated list, and saves a
 * personal profile with a portlet layout of two unbound columns. A second scope signs in and calls
 * _Items once to get System.Web started, then writes the test's configuration back. It calls
 * _Items again with a filter on those account ids, and checks the total, the order by name and the
 * zero counters.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using ALRIMEX.Web.Main;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json.Linq;

namespace BRADEREX.Reconciliation.Web.Tests
{
    /// <summary>The reconciliation result statistics portlet as the site joins it.</summary>
    public partial class ReconciliationWebTests
    {
        /// <summary>The portlet's rows by account (its _Items), narrowed to the filter's accounts, read from the database.</summary>
        [TestMethod]
        public void RcnResultStatsItems_AnswerTheFilteredAccountsFromTheDatabase()
        {
            // The tag keeps account and profile codes unique per run, so only this run's accounts
            // appear in the rows.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            string ids;
            long profileId;
            string viewId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var company = new Company { Code = "C" + tag, Description = "Company " + tag }; // a company in reconciliation
                IocContainer.Get<IRepository<Company, int>>().Update(new EntityWithExtenders<Company, int> { Entity = company }.AddExtender(new Company2Rec { Master = company }));
                var branch = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "BR" + tag, Description = "Branch",
                    Bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "B" + tag, Description = "Bank" }) });
                // Select is lazy and Take(2) stops after two items, so only the two "S" accounts
                // are created and listed; the lambda never runs for the "T" code.
                ids = string.Join(",", new[] { "S" + tag + "B", "S" + tag + "A", "T" + tag }.Select(code =>
                {
                    var account = new Account { Code = code, Description = "Account " + code, AccOwner = company, Branch = branch, Currency = eur };
                    IocContainer.Get<IRepository<Account, long>>().Update(new EntityWithExtenders<Account, long> { Entity = account }.AddExtender(new Account2Rec { Master = account }));
                    // The id is read from the account object after its save.
                    return account.Id;
                }).Take(2));
                var profile = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "RST" + tag, Type = UserProfileType.Personal });
                profileId = profile.Id;
                // the user's layout of the portlet: the accounts' codes
                var layout = new BRADEREX.Reconciliation.BL.Data.Portlets.RcnResultStatsStructure { Code = "L" + tag, Profile = profile };
                // The columns take positions 1 and 2 in the layout.
                layout.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(1, "Bnk_EntityName"));
                layout.Columns.Add(MiroLin.Tech.BL.EntityProjectionSettings.EntityUnboundStructureField.Create(2, "Bnk_ImportedCount")); // a counter: the accounts' imported bank entries
                // The layout's id, as a string, is the view id the portlet is asked with.
                viewId = IocContainer.Get<IRepository<BRADEREX.Reconciliation.BL.Data.Portlets.RcnResultStatsStructure, long>>().Update(layout).Id.ToString();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The portlet's first request starts System.Web, which outside a web server swaps the settings for a site's
                // Web.config; the test's settings are put back (as the main site's tests do).
                var settings = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
                // The value is taken before the first request so it can be written back
                // afterwards.
                var testSettings = settings.GetValue(null);
                // SignedIn resolves the controller by the site's name and signs in a user who has
                // this profile.
                var controller = SignedIn<RcnResultStatsController>("RcnResultStats", typeof(BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult), profileId);

                // The filter asks for statistics per account, narrowed to the two ids, with dates
                // taken as transaction dates.
                var filter = new RcnResultStatsFilterModel { StatsForEntity = "Account", AccountIds = ids, DateFilterType = "TrnDate" };
                // Only GenericADOException is swallowed; any other failure in the first call fails
                // the test.
                try { controller._Items(null, viewId, filter); } catch (NHibernate.Exceptions.GenericADOException) { } // the first request's links start System.Web
                // Writing the saved value back must come between the two calls, or the second call
                // runs on the swapped settings.
                settings.SetValue(null, testSettings);
                // This answer is parsed as it is, with no prefix cut off.
                var json = JObject.Parse(controller._Items(null, viewId, filter).Content);
                IocContainer.Get<IUserSession>().CurrentUser = null; // no unsaved user for the next tests' revisions

                // Total counts only the two accounts in the filter.
                Assert.AreEqual(2, (int)json["Total"]);
                // Rows come back ascending by account name, A before B, the reverse of the order
                // they were created in.
                CollectionAssert.AreEqual(new[] { "S" + tag + "A", "S" + tag + "B" }, json["Data"].Select(r => (string)r["AccountName"]).ToArray());
                // No bank entries were imported for the new accounts, so each counter reads 0.
                CollectionAssert.AreEqual(new long[] { 0, 0 }, json["Data"].Select(r => (long)r["Bnk_ImportedCount"]).ToArray());
            }
        }
    }
}
