/*
 * Two tests of the cash web layer. The first stores a bank account with its cash extender, a bank
 * transaction on it and a reconciliation proposition linking the two. It then calls the results
 * controller's reload action with a grid filter on that account, renders the result into a string
 * writer, and looks in the HTML for the transaction's row and the proposition's acceptance link.
 * The view engines, the display modes and a current HTTP context are set up by hand before the
 * call, and the context is cleared after it. The second test builds the reconciled-by-bank chart
 * view and checks its chart's value axis, aggregate and category axis against its grouping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Tests;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashFlowListTests
    {
        /// <summary>The cash reconciliation results reloaded for the manual reconciliation page's account (EsBnkFlowResult.ReloadResults,
        /// its view _RcnResultsGrid): the account's proposition with its bank transaction and its acceptance (the reload answered 500:
        /// its query compared the accounts' ids as text, which NHibernate does not translate).</summary>
        [TestMethod]
        public void RcnResultsReload_ListsTheAccountsPropositionWithItsTransaction()
        {
            // The current ticks' digits from the ninth on are added to every code below, so that
            // each run's rows differ from rows already stored.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                T Save<T, TId>(T entity) where T : class, IEntity<TId> where TId : IEquatable<TId> => IocContainer.Get<IRepository<T, TId>>().Update(entity);
                // The currency's id is fixed rather than tagged, so it is read first and created
                // only when absent.
                var eur = IocContainer.Get<IRepository<Currency, string>>().Get("EUR") ?? Save<Currency, string>(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                var branch = Save<BankBranch, int>(new BankBranch { Code = "BR" + tag, Description = "Branch", Bank = Save<Bank, int>(new Bank { Code = "B" + tag, Description = "Bank" }) });
                var acc2Cash = new Account2Cash { Master = new Account { Code = "A" + tag, Description = "Account", AccOwner = Save<Company, int>(new Company { Code = "C" + tag, Description = "Company" }), Branch = branch, Currency = eur } };
                // The account and its cash extender are stored in one update through the base
                // account repository; acc2Cash.Id, used in the filter below, is read only after
                // this save.
                IocContainer.Get<IRepository<AccountBaseCompany, long>>().Update(new EntityWithExtenders<AccountBaseCompany, long> { Entity = (Account)acc2Cash.Master }.AddExtender(acc2Cash));
                var day = new DateTime(2024, 5, 2);
                var transaction = Save<BankTransaction, long>(new BankTransaction { Account = acc2Cash, IsDebit = false, Amount = 100m, TrnAmount = 100m, TrnCurrency = eur, CntrvCurrency = eur, TrnDate = day, ValueDate = day, Description = "Transfer " + tag,
                    BTC = Save<BnkStatementType, short>(new BnkStatementType { Code = "T" + tag, Description = "Transfer", Direction = TrxDirection.Undefined }) });
                // A proposition of the rule engine (whose SQL is SQL Server's) on the account.
                var proposition = new RcnBnkFlowResult { Account = acc2Cash, ResTp = RcnType.ReconProposition, ReconciliationDate = day, Sum1 = 100m, Discrepancy = 100m };
                // The link is set from both sides: it is added to the proposition's collection,
                // and its Result points back to the proposition.
                proposition.Entities1.Add(new RcnBnkFlow2Bnk { Ent = transaction, Result = proposition });
                // The id read here is the one that the acceptance link asserted at the end must
                // carry.
                var id = Save<RcnBnkFlowResult, long>(proposition).Id;
                if (IocContainer.Get<IUserProfileRepository>().GetPublicProfile() == null) // the results read the direction symbols from it
                    Save<UserProfile, long>(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                var controller = (EsBnkFlowResultController)CreateController("EsBnkFlowResult", "ReloadResults");
                ViewEngines.Engines.Clear(); // the site's views, the results' details precompiled
                ViewEngines.Engines.Add(new SiteViews());
                // DefaultViewLocationCache.Null keeps no locations, so every view lookup goes back
                // to the engines registered here.
                ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                var modes = System.Web.WebPages.DisplayModeProvider.Instance.Modes; // the desktop display mode's views (the mobile one reads the browser's cookies)
                // FirstOrDefault gives null when no mobile mode is registered, and removing null
                // then leaves the list unchanged.
                modes.Remove(modes.FirstOrDefault(m => m.DisplayModeId == System.Web.WebPages.DisplayModeProvider.MobileDisplayModeId));
                var output = new StringWriter();
                // The rendered HTML is written to this writer, and the two assertions at the end
                // read it.
                controller.HttpContext.Response.Output = output;
                // The statements' cards are linked through the controllers of the request being served.
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/EsBnkFlowResult/ReloadResults", ""), new System.Web.HttpResponse(TextWriter.Null));

                controller.ReloadResults(new GridFilterModel { Filters = new List<ConfigurationFilterItem> { new ConfigurationFilterItem
                {
                    // The filter is on the statement's account id, with the value given as that
                    // id's text.
                    PropertyPath = MiroLin.BL.PropertyPathInfo.New<Helpers.ManualRcnBnkFlowStatement>(s => (object)s.Account.Id),
                    FilterList = new List<FilterItem> { new FilterItem { Operator = MiroLin.BL.FilterOperator.Equal, FilterValue = acc2Cash.Id.ToString() } },
                } } }).ExecuteResult(controller.ControllerContext);
                // Cleared once rendering is done, so that no request is left behind on the thread.
                System.Web.HttpContext.Current = null;

                StringAssert.Contains(output.ToString(), "<td>Transfer " + tag + "</td>");
                StringAssert.Contains(output.ToString(), "/acceptrcnresult/" + id + "?"); // its acceptance
            }
        }

        /// <summary>The engine statistics' "reconciled by bank" chart view draws RecEnt1 summed over its grouping's values.</summary>
        [TestMethod]
        public void CashRcnEngineStatReconciledByBankChartView_ChartsRecEnt1OverItsGrouping()
        {
            var view = (MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters)new Models.ViewCashRcnEngineStatReconciledByBankChart(null).GetView();

            // Single throws unless the plot has exactly one chart; a missing plot yields null
            // instead, and the assertion below then fails.
            var chart = view.Plot?.Charts.Single();
            // Value tuples compare member by member, so this one assertion checks both the value
            // axis (the RecEnt1 path in its string form) and the Sum aggregate.
            Assert.AreEqual(((string)MiroLin.BL.PropertyPathInfo.New<BRADEREX.Cash.BL.Setup.AutoRec.CashRcnEngineStat>(e => e.RecEnt1), MiroLin.BL.AggregateFunction.Sum), (chart?.ValueAxis, chart?.Aggregate));
            Assert.AreEqual(view.Groupings.Single().PropertyPath, view.Plot.CategoryAxis);
        }
    }
}
